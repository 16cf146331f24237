/*
 * Base user control that takes its Style from the application resource UserControlStaticStyle when
 * constructed and looks up UserControlBaseTemplate once Loaded fires.
 */
using System.Windows.Controls;
using System.Windows;

namespace ZALLALIA
{
    /// <summary>
    /// 自定义窗嵌体的基类
    /// </summary>
    public class UserControlBase : UserControl
    {
        public UserControlBase():base()
        {
            InitializeStyle();
            this.Loaded += delegate { InitializeEvent(); };
        }
        /// <summary>
        /// 窗体的样式初始化
        /// </summary>
        private void InitializeStyle()
        {
            // A missing key gives a null Style; a resource of another type makes the cast throw.
            this.Style = (Style)Application.Current.Resources["UserControlStaticStyle"];
        }
        /// <summary>
        /// 窗体的事件初始化
        /// </summary>
        private void InitializeEvent()
        {
            ControlTemplate controlTemplate = (ControlTemplate)Application.Current.Resources["UserControlBaseTemplate"];
        }
    }
}
