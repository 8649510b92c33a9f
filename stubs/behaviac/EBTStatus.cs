// Part of the behaviac runtime stand-in: the status a node or a tree reports after a tick.
namespace behaviac
{
    public enum EBTStatus
    {
        BT_INVALID,
        BT_SUCCESS,
        BT_FAILURE,
        BT_RUNNING
    }
}
