/*
 * Wraps one saved instance id and looks up its WonderlandInstanceConfig row on every ExcelConfig
 * read, so the row is never cached and always reflects the config at read time.
 */
namespace Game.Graph
{
    public class AttachmentObject : IAttachmentObject
    {
        protected int m_instance_id = -1;

        public AttachmentObject(int p_instance_id)
        {
            m_instance_id = p_instance_id;
        }

        public int InstanceId
        {
            get { return m_instance_id; }
        }

        public TDStruct.WonderlandInstanceCfg ExcelConfig
        {
            get
            {
                TDStruct.WonderlandInstanceCfg instance_excel_cfg =
                    Singleton<WonderlandInstanceConfig>.instance.GetInstanceCfg(InstanceId);
                return instance_excel_cfg;
            }
        }
    }
}
