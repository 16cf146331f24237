/*
 * Lists the four sides, left, right, top and bottom, a staff can sit on.
 */
namespace ZALLALIA
{
    /// <summary>
    /// 标尺所在的位置
    /// </summary>
    public enum StaffLoaction
    {
        left,
        right,
        top,
        bottom
    }
}
