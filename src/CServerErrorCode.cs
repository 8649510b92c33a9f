/*
 * Reports whether a server reply code means success: CheckErrorCode is true only for e_code.ok and
 * false for any other code.
 */
using NetProtocal;

/// <summary>
/// 服务器错误码
/// </summary>
public class CServerErrorCode : Singleton<CServerErrorCode>
{
    public CServerErrorCode()
    {

    }

    /// <summary>
    /// 检查错误码
    /// </summary>
    public bool CheckErrorCode(e_code eCode)
    {
        if (eCode != e_code.ok)
        {
            return false;
        }

        return true;
    }
}
