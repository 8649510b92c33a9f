/*
 * Keeps the game client's local save in SQLite: account and sound settings, player profile,
 * heroes, partners, pets, goods, tasks, triggers, battle data, PVE scene state, guides, unlocked
 * systems and red points. Each table's columns come from a SQLStatement that is built on first use
 * and cached in a field. OpenDB passes these statements to CreateTable, and the save methods fill
 * their SQLField values before handing them to the SQLiteHelper. Load queries several tables
 * without checking that they exist, so the schema that OpenDB builds must be in place first. Each
 * loader turns rows back into the message objects the game's proxies accept. The s2c_* methods
 * mirror server data into the tables, either replacing a whole table or upserting single rows, and
 * the Save* methods write client-side changes; list-valued columns are stored as comma-separated
 * text through the helpers at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NetProtocal;
using System.Text;
using Mono.Data.Sqlite;
using Assets.Game.Proxy.Player;
using Sqlite;
using Battle;

/// <summary>
/// Derives from the generic Proxy base with itself as type argument. It owns one SQLiteHelper and
/// one cached statement per table, and every local read or write of game state below goes through
/// that helper.
/// </summary>
class SqliteProxy : Proxy<SqliteProxy>
{
    /// <summary>
    /// Backing field for the sqlite property; it stays null until the first access creates the
    /// helper.
    /// </summary>
    SQLiteHelper mSqlite;

    /// <summary>
    /// Schema cache, one field per table. Each is filled by its Get*Statement method on the first
    /// call and returned unchanged afterwards. CreateTable and every save that asks for fields by
    /// name use the same cached statement.
    /// </summary>
    SQLStatement accoutStatement;
    SQLStatement playerStatement;
    SQLStatement actorStatement;
    SQLStatement partnerStatement;
    SQLStatement soulPetStatement;
    SQLStatement goodsStatement;
    SQLStatement taskStatement;
    SQLStatement triggerStatement;
    SQLStatement battleHistoryStatement;
    SQLStatement battleFormationStatement;
    SQLStatement wonderlandOverIdsStatement;
    SQLStatement pveStatement;
    SQLStatement branchTaskStatement;
    SQLStatement branchTaskInfoStatement;
    SQLStatement guideStatement;
    SQLStatement guideLinearStatement;
    SQLStatement systemactiveStatement;
    SQLStatement redPointStatement;

    /// <summary>
    /// Compared in OpenDB with the value stored in PlayerPrefs. Changing this string makes the next
    /// OpenDB drop every table and rebuild the schema, which discards all locally saved data.
    /// </summary>
    readonly string version = "0.29";

    public SqliteProxy()
    {

    }

    public SQLiteHelper sqlite
    {
        get
        {
            // Creates the helper for the fixed database name on demand, so this getter never
            // returns null.
            if (mSqlite == null)
            {
                mSqlite = new SQLiteHelper("LingJianShan");                
            }
            return mSqlite;
        }
    }

    public override void Init()
    {

    }

    //判断DB的最新版本，如果与PC版本不同就删除本地所有DB，并设置新版本
    public bool OpenDB()
    {
        // The key holds the version that this method wrote last time. On a first run the key is
        // missing, so the stored value cannot match version and a rebuild follows.
        string dbVersion = PlayerPrefs.GetString("LingJianShanDBVersion");
        bool versionChanged = false;
        if(dbVersion != version)
        {
            //删除所有表，保留db文件，执行ddl语句
            DeleteAllTable();
            // The new version is stored right after the drop, so the next call sees a match and
            // keeps the data.
            PlayerPrefs.SetString("LingJianShanDBVersion", version);
            versionChanged = true;
        }

        //创建表
        if (versionChanged || !IsTableExist("account"))
        {
            // All eighteen tables are created in one pass. Only the absence of account is tested
            // above, so that table serves as the marker for whether the schema exists at all.
            sqlite.CreateTable(GetAccountStatement());
            sqlite.CreateTable(GetPlayerStatement());
            sqlite.CreateTable(GetActorStatement());
            sqlite.CreateTable(GetPartnerStatement());
            sqlite.CreateTable(GetSoulPetStatement());
            sqlite.CreateTable(GetGoodsStatement());
            sqlite.CreateTable(GetTaskStatement());
            sqlite.CreateTable(GetTriggerStatement());
            sqlite.CreateTable(GetBattleHistoryStatement());
            sqlite.CreateTable(GetBattleFormationStatement());
            sqlite.CreateTable(GetWonderlandOverIdsStatement());
            sqlite.CreateTable(GetPVEStatement());
            sqlite.CreateTable(GetBranchTaskStatement());
            sqlite.CreateTable(GetBranchTaskInfoStatement());

            sqlite.CreateTable(GetGuideStatement());
            sqlite.CreateTable(GetGuideLinearStatement());

            sqlite.CreateTable(GetSystemActiveStatement());

            sqlite.CreateTable(GetRedPointStatement());

            // A freshly built schema has no account rows, so false is returned without querying.
            // The caller gets the same answer as it would for an existing but empty account table.
            return false;
        }
        else
        {
            // With an existing schema, the result is true only when account has at least one row.
            // Those rows are loaded into LoginProxy and SettingProxy before returning.
            bool hasAccount = HasAccount();

            if(hasAccount)
            {
                //设置当前账户
                LoadAccountTable();
            }

            return hasAccount;
        }
    }

    //关闭连接，只是关闭连接，没删除任何文件，没删除任何表
    public void CloseDB()
    {
        // The getter creates a helper when none exists, so this test always passes and
        // CloseConnection always runs.
        if (sqlite != null)
        {
            sqlite.CloseConnection();
        }
    }

    //判断表是否存在
    public bool IsTableExist(string tableName)
    {
        // Looks the name up in sqlite_master after EscapeSql has doubled any quotes, so a name
        // like a'b is written as 'a''b' inside the literal. Any object with that name counts,
        // whether table, index or view.
        string sql = string.Format("select * from sqlite_master where name = '{0}'", EscapeSql(tableName));
        SqliteDataReader reader = sqlite.Execute(sql);
        bool hasRows = reader.HasRows;
        sqlite.CloseReader(reader);
        return hasRows;
    }

    //是否有账户信息
    public bool HasAccount()
    {
        bool hasAccount = false;

        //此次数据库中是否有账户表数据
        var reader = sqlite.Execute("select * from sqlite_master where name = 'account'");
        bool hasRows = reader.HasRows;
        sqlite.CloseReader(reader);

        // A select on a missing table fails in SQLite, so account is queried only after
        // sqlite_master shows that it exists.
        if (hasRows)
        {
            reader = sqlite.Execute("Select * FROM account");
            hasAccount = reader.HasRows;
            sqlite.CloseReader(reader);
        }

        return hasAccount;
    }

    public void Save()
    {

    }

    //从DB读取数据
    public void Load()
    {
        // Goods, partner, soulpet, actor, player and wonderland are queried without IsTableExist,
        // so they need the schema from OpenDB; the later loaders check first and fall back to
        // defaults. LoadTaskTable, LoadTriggerTable and LoadPVEStatement each read the first
        // player row again for their own columns. LoadLinear and LoadGMSystemActive both read
        // guide_linear.
        LoadGoodsTable();
        LoadPartnerTable();
        LoadSoulPetTable();
        LoadActorTable();
        LoadPlayerTable();
        LoadWonderlandTable();
        LoadTaskTable();
        LoadTriggerTable();
        LoadBattleHistoryTable();
        LoadBattleFormationTable();
        LoadPVEStatement();
        LoadBranchData();
        LoadLinear();
        LoadNonlinear();
        LoadSystemActive();
        LoadGMSystemActive();
        LoadRedPointItem();
    }

    //删除所有数据库表
    public void DeleteAllTable(bool isDrop = true, bool isIncludeAccount = true)
    {
        // sqlite_master lists every table, account included, and no name is filtered out. Each
        // name goes to the helper's DeleteTable together with isDrop: true by default, or false
        // when SaveAccount calls this, which is the same flag DeleteTable below passes.
        string sql = string.Format("select * from sqlite_master where type = 'table'");
        var reader = sqlite.Execute(sql);
        // With no tables there is nothing to delete, but the reader is still closed before the
        // early return.
        if (!reader.HasRows)
        {
            sqlite.CloseReader(reader);
            return;
        }
        while (reader.Read())
        {
            sqlite.DeleteTable(reader["name"].ToString(), isDrop);
        }
        sqlite.CloseReader(reader);
    }

    //删除表数据
    public void DeleteTable(string table_name)
    {
        // Checking existence first lets callers name a table that may not have been created yet.
        if (IsTableExist(table_name))
        {
            sqlite.DeleteTable(table_name, false);
        }
    }

    //-------------------------------------------------------------------Account
    SQLStatement GetAccountStatement()
    {
        // Built once and then cached. Every update condition on this table matches gate and
        // accname together, so one account name can have one row per gate. Volumes are stored as
        // TEXT; mute is INT 0 or 1 and quality is the enum's integer.
        if (accoutStatement == null)
        {
            accoutStatement = new SQLStatement("account");

            SQLField[] fields =
                    {
                        new SQLField("gate", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("accname", true, SQLFieldType.TEXT, string.Empty),
                        new SQLField("sign", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("recent", false, SQLFieldType.INT, string.Empty),

                        new SQLField("music_volume", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("sf_volume", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("story_volume", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("mute", false, SQLFieldType.INT, string.Empty),
                        new SQLField("quality", false, SQLFieldType.INT, string.Empty),
                    };

            accoutStatement.CreateFields(fields);
        }
        return accoutStatement;
    }

    void LoadAccountTable()
    {
        // Every stored account row is added to LoginProxy.gateDic under its gate. The list for a
        // gate is created the first time that gate appears, so two accounts on one gate end up in
        // one list.
        var reader = sqlite.Execute("Select * FROM account");
        var dic = LoginProxy.Instance.gateDic;
        while (reader.Read())
        {
            string gate = Convert.ToString(reader["gate"]);
            List<LoginProxy.GameServerInfo> list;
            if (!dic.TryGetValue(gate, out list))
            {
                list = new List<LoginProxy.GameServerInfo>();
                dic.Add(gate, list);
            }

            LoginProxy.GameServerInfo info = new LoginProxy.GameServerInfo
            {
                account = Convert.ToString(reader["accname"]),
                sign = Convert.ToString(reader["sign"]),
                gate = gate
            };
            list.Add(info);

            // recent is 1 on the row that SaveAccount marked last; that row becomes recentAccount.
            int recent = Convert.ToInt32(reader["recent"]);
            if (recent == 1)
            {
                LoginProxy.Instance.recentAccount = info;
            }

            //账户音量保存在本地
            SettingProxy.Instance._MusicVolume = Convert.ToSingle(reader["music_volume"]);
            SettingProxy.Instance._SFVolume = Convert.ToSingle(reader["sf_volume"]);
            SettingProxy.Instance._StoryVolume = Convert.ToSingle(reader["story_volume"]);

            // mute 1 maps to true and any other value to false. quality is cast straight to the
            // enum, which is the inverse of what SaveSetting and SaveAccount write.
            SettingProxy.Instance._IsMute = Convert.ToInt32(reader["mute"]) == 1 ? true : false;
            SettingProxy.Instance._QualityType = (SettingProxy.QualityType)Convert.ToInt32(reader["quality"]);
        }
        sqlite.CloseReader(reader);
    }

    //只保存声音設置
    public void SaveSetting()
    {
        var server = LoginProxy.Instance.GameServer;

        //账户为空说明不在正常状态下，跳过保存
        if (string.IsNullOrEmpty(server.account))
            return;

        // Writes every account column back, recent = 1 included, to the row matching gate and
        // accname. This uses Update, where SaveAccount uses UpdateOrInsert, so the row is expected
        // to exist already.
        var stat = GetAccountStatement();

        var fields = new SQLField[]{
            stat.GetField("gate").SetValue(server.gate),
            stat.GetField("sign").SetValue(server.sign),
            stat.GetField("recent").SetValue("1"),
            stat.GetField("accname").SetValue(server.account),

            stat.GetField("music_volume").SetValue(SettingProxy.Instance._MusicVolume.ToString()),
            stat.GetField("sf_volume").SetValue(SettingProxy.Instance._SFVolume.ToString()),
            stat.GetField("story_volume").SetValue(SettingProxy.Instance._StoryVolume.ToString()),
            stat.GetField("mute").SetValue((SettingProxy.Instance._IsMute ? 1 : 0).ToString()),
            stat.GetField("quality").SetValue(((int)SettingProxy.Instance._QualityType).ToString())
        };
        sqlite.Update("account", fields,
            string.Format("gate = '{0}' AND accname = '{1}'", EscapeSql(server.gate), EscapeSql(server.account)));
    }

    //保存账户信息
    public void SaveAccount()
    {
        // The flow has four steps. First it checks whether the account logging in differs from the
        // recent one. If it does, local data is reset; if the account was never stored,
        // PlayerPrefs are reset. Finally the account row is upserted as the new recent one.
        var server = LoginProxy.Instance.GameServer;

        bool hasAccount = false;
        bool newUser = false;

        //此次数据库中是否有账户表数据
        if (IsTableExist("account"))
        {
            var reader = sqlite.Execute("Select * FROM account");
            hasAccount = reader.HasRows;
            sqlite.CloseReader(reader);
        }

        if (hasAccount)
        {
            //数据库中有账户，但账户名字不一样时（如果账户名一样就只是更新一下）
            var reader = sqlite.Execute("select * from account where recent = 1");
            // The result of Read is not checked, so when account has rows, one of them is expected
            // to carry recent = 1.
            reader.Read();
            string oldname = reader["accname"].ToString();
            sqlite.CloseReader(reader);

            //账号一致说明是同账号的相同操作，跳过这个判断逻辑
            if (oldname != server.account)
            {
                //账号不一致说明之前的账户信息需要移除
                reader = sqlite.Execute("UPDATE account SET recent = 0");
                sqlite.CloseReader(reader);

                //判断之前的账号是否登陆过
                reader = sqlite.Execute(string.Format("select * from account where accname = '{0}'", EscapeSql(server.account)));
                newUser = !reader.HasRows;
                sqlite.CloseReader(reader);
                // Every table, account included, is passed to DeleteTable with false, so the
                // previous account's player, goods and task rows are not loaded for the new one.
                // The s2c_* methods in this class are what write those tables again.
                DeleteAllTable(false);
            }
        }
        else
        {
            // An account table that is missing or empty means this is the first login stored here.
            newUser = true;
        }

        //新账号要重置设置信息
        if (newUser)
        {
            // PlayerPrefs.DeleteAll would also erase the schema version, which would make the next
            // OpenDB drop every table. The version is therefore read first and written back after
            // the wipe.
            string dbVersion = PlayerPrefs.GetString("LingJianShanDBVersion");
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString("LingJianShanDBVersion", dbVersion);
            System.Platform.PlatformWeb.Instance.RestorePlayerPrefs();
        }

        // recentAccount is set before the write, so LoginProxy already matches the row that is
        // about to get recent = 1.
        LoginProxy.Instance.recentAccount = server;

        var stat = GetAccountStatement();

        var fields = new SQLField[]{
            stat.GetField("accname").SetValue(server.account),
            stat.GetField("gate").SetValue(server.gate),
            stat.GetField("sign").SetValue(server.sign),
            stat.GetField("recent").SetValue("1"),

            stat.GetField("music_volume").SetValue(SettingProxy.Instance._MusicVolume.ToString()),
            stat.GetField("sf_volume").SetValue(SettingProxy.Instance._SFVolume.ToString()),
            stat.GetField("story_volume").SetValue(SettingProxy.Instance._StoryVolume.ToString()),
            stat.GetField("mute").SetValue((SettingProxy.Instance._IsMute ? 1 : 0).ToString()),
            stat.GetField("quality").SetValue(((int)SettingProxy.Instance._QualityType).ToString())
        };

        // The upsert keys on gate and accname. A returning account reuses its row, while a new
        // gate and name pair gets a new row.
        sqlite.UpdateOrInsert("account", fields,
            string.Format("gate = '{0}' AND accname = '{1}'", EscapeSql(server.gate), EscapeSql(server.account)));
    }

    //-------------------------------------------------------------------Player
    SQLStatement GetPlayerStatement()
    {
        // Holds one row per player id. Besides profile values, the row carries the main task
        // (task_id, task_state), the five trigger slots trigger0 to trigger4, and player_pos.
        // LoadPlayerTable reads id and pet_unique_id at positions 0 and 4, so this column order
        // must be kept.
        if (playerStatement == null)
        {
            playerStatement = new SQLStatement("player");
            SQLField[] fields =
                    {
                        new SQLField("id", true, SQLFieldType.INT64, "0"),
                        new SQLField("nickname", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("gold", false, SQLFieldType.INT,"0"),
                        new SQLField("major_id", false, SQLFieldType.INT,"0"),
                        new SQLField("pet_unique_id", false, SQLFieldType.INT64,"0"),
                        new SQLField("major_skill_template_id", false, SQLFieldType.INT, "0"),
                        new SQLField("partner_skin_list", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("energy", false, SQLFieldType.INT, "0"),
                        new SQLField("exp", false, SQLFieldType.INT, "0"),
                        new SQLField("lingshi", false, SQLFieldType.INT, "0"),
                        new SQLField("task_id", false, SQLFieldType.INT, "0"),
                        new SQLField("task_state", false, SQLFieldType.INT, "0"),

                        new SQLField("trigger0", false, SQLFieldType.INT, "0"),
                        new SQLField("trigger1", false, SQLFieldType.INT,"0"),
                        new SQLField("trigger2", false, SQLFieldType.INT,"0"),
                        new SQLField("trigger3", false, SQLFieldType.INT, "0"),
                        new SQLField("trigger4", false, SQLFieldType.INT, "0"),

                        new SQLField("player_pos", false, SQLFieldType.INT, "0"),
                    };
            playerStatement.CreateFields(fields);
        }
        return playerStatement;
    }

    void LoadPlayerTable()
    {
        // Only the first row is read, and the result of Read is not checked, so a player row is
        // expected to exist here.
        var reader = sqlite.Execute("Select * from player limit 0,1");
        reader.Read();

        // Positions 0 and 4 are id and pet_unique_id in GetPlayerStatement's order; the other
        // columns are read by name. The task, trigger and position columns are left to their own
        // loaders.
        var s2c = new s2c_get_player_info
        {
            id = reader.GetInt64(0),
            nickname = Convert.ToString(reader["nickname"]),
            gold = Convert.ToInt32(reader["gold"]),
            major_id = Convert.ToInt32(reader["major_id"]),
            pet_unique_id = reader.GetInt64(4),
            exp = Convert.ToInt32(reader["exp"]),
            energy = Convert.ToInt32(reader["energy"]),
            major_skill_template_id = Convert.ToInt32(reader["major_skill_template_id"]),
            partner_skin_list = GetIntArr(Convert.ToString(reader["partner_skin_list"])),
            lingshi = Convert.ToInt32(reader["lingshi"])
        };


        sqlite.CloseReader(reader);
        PlayerProxy.Instance.s2c_get_player_info(s2c, true);
    }

    //登陆后服务器返回的数据保存一次即可，之后只有断线重练等情况时有可能需要保存
    public void s2c_get_player_info(s2c_get_player_info s2c)
    {
        // Upserts on id. lingshi and the task, trigger and player_pos columns are not in this
        // field list, so they are not written here.
        var stat = GetPlayerStatement();

        var fields = new SQLField[]{
                    stat.GetField("id").SetValue(s2c.id.ToString()),
                    stat.GetField("nickname").SetValue(s2c.nickname),
                    stat.GetField("gold").SetValue(s2c.gold.ToString()),
                    stat.GetField("major_id").SetValue(s2c.major_id.ToString()),
                    stat.GetField("exp").SetValue(s2c.exp.ToString()),
                    stat.GetField("energy").SetValue(s2c.energy.ToString()),
                    stat.GetField("pet_unique_id").SetValue(s2c.pet_unique_id.ToString()),
                    stat.GetField("major_skill_template_id").SetValue(s2c.major_skill_template_id.ToString()),
                    stat.GetField("partner_skin_list").SetValue(GetIntArrStr(s2c.partner_skin_list))
                };

        sqlite.UpdateOrInsert("player", fields, "id = " + s2c.id.ToString());
    }

    //保存主角的一些动态信息
    public void SavePlayerInfo()
    {
        // Uses Update rather than UpdateOrInsert, so the row created by s2c_get_player_info must
        // exist. Values come from the live PlayerInfo: CurActorId is stored as major_id,
        // CurSoulPetId as pet_unique_id and randomId as major_skill_template_id.
        var stat = GetPlayerStatement();
        var info = PlayerProxy.Instance.PlayerInfo;

        var fields = new SQLField[]{
                    stat.GetField("id").SetValue(info.id.ToString()),
                    stat.GetField("gold").SetValue(info.Gold.ToString()),
                    stat.GetField("major_id").SetValue(info.CurActorId.ToString()),
                    stat.GetField("exp").SetValue(info.TotalExp.ToString()),
                    stat.GetField("energy").SetValue(info.Energy.ToString()),
                    stat.GetField("pet_unique_id").SetValue(info.CurSoulPetId.ToString()),
                    stat.GetField("major_skill_template_id").SetValue(info.randomId.ToString()),//主角技能
                    stat.GetField("lingshi").SetValue(info.Lingshi.ToString())
                };

        sqlite.Update("player", fields, "id = " + info.id.ToString());
    }

    //-------------------------------------------------------------------Actor
    SQLStatement GetActorStatement()
    {
        // One row per major_id. skill_all_list holds comma-separated skill ids, and skills holds
        // comma-separated pos:skill_id pairs.
        if (actorStatement == null)
        {
            actorStatement = new SQLStatement("actor");
            SQLField[] fields =
                    {
                        new SQLField("major_id", true, SQLFieldType.INT, string.Empty),
                        new SQLField("quality", false, SQLFieldType.INT, string.Empty),
                        new SQLField("skill_all_list", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("skills", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("skin", false, SQLFieldType.INT, string.Empty)
                    };
            actorStatement.CreateFields(fields);
        }
        return actorStatement;
    }

    void LoadActorTable()
    {
        var reader = sqlite.Execute("Select * from actor");

        List<p_major> list = new List<p_major>();
        while (reader.Read())
        {
            var p = new p_major
            {
                major_id = (int)reader["major_id"],
                quality = (int)reader["quality"],
                skill_all_list = GetIntArr((string)reader["skill_all_list"]),
                skills = Get_p_major_equip_skill_List((string)reader["skills"]),
                skin_id = (int)reader["skin"]
            };
            list.Add(p);
        }

        var s2c = new s2c_get_major_list
        {
            major_list = list
        };

        // An empty actor table still produces a message with an empty major_list.
        PlayerProxy.Instance.s2c_get_major_list(s2c, true);
        sqlite.CloseReader(reader);
    }

    public void s2c_get_major_list(s2c_get_major_list s2c)
    {
        // Full replace: all actor rows are cleared before the server list is inserted, so majors
        // missing from the message disappear locally.
        sqlite.DeleteTable("actor", false);

        var stat = GetActorStatement();
        SQLField[] fields;
        for (int i = 0; i < s2c.major_list.Count; i++)
        {
            var major = s2c.major_list[i];
            fields = new SQLField[]{
                    stat.GetField("major_id").SetValue(major.major_id.ToString()),
                    stat.GetField("quality").SetValue(major.quality.ToString()),
                    stat.GetField("skill_all_list").SetValue(GetIntArrStr(major.skill_all_list)),
                    stat.GetField("skills").SetValue(Get_p_major_equip_skill_String(major.skills)),
                    stat.GetField("skin").SetValue(major.skin_id.ToString())
                };

            sqlite.Insert("actor", fields);
        }
    }

    public void s2c_add_major(s2c_add_major s2c)
    {
        var stat = GetActorStatement();
        var major = s2c.major_info;

        var fields = new SQLField[]{
                    stat.GetField("major_id").SetValue(major.major_id.ToString()),
                    stat.GetField("quality").SetValue(major.quality.ToString()),
                    stat.GetField("skill_all_list").SetValue(GetIntArrStr(major.skill_all_list)),
                    stat.GetField("skills").SetValue(Get_p_major_equip_skill_String(major.skills)),
                    stat.GetField("skin").SetValue(major.skin_id.ToString())
                };

        // Upserts with a null condition. Every other upsert in this class passes a key match.
        sqlite.UpdateOrInsert("actor", fields, null);
    }

    //-------------------------------------------------------------------Partner
    SQLStatement GetPartnerStatement()
    {
        // One row per partner unique id (INT64). partner_id is the template id, read at position
        // 1, and skills holds comma-separated ids.
        if (partnerStatement == null)
        {
            partnerStatement = new SQLStatement("partner");
            SQLField[] fields =
                    {
                        new SQLField("id", true, SQLFieldType.INT64, string.Empty),
                        new SQLField("partner_id", false, SQLFieldType.INT, string.Empty),
                        new SQLField("skills", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("star", false, SQLFieldType.INT, string.Empty),
                        new SQLField("skin", false, SQLFieldType.INT, string.Empty),
                        new SQLField("wake", false, SQLFieldType.INT, string.Empty),
                        new SQLField("lock", false, SQLFieldType.INT, string.Empty),
                        new SQLField("exp", false, SQLFieldType.INT, string.Empty),
                        new SQLField("is_pve_partner", false, SQLFieldType.INT, string.Empty),
                    };
            partnerStatement.CreateFields(fields);
        }
        return partnerStatement;
    }

    void LoadPartnerTable()
    {
        var reader = sqlite.Execute("Select * from partner");

        List<p_partner> list = new List<p_partner>(reader.Depth);
        while (reader.Read())
        {
            var p = new p_partner
            {
                id = reader.GetInt64(0),
                partner_id = reader.GetInt32(1),
                skills = GetIntArr((string)reader["skills"]),
                star = (int)reader["star"],
                skin = (int)reader["skin"],
                wake = (int)reader["wake"],
                @lock = (int)reader["lock"],
                exp = (int)reader["exp"],
                is_pve_partner = (int)reader["is_pve_partner"]
            };
            list.Add(p);
        }

        var s2c = new s2c_get_partner_list
        {
            partner_list = list
        };

        // An empty table still reaches PlayerProxy as an empty partner list.
        PlayerProxy.Instance.s2c_get_partner_list(s2c, true);
        sqlite.CloseReader(reader);
    }

    public void s2c_get_partner_list(s2c_get_partner_list s2c)
    {
        // Full replace: the table is cleared, then each partner in the message is inserted.
        sqlite.DeleteTable("partner", false);

        var stat = GetPartnerStatement();
        SQLField[] fields;
        for (int i = 0; i < s2c.partner_list.Count; i++)
        {
            var p = s2c.partner_list[i];

            fields = new SQLField[]{
                    stat.GetField("id").SetValue(p.id.ToString()),
                    stat.GetField("partner_id").SetValue(p.partner_id.ToString()),
                    stat.GetField("skills").SetValue(GetIntArrStr(p.skills)),
                    stat.GetField("star").SetValue(p.star.ToString()),
                    stat.GetField("skin").SetValue(p.skin.ToString()),
                    stat.GetField("wake").SetValue(p.wake.ToString()),
                    stat.GetField("lock").SetValue(p.@lock.ToString()),
                    stat.GetField("exp").SetValue(p.exp.ToString()),
                    stat.GetField("is_pve_partner").SetValue(p.is_pve_partner.ToString()),
                };

            sqlite.Insert("partner", fields);
        }
    }

    public void s2c_partner_change_notice(s2c_partner_change_notice s2c)
    {
        var stat = GetPartnerStatement();
        // Values come from PlayerProxy's in-memory partner rather than from the notice, so the row
        // stores whatever PlayerProxy holds when this runs. Only star, skin, lock and exp are
        // written.
        var partner = PlayerProxy.Instance.GetPartnerInfo(s2c.id);

        var fields = new SQLField[]{
                    stat.GetField("star").SetValue(partner.star.ToString()),
                    stat.GetField("skin").SetValue(partner.SkinCfg.Skin_id.ToString()),
                    stat.GetField("lock").SetValue(partner.isLock.ToString()),
                    stat.GetField("exp").SetValue(partner.TotalExp.ToString()),
                };

        sqlite.UpdateOrInsert("partner", fields, "id = " + s2c.id.ToString());
    }

    public void s2c_update_partner_notice(s2c_update_partner_notice s2c)
    {
        // Each partner in the notice is upserted as a full row keyed on id; partners not in the
        // list are untouched.
        for (int i = 0; i < s2c.partner_list.Count; i++)
        {
            var stat = GetPartnerStatement();
            var p = s2c.partner_list[i];

            var fields = new SQLField[]{
                            stat.GetField("id").SetValue(p.id.ToString()),
                            stat.GetField("partner_id").SetValue(p.partner_id.ToString()),
                            stat.GetField("skills").SetValue(GetIntArrStr(p.skills)),
                            stat.GetField("star").SetValue(p.star.ToString()),
                            stat.GetField("skin").SetValue(p.skin.ToString()),
                            stat.GetField("wake").SetValue(p.wake.ToString()),
                            stat.GetField("lock").SetValue(p.@lock.ToString()),
                            stat.GetField("exp").SetValue(p.exp.ToString()),
                            stat.GetField("is_pve_partner").SetValue(p.is_pve_partner.ToString()),
                        };

            sqlite.UpdateOrInsert("partner", fields, "id = " + p.id.ToString());
        }

    }

    public void s2c_update_partner_skill_notice(s2c_update_partner_skill_notice s2c)
    {
        var stat = GetPartnerStatement();
        var partner = PlayerProxy.Instance.GetPartnerInfo(s2c.id);

        // Only the skills column is written, taken from the notice's own list.
        var fields = new SQLField[]{
                    stat.GetField("skills").SetValue(GetIntArrStr(s2c.skills)),
                };

        sqlite.UpdateOrInsert("partner", fields, "id = " + s2c.id.ToString());
    }

    public void s2c_partner_del_ids(s2c_partner_del_ids s2c)
    {
        for (int i = 0; i < s2c.ids.Count; i++)
        {
            // Runs one delete per id, with the id formatted into a quoted literal.
            sqlite.Delete("partner", string.Format("id = '{0}'", s2c.ids[i]));
        }
    }

    //-------------------------------------------------------------------SoulPet
    SQLStatement GetSoulPetStatement()
    {
        // One row per pet unique id. attr_list holds type:value pairs and skill_id_list holds
        // comma-separated ids.
        if (soulPetStatement == null)
        {
            soulPetStatement = new SQLStatement("soulpet");
            SQLField[] fields =
                    {
                        new SQLField("id", true, SQLFieldType.INT64, string.Empty),
                        new SQLField("pet_id", false, SQLFieldType.INT, string.Empty),
                        new SQLField("attr_list", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("skill_id_list", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("exp", false, SQLFieldType.INT, string.Empty),
                    };
            soulPetStatement.CreateFields(fields);
        }
        return soulPetStatement;
    }

    void LoadSoulPetTable()
    {
        var reader = sqlite.Execute("Select * from soulpet");
        // On an empty table this returns without calling PlayerProxy, whereas LoadPartnerTable and
        // LoadActorTable pass an empty list.
        if (!reader.HasRows)
        {
            sqlite.CloseReader(reader);
            return;
        }

        List<p_pet> list = new List<p_pet>(reader.Depth);
        while (reader.Read())
        {
            var p = new p_pet
            {
                id = reader.GetInt64(0),
                pet_id = (int)reader["pet_id"],
                attr_list = Get_c_attr_List((reader["attr_list"].ToString())),
                skill_id_list = GetIntArr(reader["skill_id_list"].ToString()),
                exp = (int)reader["exp"]
            };
            list.Add(p);
        }

        var s2c = new s2c_get_pet_list
        {
            pet_list = list
        };

        PlayerProxy.Instance.s2c_get_pet_list(s2c, true);
        sqlite.CloseReader(reader);
    }

    public void s2c_get_pet_list(s2c_get_pet_list s2c)
    {
        // Full replace of the soulpet table from the server list.
        sqlite.DeleteTable("soulpet", false);

        var stat = GetSoulPetStatement();
        SQLField[] fields;
        for (int i = 0; i < s2c.pet_list.Count; i++)
        {
            var p = s2c.pet_list[i];

            fields = new SQLField[]{
                        stat.GetField("id").SetValue(p.id.ToString()),
                        stat.GetField("pet_id").SetValue(p.pet_id.ToString()),
                        stat.GetField("attr_list").SetValue(Get_c_attr_String(p.attr_list)),
                        stat.GetField("skill_id_list").SetValue(GetIntArrStr(p.skill_id_list)),
                        stat.GetField("exp").SetValue(p.exp.ToString()),
                    };

            sqlite.Insert("soulpet", fields);
        }
    }

    public void s2c_add_pet_notice(s2c_add_pet_notice s2c)
    {
        var p_pet = s2c.pet_info;
        var stat = GetSoulPetStatement();

        var fields = new SQLField[]{
                        stat.GetField("id").SetValue(p_pet.id.ToString()),
                        stat.GetField("pet_id").SetValue(p_pet.pet_id.ToString()),
                        stat.GetField("attr_list").SetValue(Get_c_attr_String(p_pet.attr_list)),
                        stat.GetField("skill_id_list").SetValue(GetIntArrStr(p_pet.skill_id_list)),
                        stat.GetField("exp").SetValue(p_pet.exp.ToString()),
                    };

        // Plain Insert, so the pet id is expected not to be stored yet.
        sqlite.Insert("soulpet", fields);
    }

    public void s2c_update_pet_lv_exp(s2c_update_pet_lv_exp s2c)
    {
        var stat = GetSoulPetStatement();

        var fields = new SQLField[]{
                        stat.GetField("id").SetValue(s2c.id.ToString()),
                        stat.GetField("exp").SetValue(s2c.exp.ToString()),
                    };

        // Writes only id and exp, with a null condition.
        sqlite.UpdateOrInsert("soulpet", fields, null);
    }

    //-------------------------------------------------------------------Goods
    SQLStatement GetGoodsStatement()
    {
        // One row per goods id. partner_unique_id sits at position 3, the attribute columns use
        // the type:value format, and is_new is 1 or 0 from isNew.
        if (goodsStatement == null)
        {
            goodsStatement = new SQLStatement("goods");
            SQLField[] fields =
                    {
                        new SQLField("id", true, SQLFieldType.INT64, string.Empty),
                        new SQLField("goods_id", false, SQLFieldType.INT, string.Empty),
                        new SQLField("num", false, SQLFieldType.INT, string.Empty),
                        new SQLField("partner_unique_id", false, SQLFieldType.INT64,"0"),
                        new SQLField("main_attrs", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("vice_attrs", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("exp", false, SQLFieldType.INT, "0"),
                        new SQLField("is_new", false, SQLFieldType.INT, string.Empty),
                    };
            goodsStatement.CreateFields(fields);
        }
        return goodsStatement;
    }

    void LoadGoodsTable()
    {
        var reader = sqlite.Execute("Select * from goods");
        if (!reader.HasRows)
        {
            sqlite.CloseReader(reader);
            return;
        }

        List<p_goods_info> list = new List<p_goods_info>(reader.Depth);
        while (reader.Read())
        {
            // Empty attribute text is loaded as null rather than an empty list. An empty list is
            // saved as empty text, so it also comes back as null.
            var main = reader["main_attrs"].ToString();
            var vice = reader["vice_attrs"].ToString();
            var p = new p_goods_info
            {
                id = (int)reader["id"],
                goods_id = (int)reader["goods_id"],
                num = (int)reader["num"],
                partner_unique_id = Convert.ToInt64(reader.GetInt64(3)),
                main_attrs = string.IsNullOrEmpty(main) ? null : Get_c_attr_List(main),
                vice_attrs = string.IsNullOrEmpty(vice) ? null : Get_c_attr_List(vice),
                exp = (int)reader["exp"],
                isNew = ((int)reader["is_new"]) == 1
            };
            list.Add(p);
        }

        var s2c = new s2c_goods_list
        {
            goods_list = list
        };

        // On an empty table this returns before reaching BagProxy, so no goods list is handed
        // over.
        BagProxy.Instance.s2c_goods_list(s2c, true);
        sqlite.CloseReader(reader);
    }


    public void ClearAllGoodsNewState()
    {
        // Goes through the helper's ExecuteAsnc, unlike the other statements in this class.
        sqlite.ExecuteAsnc("UPDATE goods SET is_new = 0");
    }

    public List<int> GetAllOldGoodsIds()
    {
        // Returns null, not an empty list, when the goods table is missing or has no rows. When
        // rows exist but every one has is_new = 1, the result is an empty list.
        if (!IsTableExist("goods"))
            return null;
        var reader = sqlite.Execute("Select * from goods");
        if (!reader.HasRows)
        {
            sqlite.CloseReader(reader);
            return null;
        }

        List<int> list = new List<int>(reader.Depth);
        while (reader.Read())
        {
            int isNew = (int)reader["is_new"];
            if (isNew != 1)
            {
                // Position 0 is the id column.
                list.Add(reader.GetInt32(0));
            }
        }
        sqlite.CloseReader(reader);
        return list;
    }



    public void s2c_goods_list(s2c_goods_list s2c)
    {
        // Full replace of the goods table from the server list.
        sqlite.DeleteTable("goods", false);

        var stat = GetGoodsStatement();
        SQLField[] fields;
        for (int i = 0; i < s2c.goods_list.Count; i++)
        {
            var info = s2c.goods_list[i];

            fields = new SQLField[]{
                        stat.GetField("id").SetValue(info.id.ToString()),
                        stat.GetField("goods_id").SetValue(info.goods_id.ToString()),
                        stat.GetField("num").SetValue(info.num.ToString()),
                        stat.GetField("partner_unique_id").SetValue(info.partner_unique_id.ToString()),
                        stat.GetField("main_attrs").SetValue(Get_c_attr_String(info.main_attrs)),
                        stat.GetField("vice_attrs").SetValue(Get_c_attr_String(info.vice_attrs)),
                        stat.GetField("exp").SetValue(info.exp.ToString()),
                        stat.GetField("is_new").SetValue(info.isNew?"1":"0"),
                    };

            sqlite.Insert("goods", fields);
        }
    }

    public void s2c_update_goods_list(s2c_update_goods_list s2c)
    {
        var stat = GetGoodsStatement();

        // Each updated item is upserted on its id. Afterwards all rows with a negative id are
        // deleted. Example: an item with id -5 is inserted by this loop and removed by the Delete
        // right after.
        for (int i = 0; i < s2c.update_list.Count; i++)
        {
            var info = s2c.update_list[i];

            var fields = new SQLField[]{
                        stat.GetField("id").SetValue(info.id.ToString()),
                        stat.GetField("goods_id").SetValue(info.goods_id.ToString()),
                        stat.GetField("num").SetValue(info.num.ToString()),
                        stat.GetField("partner_unique_id").SetValue(info.partner_unique_id.ToString()),
                        stat.GetField("main_attrs").SetValue(Get_c_attr_String(info.main_attrs)),
                        stat.GetField("vice_attrs").SetValue(Get_c_attr_String(info.vice_attrs)),
                        stat.GetField("exp").SetValue(info.exp.ToString()),
                        stat.GetField("is_new").SetValue(info.isNew?"1":"0"),
                    };
            sqlite.UpdateOrInsert("goods", fields, string.Format("id = '{0}'", info.id));
        }
        //id小于0的是无效物品，要从数据库移除
        sqlite.Delete("goods", "id < 0");
    }

    public void AddGoods(p_goods_info socketInfo)
    {
        // Only id, goods_id, num and is_new are set by this insert. The partner link, attributes
        // and exp are not written.
        var stat = GetGoodsStatement();

        var fields = new SQLField[]{
                        stat.GetField("id").SetValue(socketInfo.id.ToString()),
                        stat.GetField("goods_id").SetValue(socketInfo.goods_id.ToString()),
                        stat.GetField("num").SetValue(socketInfo.num.ToString()),
                        stat.GetField("is_new").SetValue(socketInfo.isNew? "1": "0"),
                    };

        sqlite.Insert("goods", fields);
    }

    public void s2c_delete_goods(s2c_delete_goods s2c)
    {
        var stat = GetGoodsStatement();
        for (int i = 0; i < s2c.del_id_list.Count; i++)
        {
            // Deletes one row for each id in del_id_list.
            sqlite.Delete("goods", string.Format("id = '{0}'", s2c.del_id_list[i]));
        }
    }
    
    //-------------------------------------------------------------------Task
    SQLStatement GetTaskStatement()
    {
        // Holds only the non-main tasks. The main task lives in the player row's task_id and
        // task_state.
        if (taskStatement == null)
        {
            taskStatement = new SQLStatement("task");
            SQLField[] fields =
                    {
                        new SQLField("task_id", true, SQLFieldType.INT, string.Empty),
                        new SQLField("task_state", false, SQLFieldType.INT, string.Empty)
                    };
            taskStatement.CreateFields(fields);
        }
        return taskStatement;
    }

    public void LoadTaskTable()
    {
        List<p_task> list;
        bool hasTask = false;
        SqliteDataReader reader = null;
        // hasTask decides whether the reader stays open for the loop below; on the empty path it
        // is closed here so it is not left open.
        if (IsTableExist("task"))
        {
            reader = sqlite.Execute("Select * from task");
            hasTask = reader.HasRows;

            if (!hasTask)
            {
                sqlite.CloseReader(reader);
            }
        }

        if (hasTask)
        {
            list = new List<p_task>(reader.Depth);

            while (reader.Read())
            {
                p_task task = new p_task
                {
                    task_id = (int)reader["task_id"],
                    task_state = (e_task_state)reader["task_state"]
                };
                list.Add(task);
            }

            sqlite.CloseReader(reader);
        }
        else
        {
            list = new List<p_task>(0);
        }
        // Defaults when there is no player row: task 0 with state not_received.
        int taskId = 0;
        var state = e_task_state.not_received;
        if (IsTableExist("player"))
        {
            reader = sqlite.Execute("Select * from player limit 0,1");
            if (reader.HasRows)
            {
                reader.Read();
                // These columns are unboxed with casts, so they must be stored as 32-bit integers.
                taskId = (int)reader["task_id"];
                state = (e_task_state)reader["task_state"];
            }
            sqlite.CloseReader(reader);
        }
        s2c_load_pve_task s2c = new s2c_load_pve_task
        {
            main_task = new p_task
            {
                task_id = taskId,
                task_state = state
            },
            sub_task_list = list
        };

        TaskProxy.Instance.s2c_load_pve_task(s2c, true);
    }

    public void s2c_load_pve_task(s2c_load_pve_task s2c)
    {
        var stat = GetPlayerStatement();

        var fields = new SQLField[]{
                        stat.GetField("task_id").SetValue(s2c.main_task.task_id.ToString()),
                        stat.GetField("task_state").SetValue(((int)s2c.main_task.task_state).ToString()),
                    };

        // The main task goes onto the player row matched by PlayerInfo.id. Update is used here, so
        // that row must already exist.
        sqlite.Update("player", fields, string.Format("id = '{0}'", PlayerProxy.Instance.PlayerInfo.id));

        //非主线任务
        sqlite.DeleteTable("task", false);
        stat = GetTaskStatement();

        // Sub tasks are a full replace: the task table was just cleared, and each task in the list
        // is inserted again.
        for (int i = 0; i < s2c.sub_task_list.Count; i++)
        {
            var task = s2c.sub_task_list[i];
            fields = new SQLField[]{
                        stat.GetField("task_id").SetValue(task.task_id.ToString()),
                        stat.GetField("task_state").SetValue(((int)task.task_state).ToString()),
                    };

            sqlite.Insert("task", fields);
        }
    }

    public void c2s_update_pve_task(p_task taskInfo)
    {
        SQLStatement stat;
        SQLField[] fields;

        // Config type 1 writes the main-task columns on the player row. Any other type is a sub
        // task, upserted into the task table on task_id.
        if (taskInfo.Cfg.Type == 1)
        {
            stat = GetPlayerStatement();
            fields = new SQLField[]{
                        stat.GetField("task_id").SetValue(taskInfo.task_id.ToString()),
                        stat.GetField("task_state").SetValue(((int)taskInfo.task_state).ToString()),
                    };
            sqlite.Update("player", fields, string.Format("id = '{0}'", PlayerProxy.Instance.PlayerInfo.id));
        }
        else
        {
            stat = GetTaskStatement();
            fields = new SQLField[]{
                        stat.GetField("task_id").SetValue(taskInfo.task_id.ToString()),
                        stat.GetField("task_state").SetValue(((int)taskInfo.task_state).ToString()),
                    };

            sqlite.UpdateOrInsert("task", fields, "task_id = " + taskInfo.task_id.ToString());
        }
    }

    //--------------------------------------------------------------------Trigger
    SQLStatement GetTriggerStatement()
    {
        // Holds the global trigger ids, one per row. The five per-line slots live on the player
        // row.
        if (triggerStatement == null)
        {
            triggerStatement = new SQLStatement("trigger");
            SQLField[] fields =
                    {
                        new SQLField("trigger_id", true, SQLFieldType.INT, string.Empty)
                    };
            triggerStatement.CreateFields(fields);
        }
        return triggerStatement;
    }

    public void LoadTriggerTable()
    {
        List<int> list;
        bool hasTask = false;
        SqliteDataReader reader = null;
        if (IsTableExist("trigger"))
        {
            reader = sqlite.Execute("Select * from trigger");
            hasTask = reader.HasRows;

            if (!hasTask)
            {
                sqlite.CloseReader(reader);
            }
        }

        // Without a trigger table or rows, the global list is empty but not null.
        if (hasTask)
        {
            list = new List<int>();

            while (reader.Read())
            {
                int id = Convert.ToInt32(reader["trigger_id"]);
                list.Add(id);
            }

            sqlite.CloseReader(reader);
        }
        else
        {
            list = new List<int>();
        }

        // Slot trigger0 is main and trigger1 to trigger4 are branch1 to branch4; all five stay 0
        // when there is no player row.
        int main = 0;
        int branch1 = 0;
        int branch2 = 0;
        int branch3 = 0;
        int branch4 = 0;
        if (IsTableExist("player"))
        {
            reader = sqlite.Execute("Select * from player limit 0,1");
            if (reader.HasRows)
            {
                reader.Read();
                main = Convert.ToInt32(reader["trigger0"]);
                branch1 = Convert.ToInt32(reader["trigger1"]);
                branch2 = Convert.ToInt32(reader["trigger2"]);
                branch3 = Convert.ToInt32(reader["trigger3"]);
                branch4 = Convert.ToInt32(reader["trigger4"]);
            }
            sqlite.CloseReader(reader);
        }

        s2c_download_pve s2c = new s2c_download_pve
        {
            main = main,
            branch1 = branch1,
            branch2 = branch2,
            branch3 = branch3,
            branch4 = branch4,
            global = list
        };

        Game.PVE.PVEProxy.Instance.s2c_download_pve(s2c, true);
    }

    public void SaveTrigger(int triggerId, int triggerIndex)
    {
        SQLStatement stat;
        SQLField[] fields;

        // Indexes 0 to 4 pick a player column by name; for example, index 2 writes trigger2. Index
        // 5 and above appends a row to the trigger table with a plain Insert.
        if (triggerIndex < 5)
        {
            stat = GetPlayerStatement();
            fields = new SQLField[]{
                        stat.GetField(string.Format("trigger{0}", triggerIndex)).SetValue(triggerId.ToString()),
                    };
            sqlite.Update("player", fields, string.Format("id = '{0}'", PlayerProxy.Instance.PlayerInfo.id));
        }
        else
        {
            stat = GetTriggerStatement();
            fields = new SQLField[]{
                        stat.GetField("trigger_id").SetValue(triggerId.ToString()),
                    };

            sqlite.Insert("trigger", fields);
        }
    }

    public void s2c_download_pve(s2c_download_pve s2c)
    {
        var stat = GetPlayerStatement();
        var fields = new SQLField[]{
                        stat.GetField("trigger0").SetValue(s2c.main.ToString()),
                        stat.GetField("trigger1").SetValue(s2c.branch1.ToString()),
                        stat.GetField("trigger2").SetValue(s2c.branch2.ToString()),
                        stat.GetField("trigger3").SetValue(s2c.branch3.ToString()),
                        stat.GetField("trigger4").SetValue(s2c.branch4.ToString()),
                    };
        // The five slots overwrite the player row with Update, so that row must exist.
        sqlite.Update("player", fields, string.Format("id = '{0}'", PlayerProxy.Instance.PlayerInfo.id));

        //非主线任务刷新
        sqlite.DeleteTable("trigger", false);

        // After the table is cleared, the global ids are taken from TriggerProxy's current list
        // for globalThread, not from s2c.global.
        var list = TriggerProxy.Instance.GetGlobalAlreadyTriggered(TriggerProxy.globalThread);
        stat = GetTriggerStatement();

        for (int i = 0; i < list.Count; i++)
        {
            fields = new SQLField[]{
                stat.GetField("trigger_id").SetValue(list[i].ToString()),
            };

            sqlite.Insert("trigger", fields);
        }
    }

    //--------------------------------------------------------------------BattleHistory
    SQLStatement GetBattleHistoryStatement()
    {
        // One row per trigger_id. partner_list holds the comma-separated unique partner ids
        // written by GetIntArrStr and read back by GetLongArr.
        if (battleHistoryStatement == null)
        {
            battleHistoryStatement = new SQLStatement("battle_history");
            SQLField[] fields =
                    {
                        new SQLField("trigger_id", true, SQLFieldType.INT, string.Empty),
                        new SQLField("battle_id", false, SQLFieldType.INT, string.Empty),
                        new SQLField("partner_list", false, SQLFieldType.TEXT, string.Empty),
                    };
            battleHistoryStatement.CreateFields(fields);
        }
        return battleHistoryStatement;
    }

    public void LoadBattleHistoryTable()
    {
        List<p_battle> list;
        bool hasTask = false;
        SqliteDataReader reader = null;
        if (IsTableExist("battle_history"))
        {
            reader = sqlite.Execute("Select * from battle_history");
            hasTask = reader.HasRows;

            if (!hasTask)
            {
                sqlite.CloseReader(reader);
            }
        }

        if (hasTask)
        {
            list = new List<p_battle>();

            while (reader.Read())
            {
                p_battle info = new p_battle
                {
                    trigger_id = Convert.ToInt32(reader["trigger_id"]),
                    battle_id = Convert.ToInt32(reader["battle_id"]),
                    partner_unique_ids = GetLongArr(Convert.ToString(reader["partner_list"]))
                };
                list.Add(info);
            }

            sqlite.CloseReader(reader);
        }
        else
        {
            list = new List<p_battle>();
        }

        // RewardProxy always receives a list, which is empty when the table is missing or has no
        // rows.
        RewardProxy.Instance.SetBattleHistoryList(list);
    }

    public void AddBattleHistory(p_battle info)
    {
        var stat = GetBattleHistoryStatement();
        var fields = new SQLField[]{
                stat.GetField("trigger_id").SetValue(info.trigger_id.ToString()),
                stat.GetField("battle_id").SetValue(info.battle_id.ToString()),
                stat.GetField("partner_list").SetValue(GetIntArrStr(info.partner_unique_ids)),
            };

        // Upserts on trigger_id, so a later battle for the same trigger replaces the earlier row.
        sqlite.UpdateOrInsert("battle_history", fields, string.Format("trigger_id = '{0}'", info.trigger_id));
    }

    public void ClearBattleHistory()
    {
        // Clears the rows but keeps the table.
        sqlite.DeleteTable("battle_history", false);
    }

    //--------------------------------------------------------------------BattleFormation
    SQLStatement GetBattleFormationStatement()
    {
        // Columns are battle_type followed by six slot pairs. Slot i keeps its type at position
        // 2i+1 and its id at 2i+2, which both the loader and the saver rely on; for example, slot
        // 2 uses positions 5 and 6.
        if (battleFormationStatement == null)
        {
            battleFormationStatement = new SQLStatement("battle_formation");
            SQLField[] fields =
                    {
                        new SQLField("battle_type", true, SQLFieldType.INT, string.Empty),
                        new SQLField("role_type_0", false, SQLFieldType.INT, string.Empty),
                        new SQLField("role_id_0", false, SQLFieldType.INT64, string.Empty),
                        new SQLField("role_type_1", false, SQLFieldType.INT, string.Empty),
                        new SQLField("role_id_1", false, SQLFieldType.INT64, string.Empty),
                        new SQLField("role_type_2", false, SQLFieldType.INT, string.Empty),
                        new SQLField("role_id_2", false, SQLFieldType.INT64, string.Empty),
                        new SQLField("role_type_3", false, SQLFieldType.INT, string.Empty),
                        new SQLField("role_id_3", false, SQLFieldType.INT64, string.Empty),
                        new SQLField("role_type_4", false, SQLFieldType.INT, string.Empty),
                        new SQLField("role_id_4", false, SQLFieldType.INT64, string.Empty),
                        new SQLField("role_type_5", false, SQLFieldType.INT, string.Empty),
                        new SQLField("role_id_5", false, SQLFieldType.INT64, string.Empty),
                    };
            battleFormationStatement.CreateFields(fields);
        }
        return battleFormationStatement;
    }

    public void LoadBattleFormationTable()
    {
        SqliteDataReader reader = null;
        bool hasFormationDB = false;
        if (IsTableExist("battle_formation"))
        {
            reader = sqlite.Execute("Select * from battle_formation");
            hasFormationDB = reader.HasRows;

            if (!hasFormationDB)
            {
                sqlite.CloseReader(reader);
            }
        }

        // Loaded rows overwrite entries in BattleManager's FormationDic. Battle types without a
        // row keep whatever is already stored.
        var dic = Battle.BattleManager.instance.FormationDic;
        if (hasFormationDB)
        {
            while (reader.Read())
            {
                BattleType type = (BattleType)reader.GetInt32(0);
                int rtype;
                long rid;
                CTrialManager.CBattleRole role;
                List<CTrialManager.CBattleRole> list = new List<CTrialManager.CBattleRole>();
                for (int i = 0; i < 6; i++)
                {
                    role = null;
                    rtype = reader.GetInt32(i * 2 + 1);
                    // Type 0 marks an empty slot. A null role is added for it, so every list keeps
                    // six positions and slot numbers stay aligned.
                    if(rtype != 0)
                    {
                        rid = reader.GetInt64(i * 2 + 2);
                        role = new CTrialManager.CBattleRole((Battle.BattleActorType)rtype, rid);
                    }
                    list.Add(role);
                }
                // Each row replaces the whole list for its battle type.
                dic[type] = list;
            }

            sqlite.CloseReader(reader);
        }
    }

    public void SaveBattleFormation(BattleType battleType, List<BattleActorInfo> posList)
    {
        // A null list saves nothing and leaves FormationDic unchanged.
        if (posList == null)
            return;

        var stat = GetBattleFormationStatement();


        List<CTrialManager.CBattleRole> roleList = new List<CTrialManager.CBattleRole>();
        // Thirteen slots: one for battle_type plus a type field and an id field for each of six
        // positions.
        SQLField[] fields = new SQLField[13];
        fields[0] = stat.GetField("battle_type").SetValue(((int)battleType).ToString());
        SQLField typeField, idField;
        int index = 0;
        for (int i = 0; i < posList.Count; i++)
        {
            CTrialManager.CBattleRole role = null;
            typeField = stat.GetField("role_type_" + i);
            idField = stat.GetField("role_id_" + i);

            // Empty positions are written as type 0 and id 0, which the loader turns back into
            // null.
            if (posList[i] != null)
            {
                role = new CTrialManager.CBattleRole(posList[i].actorType, posList[i].id);
                
                typeField.SetValue(((int)role.eType).ToString());
                idField.SetValue(role.lID.ToString());
            }
            else
            {
                typeField.SetValue("0");
                idField.SetValue("0");
            }
            roleList.Add(role);
            // Pre-increment puts position i's type at 2i+1 and its id at 2i+2, matching the column
            // layout; for i = 0 that is fields[1] and fields[2].
            fields[++index] = typeField;
            fields[++index] = idField;
        }
        // Upserts on battle_type, so each battle type keeps one formation row.
        sqlite.UpdateOrInsert("battle_formation", fields, string.Format("battle_type = {0}",(int)battleType));

        // The in-memory dictionary gets the same roles, so it matches the row just written.
        Battle.BattleManager.instance.FormationDic[battleType] = roleList;
    }

    //--------------------------------------------------------------------WonderlandOverIds
    SQLStatement GetWonderlandOverIdsStatement()
    {
        // One row per wonderland id, with the opened box ids stored as comma-separated text; the
        // loader reads positions 0 to 2.
        if (wonderlandOverIdsStatement == null)
        {
            wonderlandOverIdsStatement = new SQLStatement("wonderland");
            SQLField[] fields =
                    {
                        new SQLField("id", true, SQLFieldType.INT, string.Empty),
                        new SQLField("opened_boxes", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("pass_reward", false, SQLFieldType.INT, string.Empty),
                    };
            wonderlandOverIdsStatement.CreateFields(fields);
        }
        return wonderlandOverIdsStatement;
    }

    void LoadWonderlandTable()
    {
        var reader = sqlite.Execute("Select * from wonderland");
        // On an empty table this returns before reaching PlayerProxy.
        if (!reader.HasRows)
        {
            sqlite.CloseReader(reader);
            return;
        }

        List<p_wonderland> list = new List<p_wonderland>(reader.Depth);
        while (reader.Read())
        {
            var p = new p_wonderland
            {
                wonderland_id = reader.GetInt32(0),
                opened_boxes = GetIntArr(reader.GetString(1)),
                pass_reward = reader.GetInt32(2)
            };
            list.Add(p);
        }

        var s2c = new s2c_get_wonderland_list
        {
            wonderland_list = list
        };

        PlayerProxy.Instance.s2c_get_wonderland_list(s2c, true);
        sqlite.CloseReader(reader);
    }
    public void s2c_get_wonderland_list(s2c_get_wonderland_list s2c)
    {
        // Full replace of the wonderland table from the server list.
        sqlite.DeleteTable("wonderland", false);

        var stat = GetWonderlandOverIdsStatement();
        SQLField[] fields;
        for (int i = 0; i < s2c.wonderland_list.Count; i++)
        {
            var p = s2c.wonderland_list[i];
            fields = new SQLField[]{
                        stat.GetField("id").SetValue(p.wonderland_id.ToString()),
                        stat.GetField("opened_boxes").SetValue(GetIntArrStr(p.opened_boxes)),
                        stat.GetField("pass_reward").SetValue(p.pass_reward.ToString()),
                    };

            sqlite.Insert("wonderland", fields);
        }
    }

    public void AddWonderlandInfo(p_wonderland info)
    {
        var stat = GetWonderlandOverIdsStatement();
        var fields = new SQLField[]{
                        stat.GetField("id").SetValue(info.wonderland_id.ToString()),
                        stat.GetField("opened_boxes").SetValue(GetIntArrStr(info.opened_boxes)),
                        stat.GetField("pass_reward").SetValue(info.pass_reward.ToString())
                    };

        // Upserts on the wonderland id, so one area keeps one row.
        sqlite.UpdateOrInsert("wonderland", fields, string.Format("id = {0}", info.wonderland_id));
    }

    //--------------------------------------------------------------------PVEStatement
    SQLStatement GetPVEStatement()
    {
        // One row per attachment id. pos is the node id, dir the angle, and state is 1 when the
        // attachment exists in the scene.
        if (pveStatement == null)
        {
            pveStatement = new SQLStatement("pve");
            SQLField[] fields =
                    {
                        new SQLField("id", true, SQLFieldType.INT, string.Empty),
                        new SQLField("pos", false, SQLFieldType.INT, string.Empty),
                        new SQLField("dir", false, SQLFieldType.INT, string.Empty),
                        new SQLField("state", false, SQLFieldType.INT, string.Empty),
                    };
            pveStatement.CreateFields(fields);
        }
        return pveStatement;
    }

    public void LoadPVEStatement()
    {
        SqliteDataReader reader = null;
        bool hasData = false;
        List<Game.PVE.AttachmentArchiveData> list = new List<Game.PVE.AttachmentArchiveData>();
        if (IsTableExist("pve"))
        {
            reader = sqlite.Execute("Select * from pve");
            hasData = reader.HasRows;

            if (hasData)
            {
                Game.PVE.AttachmentArchiveData data;
                while (reader.Read())
                {
                    // Values are read at positions 0 to 3 in the statement order: id, pos, dir,
                    // state.
                    data = new Game.PVE.AttachmentArchiveData
                    {
                        AttachmentId = reader.GetInt32(0),
                        NodeId = reader.GetInt32(1),
                        Angle = reader.GetInt32(2),
                        ExistInScene = reader.GetInt32(3) == 1
                    };
                    list.Add(data);
                }
            }
            sqlite.CloseReader(reader);
        }

        int pos = 0;
        if (IsTableExist("player"))
        {
            reader = sqlite.Execute("Select * from player limit 0,1");
            hasData = reader.HasRows;
            if (hasData)
            {
                reader.Read();
                // player_pos is looked up by name and read only when GetOrdinal does not return
                // -1; otherwise pos stays 0.
                int ordinal = reader.GetOrdinal("player_pos");
                if (ordinal != -1)
                {
                    pos = reader.GetInt32(ordinal);
                }
            }
            sqlite.CloseReader(reader);
        }

        // Both values reach the static PVEProxy setters even without data, as node 0 and an empty
        // attachment list.
        Game.PVE.PVEProxy.DB_SetPlayerNodeId(pos);
        Game.PVE.PVEProxy.DB_SetAttachmentList(list);
    }

    public void SavePvePlayerStatement(int pos)
    {
        var stat = GetPlayerStatement();
        var fields = new SQLField[]{
                        stat.GetField("player_pos").SetValue(pos.ToString()),
                    };

        // The player's node goes to the player row with Update, so that row must exist.
        sqlite.Update("player", fields, string.Format("id = '{0}'", PlayerProxy.Instance.PlayerInfo.id));
    }

    public void SavePveAttachment(Game.PVE.AttachmentArchiveData data)
    {
        var stat = GetPVEStatement();
        var fields = new SQLField[]{
                        stat.GetField("id").SetValue(data.AttachmentId.ToString()),
                        stat.GetField("pos").SetValue(data.NodeId.ToString()),
                        stat.GetField("dir").SetValue(data.Angle.ToString()),
                        stat.GetField("state").SetValue(data.ExistInScene? "1":"0"),
                    };

        // Upserts on AttachmentId, so each attachment keeps one row.
        sqlite.UpdateOrInsert("pve", fields, string.Format("id = '{0}'", data.AttachmentId));
    }

    public void SavePveAttachment(List<Game.PVE.AttachmentArchiveData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Saves each attachment as its own upsert.
            SavePveAttachment(list[i]);
        }
    }

    //--------------------------------------------------------------------GM_SystemActive
    public void LoadGMSystemActive()
    {
        // system_active and skip_guide sit on the guide_linear row, the same row LoadLinear reads.
        // With several rows, the last row read sets both values.
        SqliteDataReader reader = null;
        if (IsTableExist("guide_linear"))
        {
            reader = sqlite.Execute("Select * from guide_linear");
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    SystemActiveProxy.Instance.m_gm_system_active = Convert.ToInt32(reader["system_active"]) == 1;
                    SystemActiveProxy.Instance.SetSkipGuideSubList(Convert.ToString(reader["skip_guide"]));
                }
            }
            sqlite.CloseReader(reader);
        }
    }

    // 每次修改保存
    public void SaveGMSystemActive()
    {
        // The flag is stored as 1 or 0.
        int _stage = SystemActiveProxy.Instance.m_gm_system_active ? 1 : 0;

        SQLStatement stat;
        SQLField[] fields;

        stat = GetGuideLinearStatement();
        fields = new SQLField[]{
                    stat.GetField("id").SetValue(PlayerProxy.Instance.PlayerInfo.id.ToString()),
                    stat.GetField("system_active").SetValue(_stage.ToString()),
                    stat.GetField("skip_guide").SetValue(SystemActiveProxy.Instance.GetSkipGuideSubList())
                };

        // Upserts on the player id and writes only id, system_active and skip_guide. SaveLinear
        // writes the guide columns of the same row.
        sqlite.UpdateOrInsert("guide_linear", fields, string.Format("id = '{0}'", PlayerProxy.Instance.PlayerInfo.id));
    }

    //--------------------------------------------------------------------Branch
    public void LoadBranchData()
    {
        // Columns are read by position in GetBranchTaskStatement's order: id, progress text,
        // state, version.
        SqliteDataReader reader = null;
        List<BranchTaskStuct.BranchTaskMain> t_list = new List<BranchTaskStuct.BranchTaskMain>();
        if (IsTableExist("branchtask"))
        {
            reader = sqlite.Execute("Select * from branchtask");
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    int t_id = reader.GetInt32(0);
                    string t_progress = reader.GetString(1);
                    int t_state = reader.GetInt32(2);
                    int t_version = reader.GetInt32(3);

                    BranchTaskStuct.BranchTaskMain t_data = new BranchTaskStuct.BranchTaskMain(t_id, (BranchTaskStuct.BranchTaskState)t_state, t_version);
                    // The progress text is handed to the task object to parse, in the format that
                    // GetSubTaskProgress writes.
                    t_data.SetSubTaskProgress(t_progress);
                    t_list.Add(t_data);
                }
            }
            sqlite.CloseReader(reader);
        }
        // BranchTaskProxy receives the list even when the table is missing or empty.
        BranchTaskProxy.Instance.LoadBranchTaskList(t_list);
    }

    public void SaveBranchTask(Dictionary<int, BranchTaskStuct.BranchTaskMain> p_dic)
    {
        // Upserts each value of the dictionary. The row id comes from Task_id, not from the
        // dictionary key.
        foreach (var item in p_dic)
        {
            SaveBranchTask(item.Value);
        }
    }
    SQLStatement GetBranchTaskStatement()
    {
        if (branchTaskStatement == null)
        {
            // One row per branch task id. The column is spelled verson, and the load and save code
            // use that same spelling.
            branchTaskStatement = new SQLStatement("branchtask");
            SQLField[] fields =
                    {
                        new SQLField("id", true, SQLFieldType.INT, string.Empty),
                        new SQLField("progress", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("state", false, SQLFieldType.INT, string.Empty),
                        new SQLField("verson", false, SQLFieldType.INT, string.Empty),
                    };
            branchTaskStatement.CreateFields(fields);
        }
        return branchTaskStatement;
    }

    void SaveBranchTask(BranchTaskStuct.BranchTaskMain data)
    {
        var stat = GetBranchTaskStatement();

        var fields = new SQLField[]{
                        stat.GetField("id").SetValue(data.Task_id.ToString()),
                        stat.GetField("progress").SetValue(data.GetSubTaskProgress()),
                        stat.GetField("state").SetValue(((int)data.State).ToString()),
                        stat.GetField("verson").SetValue((data._verson).ToString()),
                    };

        // Upserts on Task_id.
        sqlite.UpdateOrInsert("branchtask", fields, string.Format("id = '{0}'", data.Task_id));
    }

    public void LoadBranchInfoData()
    {
        SqliteDataReader reader = null;
        List<BranchTaskStuct.BranchTaskInfo> t_list = new List<BranchTaskStuct.BranchTaskInfo>();
        if (IsTableExist("branchtaskinfo"))
        {
            reader = sqlite.Execute("Select * from branchtaskinfo");
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    // Built with placeholder arguments; then every field is overwritten from
                    // positions 0 to 3.
                    BranchTaskStuct.BranchTaskInfo t_data = new BranchTaskStuct.BranchTaskInfo(0, 0, 1);
                    t_data.Id = reader.GetInt32(0);
                    t_data._type = (BranchTaskStuct.BranchTaskInfoType)reader.GetInt32(1);
                    t_data.Num = reader.GetInt32(2);
                    t_data._verson = reader.GetInt32(3);
                    t_list.Add(t_data);
                }
            }
            sqlite.CloseReader(reader);
        }
        // BranchTaskProxy receives the list even when the table is missing or empty.
        BranchTaskProxy.Instance.LoadBranchTaskInfo(t_list);
    }

    public void SaveBranchTaskInfo(List<BranchTaskStuct.BranchTaskInfo> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Each item is upserted separately on its Id.
            SaveBranchTaskInfo(list[i]);
        }
    }

    SQLStatement GetBranchTaskInfoStatement()
    {
        if (branchTaskInfoStatement == null)
        {
            branchTaskInfoStatement = new SQLStatement("branchtaskinfo");
            SQLField[] fields =
                    {
                        new SQLField("id", true, SQLFieldType.INT, string.Empty),
                        new SQLField("type", false, SQLFieldType.INT, string.Empty),
                        new SQLField("num", false, SQLFieldType.INT, string.Empty),
                        new SQLField("verson", false, SQLFieldType.INT, string.Empty),
                    };
            branchTaskInfoStatement.CreateFields(fields);
        }
        return branchTaskInfoStatement;
    }
    void SaveBranchTaskInfo(BranchTaskStuct.BranchTaskInfo data)
    {
        var stat = GetBranchTaskInfoStatement();

        var fields = new SQLField[]{
                        stat.GetField("id").SetValue(data.Id.ToString()),
                        stat.GetField("type").SetValue(((int)data._type).ToString()),
                        stat.GetField("num").SetValue(data.Num.ToString()),
                        stat.GetField("verson").SetValue((data._verson).ToString()),
                    };

        sqlite.UpdateOrInsert("branchtaskinfo", fields, string.Format("id = '{0}'", data.Id));
    }


    //--------------------------------------------------------------------Linear
    SQLStatement GetGuideLinearStatement()
    {
        if (guideLinearStatement == null)
        {
            // One row per player id. guide_state is the text from GuideSaveItem.GetSubList.
            // system_active and skip_guide belong to the GM save, which shares this row.
            guideLinearStatement = new SQLStatement("guide_linear");
            SQLField[] fields =
                    {
                        new SQLField("id", true, SQLFieldType.INT, string.Empty),
                        new SQLField("guide_id", false, SQLFieldType.INT, "0"),
                        new SQLField("guide_state", false, SQLFieldType.TEXT, "0"),
                        new SQLField("guide_ver", false, SQLFieldType.INT, "0"),
                        new SQLField("system_active", false, SQLFieldType.INT, "0"),
                        new SQLField("skip_guide", false, SQLFieldType.TEXT, string.Empty)
                    };
            guideLinearStatement.CreateFields(fields);
        }
        return guideLinearStatement;
    }

    public void SaveLinear(GuideStruct.GuideSaveItem linear)
    {
        var stat = GetGuideLinearStatement();
        var fields = new SQLField[]
                    {
                        stat.GetField("id").SetValue(PlayerProxy.Instance.PlayerInfo.id.ToString()),
                        stat.GetField("guide_id").SetValue(linear._group_id.ToString()),
                        stat.GetField("guide_state").SetValue(linear.GetSubList()),
                        stat.GetField("guide_ver").SetValue(linear._version.ToString())
                    };

        // Upserts on the player id and writes only the guide columns, leaving system_active and
        // skip_guide to SaveGMSystemActive.
        sqlite.UpdateOrInsert("guide_linear", fields, string.Format("id = '{0}'", PlayerProxy.Instance.PlayerInfo.id));
    }

    public void LoadLinear()
    {
        // If the table is missing or empty, GuideProxy receives this default-constructed item.
        // With several rows, the values of the last row read remain.
        GuideStruct.GuideSaveItem item = new GuideStruct.GuideSaveItem();
        SqliteDataReader reader = null;
        if (IsTableExist("guide_linear"))
        {
            reader = sqlite.Execute("Select * from guide_linear");
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    item._group_id = Convert.ToInt32(reader["guide_id"]);
                    item.SetSubList(Convert.ToString(reader["guide_state"]));
                    item._version = Convert.ToInt32(reader["guide_ver"]);
                }
            }
            sqlite.CloseReader(reader);
        }
        GuideProxy.Instance.LoadLinear(item);
    }

    //--------------------------------------------------------------------Nonlinear
    SQLStatement GetGuideStatement()
    {
        if (guideStatement == null)
        {
            // One row per guide group id, holding its sub-state text and version.
            guideStatement = new SQLStatement("guide");
            SQLField[] fields =
                    {
                        new SQLField("id", true, SQLFieldType.INT, string.Empty),
                        new SQLField("state", false, SQLFieldType.TEXT, string.Empty),
                        new SQLField("version", false, SQLFieldType.INT, string.Empty),
                    };
            guideStatement.CreateFields(fields);
        }
        return guideStatement;
    }

    public void SaveNonlinear(List<GuideStruct.GuideSaveItem> nonlinear)
    {
        for (int i = 0; i < nonlinear.Count; i++)
        {
            // Each guide item becomes its own upsert.
            SaveGuideItem(nonlinear[i]);
        }
    }

    void SaveGuideItem(GuideStruct.GuideSaveItem data)
    {
        var stat = GetGuideStatement();

        var fields = new SQLField[]{
                        stat.GetField("id").SetValue(data._group_id.ToString()),
                        stat.GetField("state").SetValue(data.GetSubList()),
                        stat.GetField("version").SetValue(data._version.ToString()),
                    };

        // Upserts on _group_id, so each guide group keeps one row.
        sqlite.UpdateOrInsert("guide", fields, string.Format("id = '{0}'", data._group_id));
    }

    public void LoadNonlinear()
    {
        SqliteDataReader reader = null;
        // GuideProxy always receives a list, which is empty when the table is missing.
        List<GuideStruct.GuideSaveItem> list = new List<GuideStruct.GuideSaveItem>();
        if (IsTableExist("guide"))
        {
            reader = sqlite.Execute("Select * from guide");
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    GuideStruct.GuideSaveItem item = new GuideStruct.GuideSaveItem();
                    item._group_id = Convert.ToInt32(reader["id"]);
                    item.SetSubList(Convert.ToString(reader["state"]));
                    item._version = Convert.ToInt32(reader["version"]);
                    list.Add(item);
                }
            }
            sqlite.CloseReader(reader);
        }
        GuideProxy.Instance.LoadNonlinear(list);
    }

    //-------------------------------------------------------------------- SystemActive
    SQLStatement GetSystemActiveStatement()
    {
        if (systemactiveStatement == null)
        {
            // Keyed on the integer value of the item's type; enable and effect are stored as 1 or
            // 0.
            systemactiveStatement = new SQLStatement("system_active");
            SQLField[] fields =
                    {
                        new SQLField("id", true, SQLFieldType.INT, string.Empty),
                        new SQLField("enable", false, SQLFieldType.INT, string.Empty),
                        new SQLField("effect", false, SQLFieldType.INT, string.Empty),
                        new SQLField("version", false, SQLFieldType.INT, string.Empty),
                    };
            systemactiveStatement.CreateFields(fields);
        }
        return systemactiveStatement;
    }

    public void SaveSystemActive(List<SystemActiveStruct.SystemActiveItem> nonlinear)
    {
        for (int i = 0; i < nonlinear.Count; i++)
        {
            SaveSystemActiveItem(nonlinear[i]);
        }
    }

    void SaveSystemActiveItem(SystemActiveStruct.SystemActiveItem data)
    {
        var stat = GetSystemActiveStatement();

        var fields = new SQLField[]{
                        stat.GetField("id").SetValue(((int)data._type).ToString()),
                        stat.GetField("enable").SetValue((data.Enable ? 1 : 0).ToString()),
                        stat.GetField("effect").SetValue((data.Is_next_show_play_effect ? 1 : 0).ToString()),
                        stat.GetField("version").SetValue(data._version.ToString()),
                    };

        // Upserts on the type's integer, so each system keeps one row.
        sqlite.UpdateOrInsert("system_active", fields, string.Format("id = '{0}'", ((int)data._type)));
    }

    public void LoadSystemActive()
    {
        SqliteDataReader reader = null;
        List<SystemActiveStruct.SystemActiveItem> list = new List<SystemActiveStruct.SystemActiveItem>();
        if (IsTableExist("system_active"))
        {
            reader = sqlite.Execute("Select * from system_active");
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    // Positions 0 to 3 follow the statement order: type, enable, effect, version;
                    // 1 means true for both flags.
                    SystemActiveStruct.SystemActiveItem item = new SystemActiveStruct.SystemActiveItem(
                        reader.GetInt32(0), reader.GetInt32(1) == 1, reader.GetInt32(2) == 1);
                    item._version = reader.GetInt32(3);
                    list.Add(item);
                }
            }
            sqlite.CloseReader(reader);
        }
        SystemActiveProxy.Instance.LoadSystemActiveData(list);
    }

    //--------------------------------------------------------------------RedPoint
    SQLStatement GetRedPointStatement()
    {
        if (redPointStatement == null)
        {
            // One row per red point type, holding an integer state and a list stored as text.
            redPointStatement = new SQLStatement("red_point");
            SQLField[] fields =
                    {
                        new SQLField("id", true, SQLFieldType.INT, string.Empty),
                        new SQLField("state", false, SQLFieldType.INT, string.Empty),
                        new SQLField("list", false, SQLFieldType.TEXT, string.Empty)
                    };
            redPointStatement.CreateFields(fields);
        }
        return redPointStatement;
    }

    public void SaveRedPointItem(RedpointItem p_data)
    {
        var stat = GetRedPointStatement();

        var fields = new SQLField[]{
                        stat.GetField("id").SetValue(((int)p_data._type).ToString()),
                        stat.GetField("state").SetValue(p_data._state.ToString()),
                        stat.GetField("list").SetValue(p_data.GetList())
                    };

        // Upserts on the type's integer value.
        sqlite.UpdateOrInsert("red_point", fields, string.Format("id = '{0}'", ((int)p_data._type)));
    }

    public void LoadRedPointItem()
    {
        List<RedpointItem> list = new List<RedpointItem>();
        SqliteDataReader reader = null;
        if (IsTableExist("red_point"))
        {
            reader = sqlite.Execute("Select * from red_point");
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    // Built with false, then type, state and list are filled from the row.
                    RedpointItem item = new RedpointItem(false);
                    item._type = (RedPointEnum)Convert.ToInt32(reader["id"]);
                    item._state = Convert.ToInt32(reader["state"]);
                    item.SetList(Convert.ToString(reader["list"]));
                    list.Add(item);
                }
            }
            sqlite.CloseReader(reader);
        }
        // RedPointProxy always receives a list, which is empty when the table is missing.
        RedPointProxy.Instance.LoadDB(list);
    }

    //------------------------------------
    string EscapeSql(string value)
    {
        // Doubles single quotes so the value can sit inside a '...' literal; for example, a'b
        // becomes a''b. A null value passes through as null.
        return value == null ? null : value.Replace("'", "''");
    }

    List<int> GetIntArr(string text)
    {
        // Null or empty text returns null, not an empty list. Pieces that fail int.TryParse are
        // skipped, so "3,,x,5" gives [3, 5].
        List<int> list = null;
        if (!string.IsNullOrEmpty(text))
        {
            var arr = text.Split(',');
            list = new List<int>(arr.Length);
            int value;
            for (int i = 0; i < arr.Length; i++)
            {
                if (int.TryParse(arr[i], out value))
                {
                    list.Add(value);
                }
            }
        }
        return list;
    }

    List<long> GetLongArr(string text)
    {
        // Same rules as GetIntArr, but for 64-bit ids: "10,20" gives [10, 20], and null or empty
        // text gives null.
        List<long> list = null;
        if (!string.IsNullOrEmpty(text))
        {
            var arr = text.Split(',');
            list = new List<long>(arr.Length);
            long value;
            for (int i = 0; i < arr.Length; i++)
            {
                if (long.TryParse(arr[i], out value))
                {
                    list.Add(value);
                }
            }
        }
        return list;
    }


    string GetIntArrStr<T>(List<T> list)
    {
        // Null and empty lists both become an empty string, which GetIntArr and GetLongArr read
        // back as null.
        if (list == null)
            return string.Empty;
        if (list.Count == 0)
            return string.Empty;

        StringBuilder info = new StringBuilder();

        // Joins with commas and no spaces, using each element's ToString: [1, 2, 3] becomes
        // "1,2,3". Lists of long values are written the same way.
        if (list.Count > 0)
            info.Append(list[0].ToString());
        for (int i = 1; i < list.Count; i++)
        {
            info.Append(",");
            info.Append(list[i].ToString());
        }

        return info.ToString();
    }

    List<c_attr> Get_c_attr_List(string text)
    {
        List<c_attr> list = null;
        if (!string.IsNullOrEmpty(text))
        {
            // The text is type:value pairs separated by commas; for example, "1:100,3:25" gives
            // two attributes. Empty segments are skipped. A segment without a colon or with a
            // non-number throws from the index or from int.Parse.
            var arr = text.Split(',');
            list = new List<c_attr>(arr.Length);
            c_attr attr;
            string[] items;
            for (int i = 0; i < arr.Length; i++)
            {
                if (!string.IsNullOrEmpty(arr[i]))
                {
                    items = arr[i].Split(':');
                    attr = new c_attr
                    {
                        attr_type = (e_attr_type)int.Parse(items[0]),
                        attr_value = int.Parse(items[1])
                    };
                    list.Add(attr);
                }
            }
        }
        return list;
    }

    string Get_c_attr_String(List<c_attr> list)
    {
        // Inverse of Get_c_attr_List: each attribute is written as its enum integer and value
        // joined by a colon, with commas between pairs. An empty list gives an empty string.
        StringBuilder info = new StringBuilder();
        if (list.Count > 0)
        {
            var attr = list[0];
            info.Append(string.Format("{0}:{1}", (int)attr.attr_type, attr.attr_value));
            for (int i = 1; i < list.Count; i++)
            {
                attr = list[i];
                string text = string.Format(",{0}:{1}", (int)attr.attr_type, attr.attr_value);
                info.Append(text);
            }
        }
        return info.ToString();
    }

    List<p_major_equip_skill> Get_p_major_equip_skill_List(string text)
    {
        List<p_major_equip_skill> list = null;
        if (!string.IsNullOrEmpty(text))
        {
            // Same format as the attribute list, with pos first and skill_id second; for example,
            // "0:1001,1:1002" gives two equipped skills.
            var arr = text.Split(',');
            list = new List<p_major_equip_skill>(arr.Length);
            p_major_equip_skill skill;
            string[] items;
            for (int i = 0; i < arr.Length; i++)
            {
                if (!string.IsNullOrEmpty(arr[i]))
                {
                    items = arr[i].Split(':');
                    skill = new p_major_equip_skill
                    {
                        pos = int.Parse(items[0]),
                        skill_id = int.Parse(items[1])
                    };
                    list.Add(skill);
                }
            }
        }
        return list;
    }

    string Get_p_major_equip_skill_String(List<p_major_equip_skill> list)
    {
        // Writes pos:skill_id pairs separated by commas, the format Get_p_major_equip_skill_List
        // parses. An empty list gives an empty string.
        StringBuilder info = new StringBuilder();
        if (list.Count > 0)
        {
            var attr = list[0];
            info.Append(string.Format("{0}:{1}", attr.pos, attr.skill_id));
            for (int i = 1; i < list.Count; i++)
            {
                attr = list[i];
                string text = string.Format(",{0}:{1}", attr.pos, attr.skill_id);
                info.Append(text);
            }
        }
        return info.ToString();
    }
}
