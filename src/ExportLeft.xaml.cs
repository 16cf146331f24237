/*
 * Fills the project-details side panel of the batch export view by binding each input control
 * TwoWay to the one project-parameter object held by App.GJLBatchExportReportMng. The constructor
 * first builds the XAML controls, then wires every binding, so edits in the panel write straight
 * into that shared object and changes it raises show up in the panel. Number boxes go through
 * converter instances kept as fields, the two date pickers go through a date converter, and a hole
 * drawing binds two of the same source values so it follows the text boxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.IO.Ports;
using ZALLALIA;
using System.Windows.Data;

namespace ZALLALIA
{
	/// <summary>
	/// ExportLeft.xaml 的交互逻辑
	/// </summary>
	public partial class ExportLeft : System.Windows.Controls.UserControl
	{
        /// <summary>
        /// Public static instance shared by every ExportLeft; the bindings in this class use the
        /// per-instance converters instead.
        /// </summary>
        public static Int32ToStringConverter int32ToStringConverter = new Int32ToStringConverter();

        /// <summary>
        /// Converts the float-valued source properties to and from text for DesignLength,
        /// DesigneLLength, StartLocation, MeasureLength and HoleToPileDistance.
        /// </summary>
        private FloatToStringConverter floatToStringConverter = new FloatToStringConverter();
        /// <summary>
        /// Sits between TestDate or ReportDate and the date pickers' SelectedDate.
        /// </summary>
        private TestDataConverter testDataConverter = new TestDataConverter();
        /// <summary>
        /// Int32 text converter shared by the HolePileDistance, OffsetAngle and PileDiameter boxes.
        /// </summary>
        private Int32ToStringConverter HoleToPileConverter = new Int32ToStringConverter();

		public ExportLeft()
		{
			this.InitializeComponent();
            // Must follow InitializeComponent: the named controls such as ItemNameTB are created
            // there, and setting bindings before that would hit null references.
            InitializeBinding();
		}

        /// <summary>
        /// Binds each field of the project-details panel to
        /// App.GJLBatchExportReportMng.CProjectMessagePara. Source is read once here, so if that
        /// object is later replaced, these bindings keep pointing at the old instance. A path that
        /// does not match a source property name does not throw; the field simply stays unbound.
        /// That is why paths such as "ProjeceName", "TestPeople" and "DesigneLLength" must match the
        /// source exactly.
        /// </summary>
        private void InitializeBinding()
        {
            //绑定GET
            System.Windows.Data.Binding itemNameBinding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("ProjeceName"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
            };
            // With UpdateSourceTrigger.PropertyChanged every keystroke writes the text to the
            // source, not just on leaving the box; most bindings below do the same.
            this.ItemNameTB.SetBinding(System.Windows.Controls.TextBox.TextProperty, itemNameBinding);
            System.Windows.Data.Binding projectNameBinding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("HoleZhuanId"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
            };
            // ProjectNameTB displays and edits the HoleZhuanId property of the source.
            this.ProjectNameTB.SetBinding(System.Windows.Controls.TextBox.TextProperty, projectNameBinding); 
            System.Windows.Data.Binding testPeopleBinding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("TestPeople"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
            };
            this.TestPeopleTB.SetBinding(System.Windows.Controls.TextBox.TextProperty, testPeopleBinding);
            System.Windows.Data.Binding testMachineBinding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("TestMachine"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
            };
            this.TestMachineTB.SetBinding(System.Windows.Controls.TextBox.TextProperty, testMachineBinding);
            System.Windows.Data.Binding upDirectionBinding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("UpDirection"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged 
            };
            // A Selector binds SelectedIndex, so UpDirection carries the zero-based position of
            // the chosen item, and -1 when nothing is selected; no converter is involved.
            this.UpDirectionTB.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedIndexProperty, upDirectionBinding);
            System.Windows.Data.Binding designPileLengthBinding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("DesignLength"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Converter = this.floatToStringConverter,
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged 
            };
            // Each keystroke passes the partial text through the float converter's ConvertBack
            // before it reaches DesignLength.
            this.DesignPileLengthTB.SetBinding(System.Windows.Controls.TextBox.TextProperty, designPileLengthBinding);
            System.Windows.Data.Binding testDateBing = new System.Windows.Data.Binding("TestDate")
            {
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                Converter = this.testDataConverter,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged,
                Mode = System.Windows.Data.BindingMode.TwoWay
            };
            // The path comes from the Binding constructor rather than a PropertyPath, with the
            // same effect; SelectedDate changes when a date is picked, so each pick is written
            // back at once.
            this.TestDateDP.SetBinding(DatePicker.SelectedDateProperty, testDateBing);       
           System.Windows.Data.Binding designPileLengthBinding1 = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("DesigneLLength"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Converter = this.floatToStringConverter,
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged 
            };
            // DesignLLengthTB edits DesigneLLength, a separate source property from DesignLength
            // bound above, using the same float converter.
            this.DesignLLengthTB.SetBinding(System.Windows.Controls.TextBox.TextProperty, designPileLengthBinding1);
            System.Windows.Data.Binding reportDateBing = new System.Windows.Data.Binding("ReportDate")
            {
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                Converter = this.testDataConverter,
                Mode = System.Windows.Data.BindingMode.TwoWay,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
            };
            // Same setup as the test date: the picked report date is written back through
            // testDataConverter as soon as it changes.
            this.ReportDateDP.SetBinding(DatePicker.SelectedDateProperty, reportDateBing);
            System.Windows.Data.Binding holeDownLocationBinding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("HoleBottomLocation"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
            };
            // No converter is set, so any conversion between the text and HoleBottomLocation is
            // left to WPF's default handling.
            this.HoleDownLocationTB.SetBinding(System.Windows.Controls.TextBox.TextProperty, holeDownLocationBinding);       
            System.Windows.Data.Binding holePileDistanceBinding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("HolePileDistance"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Converter = this.HoleToPileConverter,
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
            }; 
            // Through the same source object, HolePileDistance also reaches the drawing's
            // CurrentDis binding at the end of this method.
            this.HolePileDistanceTB.SetBinding(System.Windows.Controls.TextBox.TextProperty, holePileDistanceBinding);           
            System.Windows.Data.Binding startLocationBingding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("StartLocation"),
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.LostFocus,
                Converter = this.floatToStringConverter,
                Mode = System.Windows.Data.BindingMode.TwoWay
            };
            // The only binding here using LostFocus: the typed start location reaches the source
            // once the box loses focus, so half-typed numbers are never converted.
            this.StartLocationTB.SetBinding(TextBox.TextProperty, startLocationBingding);
            System.Windows.Data.Binding offsetAngleBinding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("OffsetAngle"),
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged,
                Converter = this.HoleToPileConverter,
                Mode = System.Windows.Data.BindingMode.TwoWay
            };
            // OffsetAngle is handled as an integer through the Int32 converter and, like
            // HolePileDistance, is also bound to the drawing's angle property below.
            this.OffsetAngle.SetBinding(TextBox.TextProperty, offsetAngleBinding);
            System.Windows.Data.Binding measureLengthBinding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("MeasureLength"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Converter = this.floatToStringConverter,
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
            }; 
            // MeasureLength here is the text box control, bound to the source property of the same
            // name through the float converter.
            this.MeasureLength.SetBinding(TextBox.TextProperty, measureLengthBinding);
            System.Windows.Data.Binding pileDiameterBinding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("PileDiameter"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Converter = this.HoleToPileConverter,
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
            };
            // PileDiameter is edited as a whole number through the Int32 converter.
            this.PileDiameterTB.SetBinding(System.Windows.Controls.TextBox.TextProperty, pileDiameterBinding);
            System.Windows.Data.Binding pileToHoleDistanceBing = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("HoleToPileDistance"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Converter = this.floatToStringConverter,
                Source = App.GJLBatchExportReportMng.CProjectMessagePara,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged 
            };
            // PileToHoleDistanceTB edits HoleToPileDistance as a float; HolePileDistance above is
            // a different property handled as an integer.
            this.PileToHoleDistanceTB.SetBinding(TextBox.TextProperty, pileToHoleDistanceBing);
            // The drawing's properties are Int32, so they bind the same paths TwoWay without the
            // text converter; a change made on the drawing also writes back to the source.
            this.drawHoleBitmap.SetBinding(DrawHoleBitmap.CurrentDisProperty, new System.Windows.Data.Binding("HolePileDistance") { Source = App.GJLBatchExportReportMng.CProjectMessagePara, Mode = System.Windows.Data.BindingMode.TwoWay });
            // Both drawing bindings omit UpdateSourceTrigger, so they use each dependency
            // property's default trigger.
            this.drawHoleBitmap.SetBinding(DrawHoleBitmap.CurrrentAngleProperty, new System.Windows.Data.Binding("OffsetAngle") { Source = App.GJLBatchExportReportMng.CProjectMessagePara, Mode = System.Windows.Data.BindingMode.TwoWay });
        }

		/// <summary>
		/// All bindings are already set in the constructor before Loaded fires, so nothing is added
		/// to them here.
		/// </summary>
		private void ExportReportLeft_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
           
        }
	}
}
