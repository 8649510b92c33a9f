/*
 * Holds one row of the area table, which mixes single ints, strings and int lists. Init reads all
 * eight columns by position, and Create supplies a new empty instance.
 */
using TD;

namespace TDStruct
{
    public class AreaCfg : TD.ITDStruct
    {
        private int m_areaID;
        private string m_areaName;
        private int m_areaTransferTriggerID;
        private int[] m_areaActivateTriggerIDList;
        private int[] m_areaTransferID;
        private string m_areaWorldMapUIName;
        private int[] m_areaTrialIDList;
        private int[] m_areaWonderlandIDList;

        public AreaCfg()
        {
        }

        public int AreaID { get { return m_areaID; } }
        public string AreaName { get { return m_areaName; } }
        public int AreaTransferTriggerID { get { return m_areaTransferTriggerID; } }
        public int[] AreaActivateTriggerIDList { get { return m_areaActivateTriggerIDList; } }
        public int[] AreaTransferID { get { return m_areaTransferID; } }
        public string AreaWorldMapUIName { get { return m_areaWorldMapUIName; } }
        public int[] AreaTrialIDList { get { return m_areaTrialIDList; } }
        public int[] AreaWonderlandIDList { get { return m_areaWonderlandIDList; } }

        /// <summary>
        /// Column index must match the table layout: 0 is the area id, 1 the name, 2 the transfer
        /// trigger id, 3 and 4 id lists, 5 the world map UI name, and 6 and 7 id lists.
        /// </summary>
        public void Init(Row row)
        {
            m_areaID = row.GetField(0).GetInt();
            m_areaName = row.GetField(1).GetString();
            m_areaTransferTriggerID = row.GetField(2).GetInt();
            // Columns 3, 4, 6 and 7 are parsed as int arrays, so each holds a list of ids, even
            // AreaTransferID, whose name reads singular.
            m_areaActivateTriggerIDList = row.GetField(3).GetIntArr();
            m_areaTransferID = row.GetField(4).GetIntArr();
            m_areaWorldMapUIName = row.GetField(5).GetString();
            m_areaTrialIDList = row.GetField(6).GetIntArr();
            m_areaWonderlandIDList = row.GetField(7).GetIntArr();
        }

        public ITDStruct Create()
        {
            return new AreaCfg();
        }
    }
}
