namespace ZALLALIA
{
    /// <summary>
    /// 配置管理类，用于管理窗体的皮肤信息和窗体刷新信息
    /// </summary>
    public class ConfigManage
    {
        /// <summary>
        /// 得到当前窗体的皮肤
        /// </summary>
        public static string CurrentTheme 
        {
            get
            {
                // Fixed folder name, used to build the ../Theme/Black/ resource paths.
                return "Black";
            }
        }
        /// <summary>
        /// 是否需要进行皮肤刷新
        /// </summary>
        public static bool IsLoadTheme { get; set; }
    }
}
