using UnityEngine.StandIn;
using Xunit;

// The timer defaults the game leans on: the heartbeat is a loop timer with the default count,
// login timeouts are one-shot timers.
public class TimerManagerTests
{
    [Fact]
    public void LoopTimerWithDefaultCountKeepsFiringAndOneShotFiresOnce()
    {
        Player.Reset();
        Singleton<TimerManager>.Destory();
        TimerManager timers = Singleton<TimerManager>.instance;
        int loops = 0;
        int once = 0;
        timers.AddLoopTimerAction(0.1f, o => loops++);
        timers.AddTimerAction(0.1f, o => once++);
        for (int i = 0; i < 30; i++)
        {
            Player.Frame();
            timers.Update();
        }
        Assert.InRange(loops, 7, 10);
        Assert.Equal(1, once);
        Singleton<TimerManager>.Destory();
    }
}
