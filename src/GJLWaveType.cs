namespace ZALLALIA
{
    /// <summary>
    /// 显示的磁场曲线; the value is also the index of the view's NewWaveOperate
    /// </summary>
    public enum GJLWaveType
    {
        MagneticField_Z = 0,
        MagneticField_H = 1,
        MagneticField_B = 2
    }
}
