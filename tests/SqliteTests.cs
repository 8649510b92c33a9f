using System;
using System.IO;
using System.Platform;
using System.Reflection;
using Mono.Data.Sqlite;
using Sqlite;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The local database behind the start's "has an account" decision and the offline start.
public class SqliteTests : IDisposable
{
    private readonly string m_folder = Path.Combine(Path.GetTempPath(), "sqlite-" + Guid.NewGuid().ToString("N"));

    public SqliteTests()
    {
        Player.Reset();
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA", m_folder);
        NewSqliteProxy();
    }

    public void Dispose()
    {
        Proxy<SqliteProxy>.Instance.CloseDB();
        Player.Reset();
    }

    // SqliteProxy's loaders cast INT and INT64 columns read by name to int (goods id, num, ...) and
    // read the long ids with GetInt64.
    [Fact]
    public void IntegerColumnsReadByNameAsIntAndInFullByGetInt64()
    {
        SQLiteHelper db = new SQLiteHelper("rules");
        SQLStatement goods = new SQLStatement("goods");
        goods.CreateFields(new[]
        {
            new SQLField("id", true, SQLFieldType.INT64, string.Empty),
            new SQLField("num", false, SQLFieldType.INT, "0"),
            new SQLField("partner_unique_id", false, SQLFieldType.INT64, "0"),
        });
        db.CreateTable(goods);
        db.UpdateOrInsert("goods", new[] { goods.GetField("id").SetValue("5"), goods.GetField("num").SetValue("3"),
            goods.GetField("partner_unique_id").SetValue("8589934593") }, "id = 5");
        SqliteDataReader reader = db.Execute("select * from goods");
        Assert.True(reader.Read());
        Assert.Equal(5, (int)reader["id"]);
        Assert.Equal(3, (int)reader["num"]);
        Assert.Equal(8589934593L, reader.GetInt64(2));
        db.CloseReader(reader);
        db.CloseConnection();
    }

    // A fresh folder has no account; once the login saved one, the next start finds it and
    // preselects it.
    [Fact]
    public void FreshFolderHasNoAccountAndASavedAccountIsFoundAgain()
    {
        Assert.False(Proxy<SqliteProxy>.Instance.OpenDB());
        SignIn("player1");
        Proxy<SqliteProxy>.Instance.SaveAccount();

        NewSqliteProxy();
        Proxy<LoginProxy>.Instance.recentAccount = null;
        Assert.True(Proxy<SqliteProxy>.Instance.OpenDB());
        Assert.Equal("player1", Proxy<LoginProxy>.Instance.recentAccount.account);
        Assert.Equal("s1", Proxy<LoginProxy>.Instance.recentAccount.gate);
    }

    // A new schema version drops every table, the account with it.
    [Fact]
    public void SchemaVersionChangeDropsTheSavedAccount()
    {
        Proxy<SqliteProxy>.Instance.OpenDB();
        SignIn("player1");
        Proxy<SqliteProxy>.Instance.SaveAccount();
        PlayerPrefs.SetString("LingJianShanDBVersion", "0.1");

        NewSqliteProxy();
        Assert.False(Proxy<SqliteProxy>.Instance.OpenDB());
        Assert.False(Proxy<SqliteProxy>.Instance.HasAccount());
    }

    // Logging in again keeps the player's local data; another account on the device starts clean.
    [Fact]
    public void SavingTheSameAccountKeepsItsDataAndAnotherAccountClearsIt()
    {
        SqliteProxy db = Proxy<SqliteProxy>.Instance;
        db.OpenDB();
        SignIn("player1");
        db.SaveAccount();
        db.s2c_get_player_info(new NetProtocal.s2c_get_player_info { id = 10001, nickname = "Hero" });

        db.SaveAccount();
        Assert.Equal(1L, Count("player"));
        SignIn("player2");
        db.SaveAccount();
        Assert.Equal(0L, Count("player"));
        Assert.Equal(1L, Count("account where accname = 'player2' and recent = 1"));
        Assert.Equal(1L, Count("account"));
    }

    private static long Count(string from)
    {
        SqliteDataReader reader = Proxy<SqliteProxy>.Instance.sqlite.Execute("select count(*) from " + from);
        reader.Read();
        long count = reader.GetInt64(0);
        Proxy<SqliteProxy>.Instance.sqlite.CloseReader(reader);
        return count;
    }

    // What the login leaves behind before s2c_login saves the account: the game server entry and
    // the platform's answer.
    private static void SignIn(string account)
    {
        LoginProxy.GameServerInfo server = Proxy<LoginProxy>.Instance.GameServer;
        server.account = account;
        server.gate = "s1";
        server.sign = "sign";
        typeof(PlatformWeb).GetField("m_UserResponse", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(PlatformWeb.Instance, new userReturn { success = true, content = new loginContent { accessToken = "token" } });
    }

    // A fresh game over the one the start made: no player, cleared proxies and a new database in the folder.
    internal static void NewGame(string folder)
    {
        Assert.True(ReconnectTests.s_Game.Value);
        Player.Reset();
        Proxy<GameProxy>.Instance.ClearProxy();
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA", folder);
        NewSqliteProxy();
        Proxy<SqliteProxy>.Instance.OpenDB();
    }

    // A new start: a new proxy, whose helper opens the database file again.
    internal static void NewSqliteProxy()
    {
        FieldInfo instance = typeof(Proxy<SqliteProxy>).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static);
        if (instance.GetValue(null) != null)
        {
            Proxy<SqliteProxy>.Instance.CloseDB();
        }
        instance.SetValue(null, null);
    }
}
