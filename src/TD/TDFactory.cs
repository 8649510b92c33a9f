/*
 * Chooses a reader or writer for table data. The path overloads take the text after the last
 * separator, split it on '.', and use the second piece as the type. Only "bytes" yields a binary
 * reader or writer; any other type gives null.
 */
namespace TD
{
    class TDFactory : Singleton<TDFactory>
    {
        public TDFactory()
        {

        }

        public IDataReader GetDataReader(string a_path)
        {
            string _path = a_path;
            // Example: "Data/TrialShop.bytes" gives "TrialShop.bytes" and then "bytes". A file
            // name with no '.' makes filenames[1] throw IndexOutOfRangeException.
            string[] paths = _path.Split('/');
            string filename = paths[paths.Length - 1];
            string[] filenames = filename.Split('.');
            string type = filenames[1];

            IDataReader dr = null;

            switch (type)
            {
                case "bytes":
                    dr = new BinaryDataReader(_path);
                    break;
                default:
                    return null;
            }
            return dr;
        }

        public IDataReader GetDataReader(byte[] bytearr, string classname)
        {
            // The byte-array overload does no suffix check and always builds a binary reader.
            IDataReader dr = new BinaryDataReader(bytearr, classname);
            return dr;
        }

        public string GetFileSuffix(E_DataFile_Type type)
        {
            switch (type)
            {
                case E_DataFile_Type.xls:
                    return "xls";
                case E_DataFile_Type.binary:
                    return "bytes";
                default:
                    return "bytes";
            }
        }

        public IDataWriter GetDataWriter(string a_path)
        {
            string _path = a_path;
            // Writer paths are split on backslashes, so Out\Hero.bytes gives Hero.bytes.
            string[] paths = _path.Split('\\');
            string filename = paths[paths.Length - 1];
            string[] filenames = filename.Split('.');
            string type = filenames[1];

            IDataWriter dw = null;

            switch (type)
            {
                case "bytes":
                    dw = new BinaryDataWriter(_path);
                    break;
                default:
                    return null;
            }
            return dw;
        }
    }
}
