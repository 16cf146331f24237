using System.Windows.Controls;

namespace ZALLALIA
{
    /// <summary>
    /// 钢筋笼示意条: the strip drawn under the curves
    /// </summary>
    public partial class GJLBitMap : UserControl
    {
        public GJLBitMap()
        {
            InitializeComponent();
        }
    }
}
