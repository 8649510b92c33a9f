/*
 * Handles character creation. RandomName builds a random nickname from CreateRoleConfig rows.
 * c2s_register sends the token and nickname, and the reply handler closes the create-role panel
 * and starts login on success. Every reply posts ui_create_role_refresh: with an empty message on
 * success, or with the error text.
 */
using NetProtocal;
using UnityEngine;

public class CreateRoleProxy : Proxy<CreateRoleProxy>
{
    public CreateRoleProxy()
    {
    }

    public override void Init()
    {
        RegisterNetMsg<s2c_register>(serviceNo.s2c_register, s2c_register);
    }

    public string RandomName()
    {
        string result = string.Empty;
        // Row 1 supplies FullNameChance; if it is missing the result is an empty string.
        TDStruct.CreateRoleCfg tCfg = Singleton<CreateRoleConfig>.instance.GetData(1);
        if (tCfg != null)
        {
            // Random.value lies in [0,1], so a FullNameChance of 0.3 chooses a full name about 30%
            // of the time.
            bool isFull = Random.value < tCfg.FullNameChance ? true : false;
            if (isFull)
            {
                // The integer Random.Range excludes its maximum, so with FullNameCount 5 this
                // picks a row from 1 to 5.
                int _index = Random.Range(1, Singleton<CreateRoleConfig>.instance.FullNameCount + 1);
                tCfg = Singleton<CreateRoleConfig>.instance.GetData(_index);
                if (tCfg != null)
                {
                    result = tCfg.FullName;
                }
            }
            else
            {
                int _index = Random.Range(1, Singleton<CreateRoleConfig>.instance.FirstNameCount + 1);
                tCfg = Singleton<CreateRoleConfig>.instance.GetData(_index);
                if (tCfg != null)
                {
                    // A missing row adds nothing, so the name may contain only the first or only
                    // the last part.
                    result += tCfg.FirstName;
                }

                _index = Random.Range(1, Singleton<CreateRoleConfig>.instance.LastNameCount + 1);
                tCfg = Singleton<CreateRoleConfig>.instance.GetData(_index);
                if (tCfg != null)
                {
                    result += tCfg.LastName;
                }
            }
        }

        return result;
    }

    #region c2s
    public void c2s_register(string token,string name)
    {
        c2s_register c2s = new c2s_register();
        c2s.token = token;
        c2s.nickname = name;
        NSocket.GetInstance().SendData(serviceNo.c2s_register, c2s);
    }

    #endregion

    #region s2c

    public void s2c_register(s2c_register s2c)
    {
        string msg = string.Empty;
        if (s2c.code == e_code.ok)
        {
            GlobalFunction.ClosePanel("ui_create_role");
            Proxy<LoginProxy>.Instance.c2s_login();
        }
        else
        {
            // Failures keep the panel open and pass the error text in the notification below.
            msg = ErrorMsg.GetErrMsg(s2c.code);
        }

        GlobalFunction.SendNotification(ENotificationIDs.ui_create_role_refresh, msg);
    }

    #endregion
}
