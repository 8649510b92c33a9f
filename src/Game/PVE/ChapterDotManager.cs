/*
 * A NodeManager built on a section manager with nothing of its own; disposal runs the base
 * cleanup, then logs a not-implemented note.
 */
namespace Game.PVE
{
    using Graph;

    public class ChapterDotManager : NodeManager, IChapterDotManager
	{
        #region Construct & Destroy

        public ChapterDotManager(ISectionManager p_chapter_manager) : base(p_chapter_manager)
		{
        }

        override public void Dispose()
        {
            base.Dispose();

            LogHelper.NotImplemented();
        }

        #endregion Construct & Destroy
    }
}
