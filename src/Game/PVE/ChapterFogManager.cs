/*
 * Holds a list of chapter fog objects, exposed through FogList for callers to fill and read; the
 * list starts empty and is created once in the constructor.
 */
using Game.Graph;
using System.Collections.Generic;

namespace Game.PVE
{
    public class ChapterFogManager : IChapterFogManager
    {
        private List<IChapterFogObject> m_fog_list;

        public ChapterFogManager()
        {
            m_fog_list = new List<IChapterFogObject>();
        }

        public List<IChapterFogObject> FogList
        {
            get { return m_fog_list; }
        }

        public void SetFog(int p_inner_fog_id, bool p_is_active)
        {
            LogHelper.NotImplemented();
        }
    }

    public class ChapterFogObject
    {
        public ChapterFogObject()
        {
        }

        public void SetVisibility(bool p_visibility)
        {
            LogHelper.NotImplemented();
        }
    }
}
