/*
 * Dialog that asks for a parameter for one of two smoothing kinds. SmoothType must be set before
 * SetContentBySmoothType runs. That method sets the title, shows the matching text box and
 * prefills it with App.GJLWaveDateManager.SmoothData when the manager already uses that kind, or 0
 * otherwise. OK checks the entry and, only when it is in range, stores it in SmoothData, sets
 * IsSmooth and closes. Cancel closes with IsSmooth false, so results are read from these two
 * members after the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
namespace ZALLALIA
{
    /// <summary>
    /// DataSmoothing.xaml 的交互逻辑
    /// </summary>
    public partial class DataSmoothing : Window
    {
        public DataSmoothing()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only OK sets this to true. Closing from the title bar leaves it unchanged, which is
        /// false for a new window.
        /// </summary>
        public bool IsSmooth { get; set; }
        /// <summary>
        /// Holds the accepted value only after OK succeeds; otherwise it keeps 0 or its previous
        /// value.
        /// </summary>
        public int SmoothData = 0;
        public Smooth SmoothType { get; set; }
        public void SetContentBySmoothType()
        {
            switch (SmoothType)
            {
                case Smooth.InsertSmooth:
                    this.Title = "插值平滑";
                     insertSmooth.Visibility = System.Windows.Visibility.Visible;
                     dataSmooth.Visibility = System.Windows.Visibility.Hidden;
                     insertSmooth.Text = App.GJLWaveDateManager.SmoothType == Smooth.InsertSmooth ? App.GJLWaveDateManager.SmoothData.ToString() : "0";
                   break;
                case Smooth.MoveSmooth:
                      this.Title = "移动平滑";
                      insertSmooth.Visibility = System.Windows.Visibility.Hidden;
                      dataSmooth.Visibility = System.Windows.Visibility.Visible;
                      dataSmooth.Text = App.GJLWaveDateManager.SmoothType == Smooth.MoveSmooth ? App.GJLWaveDateManager.SmoothData.ToString() : "0";
                   break;
                default:
                   break;
            }
        }
         
        //点击确定按钮输出数据
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Invalid input shows a message, resets the box to 1 and keeps the window open for
            // another try. SmoothData and IsSmooth are left untouched.
            switch (SmoothType)
             {
                case Smooth.InsertSmooth:
                    try
                    {
                        // An empty box, or pasted text that never passed the preview filter,
                        // throws FormatException. A digit string beyond the Int32 range throws
                        // OverflowException. Both are caught below.
                        int smoothData = Convert.ToInt32(insertSmooth.Text);
                        
                        // Interpolation smoothing accepts 0 to 100 inclusive, so 0 passes.
                        if (smoothData < 0 || smoothData > 100)
                        {
                            MessageBox.Show("请输入1到15之间的数", "平滑数据输入错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                            insertSmooth.Text = "1";
                        }
                        else
                        {
                            SmoothData = smoothData;
                            IsSmooth = true;
                            Close();
                        }
                     }
                        catch (System.FormatException ex)
                        {
                            MessageBox.Show(ex.Message, "数据格式错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                            insertSmooth.Text = "1";
                        }
                        catch (System.OverflowException ex)
                        {
                            MessageBox.Show(ex.Message, "数据格式错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                            insertSmooth.Text = "1";
                        }
                        break;
                    case Smooth.MoveSmooth:
                        try
                        {
                            int smoothData = Convert.ToInt32(dataSmooth.Text);

                            // Moving smoothing accepts 2 to 100 inclusive.
                            if (smoothData < 2 || smoothData > 100)
                            {
                                MessageBox.Show("请输入2到100之间的数", "平滑数据输入错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                                dataSmooth.Text = "1";
                            }
                            else
                            {
                                SmoothData = smoothData;
                                IsSmooth = true;
                                Close();
                            }
                        }
                        catch (System.FormatException ex)
                        {
                            MessageBox.Show(ex.Message, "数据格式错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                            dataSmooth.Text = "1";
                        }
                        catch (System.OverflowException ex)
                        {
                            MessageBox.Show(ex.Message, "数据格式错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                            dataSmooth.Text = "1";
                        }
                        break;
                    default:
                        break;
                }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            IsSmooth = false;
            Close();
        }
        //限制输入文本框，只能输入0-9之间的数字
        private void text_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // IsMatch looks for a digit anywhere in e.Text, and \d also matches non-ASCII Unicode
            // digits; Convert.ToInt32 rejects those in OK_Click with a FormatException. The minus
            // sign is blocked, so negative values cannot be typed.
            Regex re = new Regex("\\d");//正则表达式，\\d数字
            e.Handled = !re.IsMatch(e.Text);
        }
    }
}
