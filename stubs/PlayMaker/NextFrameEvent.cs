// Part of the PlayMaker stand-in: PlayMaker's NextFrameEvent action (sends its event in the frame after the state is entered).
namespace HutongGames.PlayMaker.Actions
{
    public class NextFrameEvent : FsmStateAction
    {
        public FsmEvent sendEvent;

        public override void OnUpdate()
        {
            Finish();
            Fsm.Event(sendEvent.Name);
        }
    }
}
