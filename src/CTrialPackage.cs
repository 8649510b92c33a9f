/*
 * Holds the results of one trial reward message: two scores, a list of reward entries and a list
 * of blessing ids. Refresh replaces all of them from an s2c_trial_reward message, and it calls
 * Clear first so nothing builds up across messages. The query methods walk the stored lists and
 * look each id up in a config singleton. Their results therefore depend on that config as well as
 * on the last message received.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProtocal;


public class CTrialPackage
{
    /// <summary>
    /// Pairs a reward id with its configured type and a score already multiplied by the reward
    /// count. Only GetRewardsScore builds these.
    /// </summary>
    public class CRewardScore
    {
        public int m_iID;
        public string m_sType;
        public int m_iScore;
    }

    public class CReward
    {
        public int m_iNum;
        /// <summary>
        /// Stays -1 until Refresh copies the id from the message.
        /// </summary>
        public int m_iRewardID = -1;        
    }

    private int m_iScore;
    private int m_iScoreExplore;
    /// <summary>
    /// RewardList and BlessingIDs return these same list objects, so callers see Clear and Refresh
    /// empty and refill them in place.
    /// </summary>
    private List<CReward> m_listRewardList = new List<CReward>();
    private List<int> m_listBlessingID = new List<int>();


    public int Score
    {
        get { return m_iScore; }
    }

    public int ScoreExplore
    {
        get { return m_iScoreExplore; }
    }

    public List<CReward> RewardList
    {
        get { return m_listRewardList; }
    }

    public List<int> BlessingIDs
    {
        get { return m_listBlessingID; }
    }

    /// <summary>
    /// Rebuilds every field from msg. Entries keep the message order, and a repeated reward id
    /// stays a separate entry.
    /// </summary>
    public void Refresh(s2c_trial_reward msg)
    {
        // Clearing first makes a second Refresh replace the previous rewards and blessings instead
        // of appending to them.
        Clear();

        m_iScore            = msg.score;
        m_iScoreExplore     = msg.score_explore;

        for(int i=0; i<msg.reward_list.Count; i++)
        {
            CReward R       = new CReward();
            R.m_iRewardID   = msg.reward_list[i].reward_id;
            R.m_iNum        = msg.reward_list[i].num;
            m_listRewardList.Add(R);
        }

        m_listBlessingID.AddRange(msg.buff_id_list);
    }

    public void Clear()
    {
        m_iScore        = 0;
        m_iScoreExplore = 0;
        for(int i=0; i<m_listRewardList.Count; i++)
            m_listRewardList[i] = null;
        m_listRewardList.Clear();
        m_listBlessingID.Clear();
    }

    /// <summary>
    /// Returns the first reward entry whose configured type equals type. It returns null when
    /// nothing matches or the list is empty, and it skips entries whose id has no config.
    /// </summary>
    public CReward GetReward(string type)
    {
        for(int i=0;i<m_listRewardList.Count; i++)
        {
            TDStruct.TrialRewardType item = Singleton<TrialRewardTypeConfig>.instance.GetRewardById(m_listRewardList[i].m_iRewardID);
            if (item != null && item.Type == type)
                return m_listRewardList[i];
        }

        return null;
    }

    /// <summary>
    /// One score entry per reward entry; ids with no config entry are skipped. The score is the
    /// configured score times the count: score 5 with num 3 gives 15.
    /// </summary>
    public List<CRewardScore> GetRewardsScore()
    {
        List<CRewardScore> listScore = new List<CRewardScore>();

        for(int i=0; i<m_listRewardList.Count; i++)
        {
            TDStruct.TrialRewardType  item = Singleton<TrialRewardTypeConfig>.instance.GetRewardById(m_listRewardList[i].m_iRewardID);
            if (item == null)
                continue;
            
            CRewardScore S = new CRewardScore();
            S.m_iID     = m_listRewardList[i].m_iRewardID;
            S.m_sType   = item.Type;
            S.m_iScore  = item.Score * m_listRewardList[i].m_iNum;

            listScore.Add(S);
        }

        return listScore;
    }

    //获取古玩ID
    public List<int> GetAntiquesIDs()
    {
        List<int> List = new List<int>();

        for (int i = 0; i < m_listRewardList.Count; i++)
        {
            TDStruct.TrialRewardType item = Singleton<TrialRewardTypeConfig>.instance.GetRewardById(m_listRewardList[i].m_iRewardID);
            if(item != null && (item.Type == "curio1" || item.Type == "curio2" || item.Type == "curio3"))
            {
                for (int j = 0; j < m_listRewardList[i].m_iNum; j++)
                    List.Add(m_listRewardList[i].m_iRewardID);
            }
        }

        return List;
    }


    /// <summary>
    /// Uses the same curio filter and count expansion as GetAntiquesIDs but emits the configured
    /// battle buff id, so both lists follow the same order and length.
    /// </summary>
    public List<int> GetAntiqueBattleBuffIDs()
    {
        List<int> listBuffId = new List<int>();
        for (int i = 0; i < m_listRewardList.Count; i++)
        {
            TDStruct.TrialRewardType item = Singleton<TrialRewardTypeConfig>.instance.GetRewardById(m_listRewardList[i].m_iRewardID);
            if (item != null && (item.Type == "curio1" || item.Type == "curio2" || item.Type == "curio3"))
            {
                for(int j=0; j<m_listRewardList[i].m_iNum; j++)
                    listBuffId.Add(item.Battle_skill_buff_id);
            }
        }
        return listBuffId;
    }

    /// <summary>
    /// Maps each blessing id, in order, to its configured battle buff id. An id missing from the
    /// config is logged and dropped, so the result can be shorter than BlessingIDs.
    /// </summary>
    public List<int> GetBlessingIDsConvertBattleBuffIDs()
    {
        List<int> listBuffId = new List<int>();

        for(int i=0; i<m_listBlessingID.Count;i++)
        {
            TDStruct.TrialBuff item = Singleton<TrialBuffConfig>.instance.GetTrialBuffById(m_listBlessingID[i]);
            if(item == null)
            {
                DebugLog.LogError("not found blessing id : " + m_listBlessingID[i]);
                continue;
            }

            listBuffId.Add(item.Battle_skill_buff_id);
        }

        return listBuffId;
    }


}
