namespace System.Platform
{
    /// <summary>
    /// The error code of a WeChat pay answer (WXPayRespData.errCode); no value is named in code.
    /// </summary>
    public enum WXPayErrorCode
    {
    }
}
