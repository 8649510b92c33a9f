/// <summary>
/// Trigger thread indexes of TriggerProxy: the main story, four branches and the global thread.
/// </summary>
public static class TriggerThreadType
{
    public const int main = 0;
    public const int branch1 = 1;
    public const int branch2 = 2;
    public const int branch3 = 3;
    public const int branch4 = 4;
    public const int global = TriggerProxy.globalThread;
}
