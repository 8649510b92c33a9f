// Part of the behaviac runtime stand-in: the runtime switches the game sets at start.
namespace behaviac
{
    public static class Config
    {
        public static bool IsSocketing { get; set; }

        public static bool IsHotReload { get; set; }
    }
}
