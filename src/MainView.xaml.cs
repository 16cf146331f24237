/*
 * Code-behind for the main docked view: it binds the value labels to the shared message object and
 * refreshes the unit labels on request. Setting UpdataUnit to true acts as a one-shot trigger.
 * OnPropertyChanged sees the change and queues UpdateUnit_MainView on the dispatcher. That method
 * copies the current unit into the labels and sets the flag back to false, so the next true
 * assignment fires again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;

using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;

namespace ZALLALIA
{
    /// <summary>
    /// MainView.xaml 的交互逻辑
    /// </summary>
    public partial class MainView : UserControl
    {
        /// <summary>
        /// Used as a trigger rather than a stored state; see UpdateUnit_MainView for the reset.
        /// </summary>
        public bool UpdataUnit
        {
            get { return (bool)GetValue(UpdataCurrentDisplayViewProperty); }
            set
            {
                SetValue(UpdataCurrentDisplayViewProperty, value);
            }
        }
        /// <summary>
        /// Registered with the custom SampleMetadata so it defaults to false.
        /// </summary>
        public static readonly DependencyProperty UpdataCurrentDisplayViewProperty = 
            DependencyProperty.Register("UpdataUnit", typeof(bool), typeof(MainView), 
            new SampleMetadata(false, SampleMetadataOptions.SampleOption));

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.NewValue == e.OldValue)
                return;

            if (string.Compare(e.Property.Name, "UpdataUnit") == 0)
            {
                // Only the transition to true does work; the reset to false re-enters this method
                // but falls through here.
                if (UpdataUnit == true)
                {
                    // BeginInvoke queues the update rather than running it inside the
                    // property-change callback.
                    this.Dispatcher.BeginInvoke(new UpdateUnitM(UpdateUnit_MainView));
                }
            }
        }

        private delegate void UpdateUnitM();
        private void UpdateUnit_MainView()
        {
            VerticalMagneticUnit.Content = App.GJLWaveDateManager.Unit;
            HorizontalLineUnit.Content = App.GJLWaveDateManager.Unit;
            TotalMagneticStrengthUnit.Content = App.GJLWaveDateManager.Unit;
            // The gradient label gets the same unit with "/m" appended, e.g. a unit of nT becomes
            // "nT/m".
            MagneticVerticalGUnit.Content = App.GJLWaveDateManager.Unit + "/" + "m";
            // Clearing the flag is what lets a later assignment of true register as a change and
            // refresh again.
            UpdataUnit = false;
        }

        /// <summary>
        /// One converter instance of each kind is shared by every binding that uses it.
        /// </summary>
        FloatToString_Magnetic floatToString_Magnetic = new FloatToString_Magnetic();
        FloatToString_Length floatToString_Length = new FloatToString_Length();
        public MainView()
        {
            InitializeComponent();
            InitializeBinding();
        }
        /// <summary>
        /// 标签绑定
        /// </summary>
        private void InitializeBinding()
        {
            // Every binding below uses the same GJLMessage source, in TwoWay mode with the
            // PropertyChanged trigger. Height is formatted by the length converter, and the
            // magnetic fields Z, H, B and D by the magnetic converter.
            Binding b1 = new Binding("Height");
            b1.Source = App.GJLWaveDateManager.GJLMessage;
            b1.Mode = BindingMode.TwoWay;
            b1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b1.Converter = this.floatToString_Length;
            this.Length.SetBinding(Label.ContentProperty, b1);

            Binding b6 = new Binding("Z");
            b6.Source = App.GJLWaveDateManager.GJLMessage;
            b6.Mode = BindingMode.TwoWay;
            b6.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b6.Converter = this.floatToString_Magnetic;
            this.VerticalMagnetic.SetBinding(Label.ContentProperty, b6);

            Binding b3 = new Binding("H");
            b3.Source = App.GJLWaveDateManager.GJLMessage;
            b3.Mode = BindingMode.TwoWay;
            b3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b3.Converter = this.floatToString_Magnetic;
            this.HorizontalLine.SetBinding(Label.ContentProperty, b3);

            Binding b4 = new Binding("B");
            b4.Source = App.GJLWaveDateManager.GJLMessage;
            b4.Mode = BindingMode.TwoWay;
            b4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b4.Converter = this.floatToString_Magnetic;
            this.TotalMagneticStrength.SetBinding(Label.ContentProperty, b4);

            Binding b5 = new Binding("D");
            b5.Source = App.GJLWaveDateManager.GJLMessage;
            b5.Mode = BindingMode.TwoWay;
            b5.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b5.Converter = this.floatToString_Magnetic;
            this.MagneticVerticalG.SetBinding(Label.ContentProperty, b5);
        }

        private void SwitchDisplayMode(object sender, EventArgs e)
        {}

        private void OnLeft1Closed(object sender, CancelEventArgs e)
        {}

        private void OnDocPaneChildChanged(object sender, EventArgs e)
        {
            // Writes only the runtime type of the event arguments and a marker to the console.
            Console.WriteLine(e.GetType());
            Console.WriteLine("OnDocPaneChildChanged");
        }

        private void paraBar_Loaded(object sender, RoutedEventArgs e)
        {
            // The parameter tree is built only when a file is open; otherwise the bar loads empty.
            if (App.AppFile.IsOpen == true )
            {
                paraBar.InitialTreeNode(App.FileProject.FileDocumentPath, App.FileProject.FilePath);
            }
        }
        private void FileGb_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void paraBarLoaded(object sender, RoutedEventArgs e)
        {}
    }
}
