/*
 * Answers whether the program is in its trial period; IsInTrial always returns false, so callers
 * never see trial mode.
 */
namespace ZALLALIA
{
    /// <summary>
    /// 试用验证
    /// </summary>
    public class CTrialAndLogin
    {
        public CTrialAndLogin()
        {
            
        }


        /// <summary>
        /// 判断程序是否处于试用期，如果处于试用期，返回TRUE,否则返回FALSE
        /// </summary>
        /// <returns></returns>
        public bool IsInTrial()
        {
            return false;
        }



    }
}
