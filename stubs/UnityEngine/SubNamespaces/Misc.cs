// Part of the Unity engine stand-in: UnityEngine.Profiling and UnityEngine.Serialization.
using System;

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetTotalAllocatedMemoryLong()
        {
            return GC.GetTotalMemory(false);
        }

        public static long GetTotalUnusedReservedMemoryLong()
        {
            // Always 0 here, while Unity reports real unused reserved memory.
            return 0L;
        }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
            this.oldName = oldName;
        }

        public string oldName { get; private set; }
    }
}
