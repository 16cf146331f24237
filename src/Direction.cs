namespace ZALLALIA
{
    /// <summary>
    /// 测试方向, stored as a byte in the file: 0 is 上行 and 1 is 下行 (the order of the UpDirection box)
    /// </summary>
    public enum Direction
    {
        Down = 0,
        Up = 1
    }
}
