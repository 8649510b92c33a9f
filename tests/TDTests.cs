/*
 * Checks the config table pipeline end to end and against the shipped tables. The first test
 * writes a probe table into a temporary assets folder, runs ConfigMaker over it and points the
 * asset manager there. It then pumps Player frames until BaseConfig's load callback reports
 * success, and reads the table through TDRoot. The second test scans every concrete ITDStruct
 * class and compares each header's declared column types with the getters that class's Init calls.
 * ColumnsRead recovers those getters by walking Init's IL, and Resolve turns tokens into methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TD;
using UnityEngine.StandIn;
using Xunit;

// The config tables: text under assets/config, made into config.bytes by the TD writer, read back
// by BaseConfig and TDRoot into the row classes the configs keep.
public class TDTests
{
    /// <summary>
    /// Pairs a Field getter name with the FIELD_TYPE whose ToString must equal the type after the
    /// colon in a header cell. ColumnsRead asserts on any getter name that is not a key here.
    /// </summary>
    private static readonly Dictionary<string, FIELD_TYPE> Getters = new Dictionary<string, FIELD_TYPE>
    {
        { "GetInt", FIELD_TYPE.INT }, { "GetShort", FIELD_TYPE.SHORT }, { "GetString", FIELD_TYPE.STRING },
        { "GetBool", FIELD_TYPE.BOOL }, { "GetFloat", FIELD_TYPE.FLOAT }, { "GetIntArr", FIELD_TYPE.INT_ARR },
        { "GetFloatArr", FIELD_TYPE.FLOAT_ARR }, { "GetIntIntArr", FIELD_TYPE.INT_INT_DICT },
    };

    // Every value type survives text -> config.bytes -> BaseConfig -> TDRoot -> row class, empty
    // cells read as zero/empty; a table is handed out once, and one that is not there opens as none.
    [Fact]
    public void TableTextReadsBackIntoRowsThroughConfigBytes()
    {
        Player.Reset();
        string assets = Path.Combine(Path.GetTempPath(), "td-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(assets, "config"));
        // In the first row, the escaped \t and \n must come back as a real tab and newline. In the
        // second row every cell is empty except the bool, whose 0 must read back as false.
        File.WriteAllText(Path.Combine(assets, "config", "Probe.txt"),
            "id:INT\tlv:SHORT\tname:STRING\ton:BOOL\trate:FLOAT\tids:INT_ARR\trates:FLOAT_ARR\tcost:INT_INT_DICT\n" +
            "-7\t300\t墨\\tsays\\nhi\t1\t0.25\t1,2,3\t0.5,-1.5\t101:2,102:30\n" +
            "\t\t\t0\t\t\t\t\n");
        ConfigMaker.Make(assets);
        AssetBundles.AssetManager.SetSourceAssetBundleURL(assets);
        bool loaded = false;
        // The load completes over frames. The loop allows at most ten and moves on either way, so
        // a slow load shows up as the Open assert failing.
        Singleton<BaseConfig>.instance.LoadData((ok, name) => loaded = ok);
        for (int i = 0; i < 10 && !loaded; i++)
        {
            Player.Frame();
        }

        Assert.True(TDRoot.Instance.Open("Probe.bytes"));
        ProbeRow[] rows = TDRoot.Instance.getTable("Probe").GetStructList(new ProbeRow());
        TDRoot.Instance.DeleteTable("Probe");
        Assert.Equal(2, rows.Length);
        ProbeRow row = rows[0];
        Assert.Equal((-7, (short)300, "墨\tsays\nhi", true, 0.25f), (row.Id, row.Lv, row.Name, row.On, row.Rate));
        Assert.Equal(new[] { 1, 2, 3 }, row.Ids);
        Assert.Equal(new[] { 0.5f, -1.5f }, row.Rates);
        Assert.Equal(new Dictionary<int, int> { { 101, 2 }, { 102, 30 } }, row.Cost);
        row = rows[1];
        Assert.Equal((0, (short)0, "", false, 0f), (row.Id, row.Lv, row.Name, row.On, row.Rate));
        Assert.Empty(row.Ids);
        Assert.Empty(row.Rates);
        Assert.Empty(row.Cost);

        Assert.False(TDRoot.Instance.Open("Probe.bytes"));
        Assert.False(TDRoot.Instance.Open("Missing.bytes"));
        Singleton<BaseConfig>.instance.Destroy();
        Directory.Delete(assets, true);
    }

    // Each table text has the row class of its name, and every column that class's Init reads is
    // there with the type of the getter it is read with (a wrong type reads as 0 or null).
    [Fact]
    public void EveryTableTextHasTheColumnsItsRowClassReads()
    {
        string config = Path.Combine(AppContext.BaseDirectory, "assets", "config");
        List<string> faults = new List<string>();
        int tables = 0;
        foreach (Type type in typeof(ITDStruct).Assembly.GetTypes().Where(t => typeof(ITDStruct).IsAssignableFrom(t) && t.IsClass))
        {
            string file = Path.Combine(config, type.Name + ".txt");
            // Classes with no matching .txt are skipped. The final assert still requires every
            // .txt in the folder to have been matched by one class.
            if (!File.Exists(file))
            {
                continue;
            }
            tables++;
            string[] header = File.ReadLines(file).First().Split('\t');
            List<(int, string)> reads = ColumnsRead(type.GetMethod("Init", new[] { typeof(Row) }));
            // A read is a fault when its index is past the header or the header type differs from
            // the getter's FIELD_TYPE. For example, GetShort on "lv:INT" gives "column 1 read by
            // GetShort: lv:INT".
            faults.AddRange(reads.Where(r => r.Item1 >= header.Length || header[r.Item1].Split(':')[1] != Getters[r.Item2].ToString())
                .Select(r => type.Name + " column " + r.Item1 + " read by " + r.Item2 + ": " + (r.Item1 < header.Length ? header[r.Item1] : "missing")));
            // The count check catches header columns that no getter reads.
            if (reads.Count != header.Length)
            {
                faults.Add(type.Name + ": " + header.Length + " columns, " + reads.Count + " read");
            }
        }
        Assert.Empty(faults);
        Assert.Equal(Directory.GetFiles(config, "*.txt").Length, tables);
    }

    // The (column, getter) pairs of Init's "row.GetField(N).GetX()" calls, from its IL:
    // ldarg.1, an ldc.i4 form, callvirt Row.GetField, callvirt Field.GetX.
    private static List<(int, string)> ColumnsRead(MethodInfo init)
    {
        byte[] il = init.GetMethodBody().GetILAsByteArray();
        List<(int, string)> reads = new List<(int, string)>();
        // i starts at 2 so the ldarg.1 and short constant before a call can be looked back at. The
        // i + 10 bound keeps the 5-byte GetField callvirt and the 5-byte getter callvirt after it
        // inside the array.
        for (int i = 2; i + 10 <= il.Length; i++)
        {
            // 0x6F is callvirt, followed by a 4-byte method token. A byte that only looks like
            // callvirt inside another operand yields a token that fails to resolve or is not
            // Row.GetField, so it is skipped.
            MethodBase call = il[i] == 0x6F ? Resolve(init.Module, il, i + 1) : null;
            if (call == null || call.DeclaringType != typeof(Row) || call.Name != "GetField")
            {
                continue;
            }
            // ldc.i4.0 to ldc.i4.8 (0x16–0x1E) encode the index in the opcode, so 0x1B gives 5.
            // ldc.i4.s (0x1F) carries a signed byte and ldc.i4 (0x20) a 4-byte int. Each must
            // follow ldarg.1 (0x03); any other shape gives -1.
            int column = il[i - 2] == 0x03 && il[i - 1] >= 0x16 && il[i - 1] <= 0x1E ? il[i - 1] - 0x16
                : i >= 3 && il[i - 3] == 0x03 && il[i - 2] == 0x1F ? (sbyte)il[i - 1]
                : i >= 6 && il[i - 6] == 0x03 && il[i - 5] == 0x20 ? BitConverter.ToInt32(il, i - 4) : -1;
            // The getter must be the very next instruction, a callvirt 5 bytes after GetField's.
            MethodBase getter = il[i + 5] == 0x6F ? Resolve(init.Module, il, i + 6) : null;
            Assert.True(column >= 0 && getter != null && Getters.ContainsKey(getter.Name), init.DeclaringType.Name + ": unexpected IL at " + i);
            reads.Add((column, getter.Name));
        }
        return reads;
    }

    /// <summary>
    /// Returns null instead of throwing when the four bytes are not a method token of the module.
    /// </summary>
    private static MethodBase Resolve(Module module, byte[] il, int at)
    {
        try
        {
            return module.ResolveMethod(BitConverter.ToInt32(il, at));
        }
        catch (ArgumentException)
        {
            return null;
        }
    }

    /// <summary>
    /// Row class for the probe table. Init reads the eight columns in header order with a different
    /// getter each, so the first test covers every getter in Getters.
    /// </summary>
    private class ProbeRow : ITDStruct
    {
        public int Id;
        public short Lv;
        public string Name;
        public bool On;
        public float Rate;
        public int[] Ids;
        public float[] Rates;
        public Dictionary<int, int> Cost;

        public ITDStruct Create()
        {
            return new ProbeRow();
        }

        public void Init(Row row)
        {
            Id = row.GetField(0).GetInt();
            Lv = row.GetField(1).GetShort();
            Name = row.GetField(2).GetString();
            On = row.GetField(3).GetBool();
            Rate = row.GetField(4).GetFloat();
            Ids = row.GetField(5).GetIntArr();
            Rates = row.GetField(6).GetFloatArr();
            Cost = row.GetField(7).GetIntIntArr();
        }
    }
}
