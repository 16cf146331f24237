namespace ZALLALIA
{
    /// <summary>
    /// 当前窗口: the main analysis view or the batch report view
    /// </summary>
    public enum EWindowDefine
    {
        Main = 0,
        EBatchExportReport
    }
}
