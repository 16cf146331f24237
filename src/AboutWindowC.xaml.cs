/*
 * Shows the About window: clicking the link starts the fixed web address through Process.Start,
 * and the OK button closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZALLALIA
{
    public partial class AboutWindowC : System.Windows.Window
    {
        public AboutWindowC()
        {
            this.InitializeComponent();
        }
        #region 链接到研究院网站
        
        private void Click_Event(object sender, RoutedEventArgs e)
        {
            try
            {
                // The address is passed to Process.Start as the file to start, so the system
                // decides which program opens it.
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("http://www.company.example");
                System.Diagnostics.Process.Start(info);
                // Marked handled only after a successful start, so the click does not route
                // further up the element tree.
                e.Handled = true;
            }
            catch (UnauthorizedAccessException e1)
            {
                string str = e1.Message;
            }
            catch (System.Net.WebException e2)
            {
                string str = e2.Message;
            }
            catch (Exception e3)
            {
                string str = e3.Message;
            }
        }

        private void BtOK_ClickEvent(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion      
   
    }

}
