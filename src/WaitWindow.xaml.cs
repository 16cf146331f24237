using System.Windows;

namespace ZALLALIA
{
    /// <summary>
    /// 等待窗口, shown by CustomWait on its own thread during a long export
    /// </summary>
    public partial class WaitWindow : Window
    {
        public WaitWindow()
        {
            InitializeComponent();
        }
    }
}
