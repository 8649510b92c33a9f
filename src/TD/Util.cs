/// <summary>
/// 工具类
/// 包含:目录创建之类的东西
/// </summary>

using System.IO;

namespace TD
{
    public class Util
    {
        /// <summary>
        /// only使用时才查看是否存在 并会创建
        /// </summary>
        public static string CreateDirectory(string localPath)
        {
            string _path = localPath;

            if (!Directory.Exists(_path))
                Directory.CreateDirectory(_path);

            return _path;
        }

    }
}
