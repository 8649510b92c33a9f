namespace Trigger
{
    /// <summary>
    /// Kind of socket message that a ReceiveSocketMSG condition waits for, read from the first
    /// condition argument. No kind is named in code yet.
    /// </summary>
    public enum SocketMSGType
    {
    }
}
