namespace ZALLALIA
{
    /// <summary>
    /// 平滑方式: moving average, or cubic-spline insertion of points between samples
    /// </summary>
    public enum Smooth
    {
        MoveSmooth = 0,
        InsertSmooth = 1
    }
}
