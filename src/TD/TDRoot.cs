/*
 * Opens one table at a time from configuration bytes and holds it until it is deleted or replaced.
 * getTable and DeleteTable never look at the name they are given. A caller must therefore take its
 * table before another Open replaces it, so the config loaders call Open, getTable and DeleteTable
 * in that order.
 */
using UnityEngine;

namespace TD
{
    public class TDRoot : Singleton<TDRoot>
    {
        Table m_table;

        string m_DataTunnerContainerName = "TD_DataTuners";

        public TDRoot()
        {

        }

        public bool Open(byte[] bytedata, string classname)
        {
            IDataReader reader = TDFactory.Instance.GetDataReader(bytedata, classname);

            Schema temp_Schema =  reader.ReadSchema();

            // When the schema is null, the previously held table is kept and false is returned.
            if (temp_Schema == null)
            {
                Debug.LogError("temp Schema is null!!!");
                return false;
            }

            m_table = new Table(reader);
            return true;
        }

        private bool NewOpen(string path)
        {
            // The path itself is passed on as the class name, for example "TrialShop.bytes".
            byte[] bytedata = global::Singleton<BaseConfig>.instance.GetData(path);
            return this.Open(bytedata, path);
        }

        public bool Open(string a_path)
        {
            return this.NewOpen(a_path);
        }

        public bool Save(string name, string folder, E_DataFile_Type type)
        {
            if (folder != null)
            {
                // Example: name "Hero", folder "Out\" and binary give Out\Hero.bytes. No separator
                // is added, so folder has to end with one.
                return SaveAs(name, folder + name + "." + TDFactory.Instance.GetFileSuffix(type));
            }
            return false;
        }

        public bool SaveAs(string a_name, string a_path)
        {
            IDataWriter writer = TDFactory.Instance.GetDataWriter(a_path);

            Table _Table = m_table;

            if (_Table != null)
            {
                return _Table.Write(writer);
            }
            return false;
        }

        public Table getTable(string name)
        {
            return m_table;
        }

        public void DeleteTable(string name)
        {
            m_table = null;
        } 
    }
}
