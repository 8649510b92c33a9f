/// <summary>
/// Returns the PlayMakerFSM on a GameObject, or null when the object is null or has none.
/// </summary>
public class PlayMakerHelper
{
    public PlayMakerHelper()
    {
    }

    public static PlayMakerFSM GetPlayMakerFsm(UnityEngine.GameObject p_fsm_go)
    {
        if (p_fsm_go == null)
            return null;
        PlayMakerFSM p = p_fsm_go.GetComponent<PlayMakerFSM>();
        return p;
    }
}
