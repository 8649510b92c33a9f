// Part of the behaviac runtime stand-in: the policies of the Parallel node (only those the trees use).
namespace behaviac
{
    public enum FAILURE_POLICY
    {
        FAIL_ON_ONE
    }

    public enum SUCCESS_POLICY
    {
        SUCCEED_ON_ALL
    }

    public enum EXIT_POLICY
    {
        EXIT_ABORT_RUNNINGSIBLINGS
    }

    public enum CHILDFINISH_POLICY
    {
        CHILDFINISH_LOOP
    }
}
