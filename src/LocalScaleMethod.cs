namespace ZALLALIA
{
    /// <summary>
    /// 局部缩放: the raw index range and the value range it is scaled onto
    /// </summary>
    public struct LocalScaleMethod
    {
        public int LocalScaleStartIndex { get; set; }
        public int LocalScaleEndIndex { get; set; }
        public float LocalScaleMax { get; set; }
        public float LocalScaleMin { get; set; }
    }
}
