/*
 * Holds the application version in static properties that change only through SetProperty, which
 * converts the given object to int for major, minor and revise, and to string for date and letter.
 * Save writes the five values to version.txt under Resource.DATA_PATH as one dot-separated line,
 * creating the directory first. SetProperty calls must come before Save for their values to be
 * written.
 */
using System;
using System.IO;

namespace LorbeTro
{
    /// <summary>
    /// 程序版本信息，Save保存为DATA_PATH/version.txt中的一行“major.minor.revise.date.letter”
    /// （GameConfigure.ReadVersionTxt按'.'拆分读回并比较revise）
    /// </summary>
    public static class Version
    {
        public enum FIELD_NAME
        {
            APPLICATION_MAJOR,
            APPLICATION_MINOR,
            APPLICATION_REVISE,
            APPLICATION_DATE,
            APPLICATION_LETTER,
        }

        /// <summary>
        /// An enum value with no case falls through the switch and leaves every property unchanged.
        /// </summary>
        public static void SetProperty(FIELD_NAME name, object value)
        {
            switch (name)
            {
                case FIELD_NAME.APPLICATION_MAJOR: APPLICATION_MAJOR = Convert.ToInt32(value); break;
                case FIELD_NAME.APPLICATION_MINOR: APPLICATION_MINOR = Convert.ToInt32(value); break;
                case FIELD_NAME.APPLICATION_REVISE: APPLICATION_REVISE = Convert.ToInt32(value); break;
                case FIELD_NAME.APPLICATION_DATE: APPLICATION_DATE = Convert.ToString(value); break;
                case FIELD_NAME.APPLICATION_LETTER: APPLICATION_LETTER = Convert.ToString(value); break;
            }
        }

        /// <summary>
        /// 把当前版本写入外部数据目录
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Resource.DATA_PATH);
            string line = string.Format("{0}.{1}.{2}.{3}.{4}",
                APPLICATION_MAJOR, APPLICATION_MINOR, APPLICATION_REVISE, APPLICATION_DATE, APPLICATION_LETTER);
            // Replaces any earlier version.txt, and the line ends with a newline.
            File.WriteAllText(Path.Combine(Resource.DATA_PATH, "version.txt"), line + "\n");
        }

        public static int APPLICATION_MAJOR { get; private set; }
        public static int APPLICATION_MINOR { get; private set; }
        public static int APPLICATION_REVISE { get; private set; }
        /// <summary>
        /// Date and letter start empty, so a Save before any SetProperty writes "0.0.0..", three
        /// zeros followed by two empty fields.
        /// </summary>
        public static string APPLICATION_DATE { get; private set; } = string.Empty;
        public static string APPLICATION_LETTER { get; private set; } = string.Empty;
    }
}
