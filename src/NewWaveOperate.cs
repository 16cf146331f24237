using System.Collections.Generic;

namespace ZALLALIA
{
    /// <summary>
    /// 一条曲线的编辑: the raw indices of the top and bottom signal cuts and the local scales
    /// </summary>
    public class NewWaveOperate
    {
        public int TopEliminateSignalIndex { get; set; }
        public int BottomEliminateSignalIndex { get; set; }
        public List<LocalScaleMethod> LocalScaleMethods { get; set; }

        public NewWaveOperate()
        {
            LocalScaleMethods = new List<LocalScaleMethod>();
        }
    }
}
