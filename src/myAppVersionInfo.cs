/*
 * Holds static version strings; AppName is built once from AppVersion at type initialisation, so
 * later edits to AppVersion don't change it.
 */
namespace ZALLALIA
{
    /// <summary>
    /// 软件版本信息
    /// </summary>
    public class myAppVersionInfo
    {
        public static string AppVersion = "1.1.10811";
        public static string AppVersionDate = "20210811";
        public static string AppVersionString = "1.1.10811";

        public static string AppName = string.Format("IXREMEX_RLT(A)分析软件 V{0}", AppVersion);

        public myAppVersionInfo()
        {


        }
    }
}
