// Part of the behaviac runtime stand-in: the workspace settings (trees always come from the generated C# builders).
namespace behaviac
{
    public class Workspace
    {
        public enum EFileFormat
        {
            EFF_cs
        }

        private static readonly Workspace ms_instance = new Workspace();

        public static Workspace Instance
        {
            get { return ms_instance; }
        }

        public EFileFormat FileFormat { get; set; }

        public bool UseIntValue { get; set; }
    }
}
