/*
 * Small file helpers over System.IO. The Safe variants create missing directories before copying
 * and skip deleting a file that is absent.
 */
using System.IO;

namespace LorbeTro
{
    /// <summary>
    /// 文件操作工具
    /// </summary>
    public static class FileUtil
    {
        public static bool IsFileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// 拷贝文件，自动创建目标目录并覆盖已有文件
        /// </summary>
        public static void SafeCopyFile(string src, string dst)
        {
            SafeCreateFileDirectory(dst);
            File.Copy(src, dst, true);
        }

        /// <summary>
        /// 创建文件所在的目录（参数为文件路径）
        /// </summary>
        public static void SafeCreateFileDirectory(string filePath)
        {
            string directory = Path.GetDirectoryName(filePath);
            // A bare file name such as "a.txt" has an empty directory part, so nothing is created
            // and the file is used in the working directory.
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// 删除文件，文件不存在时什么也不做
        /// </summary>
        public static void SafeDeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
