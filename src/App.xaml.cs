/*
 * Validates and binds the project-information form. MessageControl ties its text boxes, date
 * pickers, direction selector and EP up-down to properties of the shared App.gJLProjectMessage and
 * App.GJLWaveDateManager objects, and the validation rules here check the raw text before it is
 * written back. Most fields write through on every keystroke, but several numeric fields use
 * explicit bindings that only their KeyDown handlers push, after parsing, clamping and
 * reformatting the text on Enter or Tab. Committing the hole-to-pile distance also recomputes the
 * measured length, start location and hole-bottom location on the shared project object. Changing
 * EP recalculates the wave data and flags the curve view for redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Xceed.Wpf.AvalonDock;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Microsoft.Win32;
using Aspose.Cells;
using Record = ZALLALIA.Record;

namespace ZALLALIA
{
    /// <summary>
    /// 站深范围,对比基桩长度
    /// </summary>
    public class StartKdRangeValidationRule : ValidationRule
    {
        /// <summary>
        /// Strips a unit suffix, parses the number and rejects it if it lies beyond a position
        /// taken from the drawn X coordinates, with the limit chosen by the test direction. The
        /// value is the raw text box string, because WPF runs validation rules before the converter
        /// by default.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string str = (string)value;
            try
            {
                // Remove(pos) drops everything from the first 'm' to the end, so '12.5m' becomes
                // '12.5' and '12m5' becomes '12'.
                int pos = str.IndexOf("m");    //如果已经存在量纲，去除量纲
                Single num = (Single)0;
                if (pos < 0)
                  num=  Convert.ToSingle(str);
                else
                  num  = Convert.ToSingle(str.Remove(pos));
                MainWindow mainwindow = System.Windows.Application.Current.MainWindow as MainWindow;
                // The limit is read from the current DrawX list on every validation, so it follows
                // whatever wave data is loaded when the user leaves the field.
                int len = App.GJLWaveDateManager.DrawX.Count;
                float[] x = App.GJLWaveDateManager.DrawX.ToArray();

                // Direction 0 compares against the second-to-last X value and any other direction
                // against the second X value. With DrawX = [0, 5, 10, 15], 12.5 fails for
                // direction 0 (limit 10) and also fails otherwise (limit 5), while 4 passes both.
                if (App.AppFile.m_TestBaseArgs.Direction == 0)//上行
                {
                    if (num > x[len-2] )
                    {
                        
                        // A false result with null content marks the field invalid without a
                        // message, and the binding then leaves StartLocation unchanged.
                        return new ValidationResult(false,null);
                    }
                   
                   
                }
                else
                {
                    if (num > x[1])
                    {
                        
                        return new ValidationResult(false, null);
                    }
                    
                   
                  
                }
                

               
            }
            catch (FormatException e)
            {

                // Unparsable text is reported with the exception's message as the error content.
                return new ValidationResult(false, e.Message);

            }

            // Values at or below the limit are accepted, including negative ones.
            return new ValidationResult(true, null);
        }

    }

    public class DesignPieHPdRangeValidationRule : ValidationRule
    {
        /// <summary>
        /// Only checks that the text parses as a float once the unit is cut off. The parsed value
        /// is discarded, so no range is enforced. LastIndexOf cuts at the last 'm': '1m2m' becomes
        /// '1m2' and fails, whereas the IndexOf version in the next rule turns it into '1' and
        /// accepts it.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string str = (string)value;
            try
            {
                int pos = str.LastIndexOf("m");    //如果已经存在量纲，去除量纲
                if (pos < 0)
                    Convert.ToSingle(str);
                else
                    Convert.ToSingle(str.Remove(pos));


            }
            catch (FormatException e)
            {

                return new ValidationResult(false, e.Message);

            }
            catch (OverflowException e)
            {

                return new ValidationResult(false, e.Message);

            }
            return new ValidationResult(true, null);
        }
    }

    public class DesignLHPdRangeValidationRule : ValidationRule
    {
        /// <summary>
        /// Same parse-only check as above, but cutting at the first 'm', so '3.5m' and '3.5mm' both
        /// reduce to '3.5' and pass.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string str = (string)value;
            try
            {
                int pos = str.IndexOf("m");    //如果已经存在量纲，去除量纲
                if (pos < 0)
                    Convert.ToSingle(str);
                else
                    Convert.ToSingle(str.Remove(pos));


            }
            catch (FormatException e)
            {

                return new ValidationResult(false, e.Message);

            }
            catch (OverflowException e)
            {

                return new ValidationResult(false, e.Message);

            }
            return new ValidationResult(true, null);
        }
    }

    /// <summary>
    /// 测试项目名称
    /// </summary>
    public class ProjectNameValidationRule : ValidationRule
    {
        /// <summary>
        /// Accepts up to 80 characters and rejects an 81-character name. Because its binding
        /// updates on every keystroke, the source keeps the last text that passed.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (((string)value).Length > 80)
                return new ValidationResult(false, null);
            return new ValidationResult(true, null);
        }

    }

    /// <summary>
    /// 钻芯ID
    /// </summary>
    public class KZidValidationRule : ValidationRule
    {
        /// <summary>
        /// Same 80-character limit, applied to the KZid text box.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (((string)value).Length > 80)
                return new ValidationResult(false, null);
            return new ValidationResult(true, null);
        }

    }

    /// <summary>
    /// 测试人员
    /// </summary>
    public class TestPeopleValidationRule : ValidationRule
    {
        /// <summary>
        /// Same 80-character limit, applied to the TestPeople text box.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (((string)value).Length > 80)
                return new ValidationResult(false, null);
            return new ValidationResult(true, null);
        }

    }

    public partial class MessageControl : UserControl
    {
        /// <summary>
        /// Converters and rules are held as fields so the bindings built in InitializeBinding share
        /// one instance of each.
        /// </summary>
        FloatToStringConverter floatToStringConverter = new FloatToStringConverter();
        TestDataConverter testDataConverter = new TestDataConverter();
        /// <summary>
        /// Despite its name, this converter serves every integer field: HolePileDistance,
        /// OffsetAngle, PileDiameter and the EP value.
        /// </summary>
        Int32ToStringConverter HoleToPileConverter = new Int32ToStringConverter();
        /// <summary>
        /// Public and static, unlike the other converters, so it can be reached without an instance
        /// of this control.
        /// </summary>
        public static StringToInt32Converter StringToInt32Converter = new StringToInt32Converter();
        KZDisConverterRangeValidationRule kZDisConverterRangeValidation = new KZDisConverterRangeValidationRule();
        HoleToPileConverterRangeValidationRule HoleToPileConverterRangeValidation = new HoleToPileConverterRangeValidationRule();
        OffsetAngleRangeValidationRule OffsetAngleRangeValidationRule = new OffsetAngleRangeValidationRule();
        PileRRangeValidationRule RangeValidationRule = new PileRRangeValidationRule();
        StartKdRangeValidationRule startKdRangeValidationRule = new StartKdRangeValidationRule();
        DesignPieHPdRangeValidationRule DesignPieHPdRangeValidationRule = new DesignPieHPdRangeValidationRule();
        DesignLHPdRangeValidationRule DesignLHPdRangeValidationRule = new DesignLHPdRangeValidationRule();
        ProjectNameValidationRule projectNameValidationRule = new ProjectNameValidationRule();
        KZidValidationRule kZidValidationRule = new KZidValidationRule();
        TestPeopleValidationRule testPeopleValidationRule = new TestPeopleValidationRule();
        public MessageControl()
            : base()
        {
            // Named elements such as projectName and StartKD exist only after InitializeComponent,
            // so InitializeBinding must come after it.
            InitializeComponent();
            InitializeBinding();
        }

        /// <summary>
        /// Builds all bindings in code and uses three update triggers. PropertyChanged writes on
        /// each keystroke, and LostFocus (StartKD) writes when the box loses focus. Explicit writes
        /// only when a KeyDown handler below calls UpdateSource after clamping.
        /// </summary>
        private void InitializeBinding()
        {
            //项目名称
            Binding binding;
            // The path must match the source property's spelling exactly. WPF resolves it by
            // reflection at run time, and a mismatch only produces a binding error in the output,
            // not an exception.
            binding = new Binding("ProjeceName");
            binding.Source = App.gJLProjectMessage;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            binding.ValidationRules.Add(projectNameValidationRule);
            this.projectName.SetBinding(TextBox.TextProperty, binding);

            //钻芯ID
            binding = new Binding("HoleZhuanId");
            binding.Source = App.gJLProjectMessage;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            binding.ValidationRules.Add(kZidValidationRule);
            this.KZid.SetBinding(TextBox.TextProperty, binding);
            //测试人员
            binding = new Binding("TestPeople");
            binding.Source = App.gJLProjectMessage;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            binding.ValidationRules.Add(testPeopleValidationRule);
            this.TestPeople.SetBinding(TextBox.TextProperty, binding);


            //仪器编号
            binding = new Binding("TestMachine");
            // The instrument number has no validation rule, so text of any length is written
            // through.
            binding.Source = App.gJLProjectMessage;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.TestMac.SetBinding(TextBox.TextProperty, binding);
            //测试方向
            this.UpDirection.SetBinding(Selector.SelectedIndexProperty, new Binding("UpDirection")
            {
                Source = App.gJLProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
            //设计桩长

            binding = new Binding("DesignLength");//设计桩长绑定
            // With an Explicit trigger, typing changes only the text; DesignPieH_KeyDown commits
            // the value on Enter or Tab.
            binding.Source = App.gJLProjectMessage;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
            binding.Converter = floatToStringConverter;
            this.DesignPieH.SetBinding(TextBox.TextProperty, binding
                );
            //测试日期
            this.TestData.SetBinding(DatePicker.SelectedDateProperty, new Binding("TestDate")
            {
                Source = App.gJLProjectMessage,
                Converter = this.testDataConverter,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,

            });
            //测试桩径

            binding = new Binding("DesigneLLength");//设计桩径绑定
            // Likewise committed only by DesignLH_KeyDown.
            binding.Source = App.gJLProjectMessage;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
            binding.Converter = floatToStringConverter;
            this.DesignLH.SetBinding(TextBox.TextProperty, binding);

            //报告日期
            this.ReportData.SetBinding(DatePicker.SelectedDateProperty, new Binding("ReportDate")
            {
                Source = App.gJLProjectMessage,
                Converter = this.testDataConverter,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged

            });

            //孔底位置
            this.KDX.SetBinding(TextBox.TextProperty, new Binding("HoleBottomLocation")
            {
                Source = App.gJLProjectMessage,
                Mode = BindingMode.TwoWay,
                Converter = floatToStringConverter,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });

            //孔桩水平距离
            binding = new Binding("HolePileDistance");//孔桩水平距离
            // HolePileDistance is an integer property committed by KZHorDis_KeyDown after clamping
            // to 0–1000. The same property also feeds drawHoleBitmap at the end of this method.
            binding.Source = App.gJLProjectMessage;
            binding.Converter = HoleToPileConverter;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
            this.KZHorDis.SetBinding(TextBox.TextProperty, binding);

            //站深
            binding = new Binding("StartLocation");//站深,桩身测试起始站深
            // StartLocation is written when StartKD loses focus, and only if
            // StartKdRangeValidationRule passes. NotifyOnSourceUpdated makes StartKD raise
            // SourceUpdated after each successful write-back.
            binding.Source = App.gJLProjectMessage;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
            binding.Converter = floatToStringConverter;
            binding.NotifyOnSourceUpdated = true;
            binding.ValidationRules.Add(startKdRangeValidationRule);
            this.StartKD.SetBinding(TextBox.TextProperty, binding);



            //偏移角度
            binding = new Binding("OffsetAngle");
            // OffsetAngle is committed by PYAngle_KeyDown after clamping to 0–359.
            binding.Source = App.gJLProjectMessage;
            binding.Converter = HoleToPileConverter;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
            this.PYAngle.SetBinding(TextBox.TextProperty, binding);


            //桩身录测试长度  (过无损)
            binding = new Binding("MeasureLength");
            // MeasureLength writes through on each keystroke and is also overwritten in code by
            // HoleToPileDistance_KeyDown.
            binding.Source = App.gJLProjectMessage;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            binding.Converter = floatToStringConverter;
            this.TestH.SetBinding(TextBox.TextProperty, binding);
            //桩径

            binding = new Binding("PileDiameter");//桩径输入
            // PileDiameter is committed by PileR_KeyDown after clamping to 0–2000.
            binding.Source = App.gJLProjectMessage;
            binding.Converter = HoleToPileConverter;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
            this.PileR.SetBinding(TextBox.TextProperty, binding);





            // A float committed by HoleToPileDistance_KeyDown, which then recomputes the locations
            // that depend on it.
            binding = new Binding("HoleToPileDistance");//试孔桩距(过无损)
            binding.Source = App.gJLProjectMessage;
            binding.Converter = floatToStringConverter;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;

            // Every other binding here reads from App.gJLProjectMessage; the EP binding set next
            // is the only one whose source is App.GJLWaveDateManager.
            this.HoleToPileDistance.SetBinding(TextBox.TextProperty, binding);

            //增幅
            BindingOperations.SetBinding(EP, Xceed.Wpf.Toolkit.IntegerUpDown.TextProperty, new Binding("Int32Eincrease")
            {
                Source = App.GJLWaveDateManager,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = HoleToPileConverter,
            });

            //孔位图
            this.drawHoleBitmap.SetBinding(DrawHoleBitmap.CurrentDisProperty, new Binding("HolePileDistance") { Source = App.gJLProjectMessage, Mode = BindingMode.TwoWay });
            // The hole-position control shares the three source properties edited through
            // KZHorDis, PYAngle and PileR. Values committed by those handlers therefore reach it
            // through the shared source object, not through the text boxes.
            this.drawHoleBitmap.SetBinding(DrawHoleBitmap.CurrrentAngleProperty, new Binding("OffsetAngle") { Source = App.gJLProjectMessage, Mode = BindingMode.TwoWay });
            this.drawHoleBitmap.SetBinding(DrawHoleBitmap.PileRProperty, new Binding("PileDiameter") { Source = App.gJLProjectMessage, Mode = BindingMode.TwoWay });
        }



        private void ReportData_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {

        }




        /// <summary>
        /// Cancels any typed text that contains neither a digit nor a dot, so letters and the minus
        /// sign never reach the box. Setting e.Handled to true is what cancels the input.
        /// </summary>
        private void text_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex rg = new Regex("\\d");
            Regex rg2 = new Regex("\\.");
            if (rg.IsMatch(e.Text) || rg2.IsMatch(e.Text))
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Same digit-or-dot filter as text_PreviewTextInput.
        /// </summary>
        private void StartKD_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex rg = new Regex("\\d");
            Regex rg2 = new Regex("\\.");
            if (rg.IsMatch(e.Text) || rg2.IsMatch(e.Text))
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// On Enter or Tab, parses the text as a float, clamps it to -5..5, shows it with two
        /// decimals and pushes it to the source; '7.3' becomes 5 and is shown as '5.00'. Text that
        /// does not parse is replaced by the current source value.
        /// </summary>
        private void HoleToPileDistance_KeyDown(object sender, KeyEventArgs e)
        {
            // Set only after a successful parse, so a reverted entry triggers no recalculation.
            bool needFlush = false;
         
                if (e.Key == Key.Return || e.Key == Key.Tab)
                {
                    TextBox textBox = sender as TextBox;
                    Single sTemp = 0;
                    try
                    {
                        sTemp = Convert.ToSingle(textBox.Text);
                        if (sTemp < -5)
                            sTemp = -5;
                        if (sTemp > 5)
                            sTemp = 5;
                        needFlush = true;
                    }
                    catch (FormatException fe)
                    {
                        sTemp = App.gJLProjectMessage.HoleToPileDistance;
                    }
                    catch (OverflowException)
                    {
                        sTemp = App.gJLProjectMessage.HoleToPileDistance;
                    }
                    // Writing the normalized text back before UpdateSource makes the explicit
                    // binding convert the clamped value, not what the user typed.
                    textBox.Text = sTemp.ToString("f2");
                    // Must run before the recalculation below, which reads the new
                    // HoleToPileDistance from the source.
                    this.HoleToPileDistance.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                    // Flags the curve view for redraw, recomputes MeasureLength, and shifts the
                    // wave manager's start and bottom locations by the new distance.
                    if (needFlush)
                    {


                        (System.Windows.Application.Current.MainWindow as MainWindow).myMainView.curveStaff.UpdataWave = true;
                        App.gJLProjectMessage.MeasureLength = App.GJLWaveDateManager.GetMeasureLength();
                        // These values are written straight to the source, so
                        // StartKdRangeValidationRule does not run on them, since it only checks
                        // text-to-source updates. With StarLocation 2.0 and a distance of 0.5, the
                        // start location becomes 2.5.
                        App.gJLProjectMessage.StartLocation = App.GJLWaveDateManager.StarLocation + App.gJLProjectMessage.HoleToPileDistance;
                        App.gJLProjectMessage.HoleBottomLocation = App.GJLWaveDateManager.BottomLocation + App.gJLProjectMessage.HoleToPileDistance;
                    }
                }
        }




        /// <summary>
        /// Integer form of the same pattern. '2500' is clamped to 2000, while '1.5' fails
        /// Convert.ToInt32 and reverts to the current PileDiameter.
        /// </summary>
        private void PileR_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                TextBox textBox = sender as TextBox;
                int iTemp = 0;
                try
                {
                    iTemp = Convert.ToInt32(textBox.Text);
                    if (iTemp < 0)
                        iTemp = 0;
                    if (iTemp > 2000)
                        iTemp = 2000;

                }
                catch (FormatException fe)
                {
                    iTemp = App.gJLProjectMessage.PileDiameter;
                }
                catch (OverflowException)
                {
                    iTemp = App.gJLProjectMessage.PileDiameter;
                }
                textBox.Text = iTemp.ToString();
                this.PileR.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
        }


        /// <summary>
        /// Clamps the angle to 0–359, so '360' is stored as 359; unparsable or overflowing text
        /// reverts to OffsetAngle.
        /// </summary>
        private void PYAngle_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                TextBox textBox = sender as TextBox;
                int iTemp = 0;
                try
                {
                    iTemp = Convert.ToInt32(textBox.Text);
                    if (iTemp < 0)
                        iTemp = 0;
                    if (iTemp > 359)
                        iTemp = 359;

                }
                catch (FormatException fe)
                {
                    iTemp = App.gJLProjectMessage.OffsetAngle;
                }
                catch (OverflowException)
                {
                    iTemp = App.gJLProjectMessage.OffsetAngle;
                }
                textBox.Text = iTemp.ToString();
                this.PYAngle.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
        }

        /// <summary>
        /// Clamps the horizontal distance to 0–1000 before committing it; unparsable or overflowing
        /// text reverts to HolePileDistance.
        /// </summary>
        private void KZHorDis_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                TextBox textBox = sender as TextBox;
                int iTemp = 0;
                try
                {
                    iTemp = Convert.ToInt32(textBox.Text);
                    if (iTemp < 0)
                        iTemp = 0;
                    if (iTemp > 1000)
                        iTemp = 1000;
                }
                catch (FormatException fe)
                {
                    iTemp = App.gJLProjectMessage.HolePileDistance;
                }
                catch (OverflowException)
                {
                    iTemp = App.gJLProjectMessage.HolePileDistance;
                }
                textBox.Text = iTemp.ToString();
                this.KZHorDis.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
        }

        /// <summary>
        /// Parses without a range check and shows two decimals, so '3.456' is displayed as '3.46'
        /// before being pushed through floatToStringConverter.
        /// </summary>
        private void DesignLH_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                TextBox textBox = sender as TextBox;
                Single sTemp = 0;
                try
                {
                    sTemp = Convert.ToSingle(textBox.Text);

                }
                catch (FormatException fe)
                {
                    sTemp = App.gJLProjectMessage.DesigneLLength;
                }
                catch (OverflowException)
                {
                    sTemp = App.gJLProjectMessage.DesigneLLength;
                }
                textBox.Text = sTemp.ToString("f2");
                this.DesignLH.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
        }

        /// <summary>
        /// Same as DesignLH_KeyDown but for the design length. Text with a unit, such as '12m',
        /// fails Convert.ToSingle and reverts to DesignLength.
        /// </summary>
        private void DesignPieH_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                TextBox textBox = sender as TextBox;
                Single sTemp = 0;
                try
                {
                    sTemp = Convert.ToSingle(textBox.Text);

                }
                catch (FormatException fe)
                {
                    sTemp = App.gJLProjectMessage.DesignLength;
                }
                catch (OverflowException)
                {
                    sTemp = App.gJLProjectMessage.DesignLength;
                }
                textBox.Text = sTemp.ToString("f2");
                this.DesignPieH.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
        }

        private void EP_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            MainWindow mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;
            // With no main window or main view there is no curve to update, so the change stays
            // only in the bound property.
            if (mainWindow != null && mainWindow.myMainView != null)
            {
                // Without an open file nothing is recalculated, and the new value is kept only in
                // Int32Eincrease through the binding.
                if (App.AppFile.IsOpen)
                {
                    // CalData runs before SetDrawValue, and the redraw flag is set last, after
                    // both calls have returned.
                    App.GJLWaveDateManager.CalData();
                    App.GJLWaveDateManager.SetDrawValue();
                    mainWindow.myMainView.curveStaff.UpdataWave = true;
                }

            }
        }


    }
}
