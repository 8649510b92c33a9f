// Part of the Unity engine stand-in: the player loop (frames, time, scripts' messages, coroutines, destruction).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    public static class Player
    {
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        private static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
        private static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();
        private static double s_Due;

        // Length of one frame in unscaled seconds.
        public static float FrameTime { get; set; } = 1f / 30f;

        // True once Application.Quit was called.
        public static bool QuitRequested { get; private set; }

        internal static bool InEndOfFrame { get; private set; }

        // Queues an action to run on the main thread at the start of the next frame; safe from any thread.
        public static void Post(Action action)
        {
            if (action != null)
            {
                s_Posted.Enqueue(action);
            }
        }

        // Runs frames for the given seconds of unscaled game time, stopping early after Application.Quit.
        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds;
            while (!QuitRequested && Time.unscaledTime < end - FrameTime * 0.001f)
            {
                Frame();
            }
        }

        // Runs one frame: posted actions, Start, the physics step, Update, coroutines, LateUpdate, end of frame, destruction.
        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time.unscaledTime += FrameTime;
            // Always FrameTime times timeScale, whatever the wall clock did, while Unity measures
            // each real frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            InputFeed.BeginFrame();
            Action action;
            while (s_Posted.TryDequeue(out action))
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            PollOperations();

            MonoBehaviour[] behaviours = s_Behaviours.ToArray();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.m_Started && !b.m_Destroyed)
                {
                    b.RunStart();
                }
            }
            Physics.Step();
            CallAll(behaviours, "Update");
            RunCoroutines(false);
            CallAll(s_Behaviours.ToArray(), "LateUpdate");
            InEndOfFrame = true;
            RunCoroutines(true);
            InEndOfFrame = false;
            ProcessDestroyQueue();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
            KeepPace();
        }

        // Frames keep pace with the wall clock, as a device's do, so that replies from the network
        // arrive after as much game time as they take.
        private static void KeepPace()
        {
            double now = s_Clock.Elapsed.TotalSeconds;
            s_Due = Math.Max(s_Due + FrameTime, now - FrameTime);
            if (s_Due > now)
            {
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(s_Due - now));
            }
        }

        // Destroys every object and resets time, the quit flag and the queues (for tests).
        public static void Reset()
        {
            GameObject.DestroyAll(false);
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_DestroyQueue.Clear();
            s_Operations.Clear();
            Action ignored;
            while (s_Posted.TryDequeue(out ignored))
            {
            }
            Time.frameCount = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.unscaledTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Time.LevelLoadTime = 0f;
            QuitRequested = false;
            PlayerPrefs.Forget();
        }

        internal static void RequestQuit()
        {
            if (QuitRequested)
            {
                return;
            }
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (!b.m_Destroyed)
                {
                    Messages.Call(b, "OnApplicationQuit");
                }
            }
            QuitRequested = true;
        }

        internal static void Register(MonoBehaviour b)
        {
            s_Behaviours.Add(b);
        }

        internal static void AddCoroutine(Coroutine c)
        {
            s_Coroutines.Add(c);
        }

        internal static void WatchOperation(AsyncOperation op)
        {
            if (!s_Operations.Contains(op))
            {
                s_Operations.Add(op);
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void CallAll(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled)
                {
                    Messages.Call(b, message);
                }
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.Ready(endOfFrame))
                {
                    c.Step();
                }
            }
        }

        private static void PollOperations()
        {
            foreach (AsyncOperation op in s_Operations.ToArray())
            {
                if (op.FireCompletedIfDone())
                {
                    s_Operations.Remove(op);
                }
            }
        }

        private static void ProcessDestroyQueue()
        {
            List<KeyValuePair<Object, float>> due = s_DestroyQueue.FindAll(p => p.Value <= Time.time);
            s_DestroyQueue.RemoveAll(p => p.Value <= Time.time);
            foreach (KeyValuePair<Object, float> p in due)
            {
                if (!p.Key.m_Destroyed)
                {
                    p.Key.DestroyNow();
                }
            }
        }
    }
}
