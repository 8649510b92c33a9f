/*
 * Turns a BattleFights row's right-side actor string into waves of BattleActorInfo built from
 * MonsterConfig entries.
 */
using System.Collections.Generic;
using TDStruct;
using UnityEngine;

internal static class BattleFightsConfigEx
{
    /// <summary>
    /// Waves are split on '$' and actor ids on ','. A wave equal to "0" is dropped, so
    /// "101,102$0$103" gives two waves, [101,102] and [103], and later waves shift down one index.
    /// A non-numeric id makes Convert.ToInt32 throw.
    /// </summary>
    public static List<List<BattleActorInfo>> GetWaveList(this TDStruct.BattleFights info)
    {
        List<List<BattleActorInfo>> listRet = new List<List<BattleActorInfo>>();
        if (!string.IsNullOrEmpty(info.Actor_right_ids))
        {
            string[] wavelist = info.Actor_right_ids.Split('$');
            for (int i = 0; i < wavelist.Length; i++)
            {
                List<BattleActorInfo> infolist = new List<BattleActorInfo>();
                if (wavelist[i] == "0")
                {
                    continue;
                }

                string[] actoridlist = wavelist[i].Split(',');
                for (int j = 0; j < actoridlist.Length; j++)
                {
                    int id = System.Convert.ToInt32(actoridlist[j]);
                    infolist.Add(new BattleActorInfo(Singleton<MonsterConfig>.instance.Get(id)));
                }

                listRet.Add(infolist);
            }
        }

        return listRet;
    }
}
