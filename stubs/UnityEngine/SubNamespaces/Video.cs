// Part of the Unity engine stand-in: UnityEngine.Video; a VideoPlayer prepares and reaches its end at once (next frame).
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;
        /// <summary>
        /// errorReceived and frameDropped are never raised in this stub, while Unity raises
        /// errorReceived when the video cannot be loaded or played.
        /// </summary>
        public event ErrorEventHandler errorReceived;
        public event EventHandler frameDropped;

        public string url { get; set; }
        public VideoSource source { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public Camera targetCamera { get; set; }
        public VideoAspectRatio aspectRatio { get; set; }
        public bool playOnAwake { get; set; } = true;
        public ushort controlledAudioTrackCount { get; set; }
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Empty here, so no AudioSource receives the track's audio; in Unity the given source
        /// plays that track.
        /// </summary>
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source)
        {
        }

        public void Prepare()
        {
            StandIn.Player.Post(() =>
            {
                if (this != null && !isPrepared)
                {
                    isPrepared = true;
                    prepareCompleted?.Invoke(this);
                }
            });
        }

        public void Play()
        {
            isPlaying = true;
            StandIn.Player.Post(() =>
            {
                if (this != null && isPlaying)
                {
                    isPrepared = true;
                    isPlaying = false;
                    loopPointReached?.Invoke(this);
                }
            });
        }

        public void Stop()
        {
            isPlaying = false;
            isPrepared = false;
        }
    }

    public enum VideoRenderMode
    {
        CameraFarPlane = 0,
        CameraNearPlane = 1,
        RenderTexture = 2,
        MaterialOverride = 3,
        APIOnly = 4
    }

    public enum VideoAspectRatio
    {
        NoScaling = 0,
        FitVertically = 1,
        FitHorizontally = 2,
        FitInside = 3,
        FitOutside = 4,
        Stretch = 5
    }

    public enum VideoSource
    {
        VideoClip = 0,
        Url = 1
    }
}
