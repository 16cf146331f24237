/*
 * Holds the pieces a WPF main window binds to: a static set of routed commands with their keyboard
 * gestures, two row types whose float properties notify bindings of changes, a DataGrid text
 * column that blocks typed or pasted text that is not numeric, and a converter that shows -6666 as
 * six dots and formats other floats. All commands are built once in the static constructor of
 * CustomCommands and read through getter-only properties, so every caller shares the same
 * instances. The column filters what a cell editor accepts, and the converter maps between float
 * values and cell text in both directions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Data;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Media.Animation;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;

using ZALLALIA.PrintPreview;
using Aspose.Words;
using System.Printing;
using System.Windows.Xps;
using System.Text;

namespace ZALLALIA
{
    /// <summary>
    /// Only static members are used; each command field is assigned once, in the static
    /// constructor, and nothing else writes it, so a CommandBinding in one place and a menu item in
    /// another refer to the same command object.
    /// </summary>
    public class CustomCommands
    {
        private static System.Windows.Input.RoutedUICommand _openfileCommand;
        /// <summary>
        /// Runs once, before the first read of any command property, because the class declares an
        /// explicit static constructor; the fields declared further down have no initializers, so
        /// the values set here are the ones callers see. The first RoutedUICommand argument is the
        /// text a menu shows, the second the Name, and the owner type ties the command to this
        /// class.
        /// </summary>
        static CustomCommands()
        {
            // Text and Name are the same string for every command built here, so code that finds a
            // command by Name must compare against exactly these strings.
            _openfileCommand = new RoutedUICommand("OpenFile", "OpenFile", typeof(CustomCommands));
            // A gesture raises its command only when an element on the focus route has a
            // CommandBinding for that command, and a KeyGesture matches only when the held
            // modifiers equal its set exactly, so Ctrl+Shift+O does not fire anything bound to
            // Ctrl+O. The third argument is the display string shown beside menu items.
            _openfileCommand.InputGestures.Add(new KeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+O"));

            _savefileCommand = new RoutedUICommand("SaveFile", "SaveFile", typeof(CustomCommands));
            _savefileCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+S"));

            _saveasfileCommand = new RoutedUICommand("SaveAsFile", "SaveAsFile", typeof(CustomCommands));
            // Save-as takes C, not A, with Ctrl+Shift; the same letter with Ctrl alone belongs to
            // ExportZBImage below, and only the Shift key keeps the two apart.
            _saveasfileCommand.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+C"));

            _exitCommand = new RoutedUICommand("Exit", "Exit", typeof(CustomCommands));
            _exitCommand.InputGestures.Add(new KeyGesture(Key.X, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+X"));

            _exportZImageCommand = new RoutedUICommand("ExportZIamge", "ExportZIamge", typeof(CustomCommands));
            // Image, report and preview exports use plain Ctrl over three keyboard rows: Z, X, C
            // for images, A, S, D for reports and Q, W, E for previews, and Z, X, C also serve the
            // first three curve commands with Alt. While a TextBox has focus, its own class
            // bindings for undo, cut, copy and select-all on Ctrl+Z, Ctrl+X, Ctrl+C and Ctrl+A are
            // checked before bindings on its ancestors.
            _exportZImageCommand.InputGestures.Add(new KeyGesture(Key.Z, ModifierKeys.Control, "Ctrl+Z"));

            _exportHImageCommand = new RoutedUICommand("ExportHIamge", "ExportHIamge", typeof(CustomCommands));
            _exportHImageCommand.InputGestures.Add(new KeyGesture(Key.X, ModifierKeys.Control, "Ctrl+X"));

            _exportZBImageCommand = new RoutedUICommand("ExportZBIamge", "ExportZBIamge", typeof(CustomCommands));
            _exportZBImageCommand.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Control, "Ctrl+C"));

            _exportZReportCommand = new RoutedUICommand("ExportZReport", "ExportZReport", typeof(CustomCommands));
            _exportZReportCommand.InputGestures.Add(new KeyGesture(Key.A, ModifierKeys.Control, "Ctrl+A"));

            _exportHReportCommand = new RoutedUICommand("ExportHReport", "ExportHReport", typeof(CustomCommands));
            _exportHReportCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control, "Ctrl+S"));

            _exportZBReportCommand = new RoutedUICommand("ExportZBReport", "ExportZBReport", typeof(CustomCommands));
            _exportZBReportCommand.InputGestures.Add(new KeyGesture(Key.D, ModifierKeys.Control, "Ctrl+D"));

            _exportBatchReportCommand = new RoutedUICommand("ExportBatchReport", "ExportBatchReport", typeof(CustomCommands));
            _exportBatchReportCommand.InputGestures.Add(new KeyGesture(Key.B, ModifierKeys.Control, "Ctrl+B"));

            _exportZPreCommand = new RoutedUICommand("ExportZPre", "ExportZPre", typeof(CustomCommands));
            _exportZPreCommand.InputGestures.Add(new KeyGesture(Key.Q, ModifierKeys.Control, "Ctrl+Q"));

            _exportHPreCommand = new RoutedUICommand("ExportHPre", "ExportHPre", typeof(CustomCommands));
            _exportHPreCommand.InputGestures.Add(new KeyGesture(Key.W, ModifierKeys.Control, "Ctrl+W"));

            _exportZBPreCommand = new RoutedUICommand("ExportZBPre", "ExportZBPre", typeof(CustomCommands));
            _exportZBPreCommand.InputGestures.Add(new KeyGesture(Key.E, ModifierKeys.Control, "Ctrl+E"));

            _createExcelCommand = new RoutedUICommand("GenernateExcel", "GenernateExcel", typeof(CustomCommands));
            _createExcelCommand.InputGestures.Add(new KeyGesture(Key.G, ModifierKeys.Control, "Ctrl+G"));

            // No gesture is added here or for the hotKey command below, so both can be raised only
            // by a command source such as a menu item or by a direct Execute call.
            _recentListCommand = new RoutedUICommand("Recent", "Recent", typeof(CustomCommands));

            _aboutCommand = new RoutedUICommand("About", "About", typeof(CustomCommands));
            // Function keys are given with ModifierKeys.None; KeyGesture accepts that for F1 to
            // F24 but throws NotSupportedException for a letter or digit key with no modifier, so
            // a plain-letter shortcut cannot be added this way.
            _aboutCommand.InputGestures.Add(new KeyGesture(Key.F1, ModifierKeys.None, "F1"));

            _hotKeyCommand = new RoutedUICommand("hotKey", "hotKey", typeof(CustomCommands));

            _ZAxisCurve = new RoutedUICommand("ZAxisCurve", "ZAxisCurve", typeof(CustomCommands));
            // The four curve commands take Alt with Z, X, C and V in turn.
            _ZAxisCurve.InputGestures.Add(new KeyGesture(Key.Z, ModifierKeys.Alt, "Alt+Z"));


            _HorizontalAxisCurve = new RoutedUICommand("HorizontalAxisCurve", "HorizontalAxisCurve", typeof(CustomCommands));
            _HorizontalAxisCurve.InputGestures.Add(new KeyGesture(Key.X, ModifierKeys.Alt, "Alt+X"));

            _ZCCQDAxisCurve = new RoutedUICommand("ZCCQDAxisCurve", "ZCCQDAxisCurve", typeof(CustomCommands));
            _ZCCQDAxisCurve.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt, "Alt+C"));

            _ShowGJL = new RoutedUICommand("ShowGJL", "ShowGJL", typeof(CustomCommands));
            _ShowGJL.InputGestures.Add(new KeyGesture(Key.V, ModifierKeys.Alt, "Alt+V"));

            _increase = new RoutedUICommand("Increase", "Increase", typeof(CustomCommands));
            _increase.InputGestures.Add(new KeyGesture(Key.F10, ModifierKeys.None, "F10"));

            _up = new RoutedUICommand("Up", "Up", typeof(CustomCommands));
            // Alt+Up and Alt+Down go to the Up and Down commands, whose fields are typed
            // RoutedCommand even though a RoutedUICommand is stored in them.
            _up.InputGestures.Add(new KeyGesture(Key.Up, ModifierKeys.Alt, "Alt+Up"));

            _Down = new RoutedUICommand("Down", "Down", typeof(CustomCommands));
            _Down.InputGestures.Add(new KeyGesture(Key.Down, ModifierKeys.Alt, "Alt+Down"));
            
            _RecoverH = new RoutedUICommand("RecoverH", "RecoverH", typeof(CustomCommands));
            // The R key serves two commands by modifier: Ctrl+R here and Alt+R for ERecover, while
            // Recover itself uses F6.
            _RecoverH.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control, "Ctrl+R"));

            _ERecover = new RoutedUICommand("ERecover", "ERecover", typeof(CustomCommands));
            _ERecover.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Alt, "Alt+R"));


            _Label = new RoutedUICommand("Label", "Label", typeof(CustomCommands));
            // The function keys are spread as F2 Label, F3 Cancel, F4 CancelAll, F5 datasmoothing,
            // F6 Recover, F7 UnitSetmGs, F8 UnitSetnT, F9 projectmessage, F10 Increase and F11
            // insertsmoothing, with F1 taken by About.
            _Label.InputGestures.Add(new KeyGesture(Key.F2, ModifierKeys.None, "F2"));

            _Cancel = new RoutedUICommand("Cancel", "Cancel", typeof(CustomCommands));
            _Cancel.InputGestures.Add(new KeyGesture(Key.F3, ModifierKeys.None, "F3"));

            _CancelAll = new RoutedUICommand("CancelAll", "CancelAll", typeof(CustomCommands));
            _CancelAll.InputGestures.Add(new KeyGesture(Key.F4, ModifierKeys.None, "F4"));

            _datasmoothing = new RoutedUICommand("datasmoothing", "datasmoothing", typeof(CustomCommands));
            _datasmoothing.InputGestures.Add(new KeyGesture(Key.F5, ModifierKeys.None, "F5"));

            _insertsmoothing = new RoutedUICommand("insertsmoothing", "insertsmoothing", typeof(CustomCommands));
            _insertsmoothing.InputGestures.Add(new KeyGesture(Key.F11, ModifierKeys.None, "F11"));

            _Recover = new RoutedUICommand("Recover", "Recover", typeof(CustomCommands));
            _Recover.InputGestures.Add(new KeyGesture(Key.F6, ModifierKeys.None, "F6"));

            // Text and Name here end with a space, so a lookup by Name must include it, as
            // "UnitSetmGs "; the same holds for UnitSetnT below.
            _UnitSetmGs = new RoutedUICommand("UnitSetmGs ", "UnitSetmGs ", typeof(CustomCommands));
            _UnitSetmGs.InputGestures.Add(new KeyGesture(Key.F7, ModifierKeys.None, "F7"));

            _UnitSetnT = new RoutedUICommand("UnitSetnT ", "UnitSetnT ", typeof(CustomCommands));
            _UnitSetnT.InputGestures.Add(new KeyGesture(Key.F8, ModifierKeys.None, "F8"));

            _projectMessageCommand = new RoutedUICommand("projectmessage", "projectmessage", typeof(CustomCommands));
            _projectMessageCommand.InputGestures.Add(new KeyGesture(Key.F9, ModifierKeys.None, "F9"));

            _PrintPreViewCommand = new RoutedUICommand("PrintPreView", "PrintPreView", typeof(CustomCommands));
            // The print and output commands return to Ctrl+Shift with P, E, Q, W and M; E, Q and W
            // with Ctrl alone belong to the preview commands, which Shift keeps apart.
            _PrintPreViewCommand.InputGestures.Add(new KeyGesture(Key.P, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+P"));

            _PrintExportCommand = new RoutedUICommand("PrintExport", "PrintExport", typeof(CustomCommands));
            _PrintExportCommand.InputGestures.Add(new KeyGesture(Key.E, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+E"));

            _ExitExportReportCommand = new RoutedUICommand("ExitExportReport", "ExitExportReport", typeof(CustomCommands));
            _ExitExportReportCommand.InputGestures.Add(new KeyGesture(Key.Q, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+Q"));

            _ExportWordCommand = new RoutedUICommand("ExportWord", "ExportWord", typeof(CustomCommands));
            _ExportWordCommand.InputGestures.Add(new KeyGesture(Key.W, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+W"));

            _ExportEMFImageCommand = new RoutedUICommand("ExportEMFImage", "ExportEMFImage", typeof(CustomCommands));
            _ExportEMFImageCommand.InputGestures.Add(new KeyGesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+M"));

        }
        /// <summary>
        /// Each public property only returns the field set in the static constructor and has no
        /// setter, so the command instance cannot be swapped once the type is initialized.
        /// </summary>
        public static RoutedUICommand OpenFileCommand
        {
            get
            {
                return _openfileCommand;
            }
        }
        #region  private RoutedCommand _savefileCommand
        private static RoutedUICommand _savefileCommand;
        public static RoutedUICommand SaveFileCommand
        {
            get
            {
                return _savefileCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _saveasfileCommand
        private static RoutedUICommand _saveasfileCommand;
        public static RoutedUICommand SaveAsFileCommand
        {
            get
            {
                return _saveasfileCommand;
            }
        }

        #region  private RoutedCommand _recentListCommand
        private static RoutedUICommand _recentListCommand;
        public static RoutedUICommand RecentListCommand
        {
            get
            {
                return _recentListCommand;
            }
        }
        #endregion
        #endregion

        #region  private RoutedCommand _exitCommand
        private static RoutedUICommand _exitCommand;
        public static RoutedUICommand ExitCommand
        {
            get
            {
                return _exitCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _exportZImage
        private static RoutedUICommand _exportZImageCommand;
        public static RoutedUICommand ExportZImage
        {
            get
            {
                return _exportZImageCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _exportHImage
        private static RoutedUICommand _exportHImageCommand;
        public static RoutedUICommand ExportHImage
        {
            get
            {
                return _exportHImageCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _exportZBImage
        private static RoutedUICommand _exportZBImageCommand;
        public static RoutedUICommand ExportZBImage
        {
            get
            {
                return _exportZBImageCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _exportBatchReport
        private static RoutedUICommand _exportBatchReportCommand;
        public static RoutedUICommand ExportBatchReportCommand
        {
            get
            {
                return _exportBatchReportCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _exportZReport
        private static RoutedUICommand _exportZReportCommand;
        public static RoutedUICommand ExportZReport
        {
            get
            {
                return _exportZReportCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _exportHReport
        private static RoutedUICommand _exportHReportCommand;
        public static RoutedUICommand ExportHReport
        {
            get
            {
                return _exportHReportCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _exportZBReport
        private static RoutedUICommand _exportZBReportCommand;
        public static RoutedUICommand ExportZBReport
        {
            get
            {
                return _exportZBReportCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _exportZPreCommand
        private static RoutedUICommand _exportZPreCommand;
        public static RoutedUICommand ExportZPre
        {
            get
            {
                return _exportZPreCommand;
            }
        }
        #endregion
        #region  private RoutedCommand _exportHPreCommand
        private static RoutedUICommand _exportHPreCommand;
        public static RoutedUICommand ExportHPre
        {
            get
            {
                return _exportHPreCommand;
            }
        }
        #endregion

        #region  private RoutedCommand __exportZBPreCommand
        private static RoutedUICommand _exportZBPreCommand;
        public static RoutedUICommand ExportZBPre
        {
            get
            {
                return _exportZBPreCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _aboutCommand
        private static RoutedUICommand _aboutCommand;
        public static RoutedUICommand AboutCommand
        {
            get
            {
                return _aboutCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _hotKeyCommand
        private static RoutedUICommand _hotKeyCommand;
        public static RoutedUICommand HotKeyCommand
        {
            get
            {
                return _hotKeyCommand;
            }
        }
        #endregion

        #region private RoutedCommand _createExcelCommand
        /// <summary>
        /// Typed RoutedCommand although a RoutedUICommand is stored, so code reading CreateExcel
        /// sees no Text property without a cast; the same holds for Increase, RecoverH, Up, Down
        /// and ERecover.
        /// </summary>
        private static RoutedCommand _createExcelCommand;
        public static RoutedCommand CreateExcel
        {
            get
            {
                return _createExcelCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _zaxiscurveCommend
        private static RoutedUICommand _ZAxisCurve;
        public static RoutedUICommand ZAxisCurve
        {
            get
            {
                return _ZAxisCurve;
            }
        }
        #endregion

        #region  private RoutedCommand _horizontalaxiscurveCommend
        private static RoutedUICommand _HorizontalAxisCurve;
        public static RoutedUICommand HorizontalAxisCurve
        {
            get
            {
                return _HorizontalAxisCurve;
            }
        }
        #endregion

        #region  private RoutedCommand _zcaxiscurveCommend
        private static RoutedUICommand _ZCCQDAxisCurve;
        public static RoutedUICommand ZCCQDAxisCurve
        {
            get
            {
                return _ZCCQDAxisCurve;
            }
        }
        #endregion

        #region  private RoutedCommand ShowGJL 
        private static RoutedUICommand _ShowGJL;
        public static RoutedUICommand ShowGJL
        {
            get
            {
                return _ShowGJL;
            }
        }
        #endregion

        #region  private RoutedCommand Increase
        private static RoutedCommand _increase;
        public static RoutedCommand Increase
        {
            get
            {
                return _increase;
            }
        }
        #endregion

        #region  private RoutedCommand HighRecover
        private static RoutedCommand _RecoverH;
        public static RoutedCommand RecoverH
        {
            get
            {
                return _RecoverH;
            }
        }
        #endregion

        #region private RoutedCommand Up
        private static RoutedCommand _up;
        public static RoutedCommand Up
        {
            get
            {
                return _up;
            }
        }
        #endregion

        #region private RoutedCommand Down
        private static RoutedCommand _Down;
        public static RoutedCommand Down
        {
            get
            {
                return _Down;
            }
        }
        #endregion

        #region  private RoutedCommand ERecover
        private static RoutedCommand _ERecover;
        public static RoutedCommand ERecover
        {
            get
            {
                return _ERecover;
            }
        }
        #endregion

        #region  private RoutedCommand _Label
        private static RoutedUICommand _Label;
        public static RoutedUICommand Label
        {
            get
            {
                return _Label;
            }
        }
        #endregion

        #region  private RoutedCommand _Cancel
        private static RoutedUICommand _Cancel;
        public static RoutedUICommand Cancel
        {
            get
            {
                return _Cancel;
            }
        }
        #endregion

        #region  private RoutedCommand _CancelAll
        private static RoutedUICommand _CancelAll;
        public static RoutedUICommand CancelAll
        {
            get
            {
                return _CancelAll;
            }
        }

        #endregion

        #region  private RoutedCommand _DataSmoothing
        private static RoutedUICommand _datasmoothing;
        public static RoutedUICommand DataSmoothing
        {
            get
            {
                return _datasmoothing;
            }
        }

        #endregion

        #region  private RoutedCommand _InsertSmoothing
        private static RoutedUICommand _insertsmoothing;
        public static RoutedUICommand InsertSmoothing
        {
            get
            {
                return _insertsmoothing;
            }
        }
        #endregion

        #region  private RoutedCommand _Recover
        private static RoutedUICommand _Recover;

        public static RoutedUICommand Recover
        {
            get
            {
                return _Recover;
            }
        }

        #endregion

        #region  private RoutedCommand _UnitSetmGs
        private static RoutedUICommand _UnitSetmGs;
        public static RoutedUICommand UnitSetmGs
        {
            get
            {
                return _UnitSetmGs;
            }
        }
        #endregion

        #region private RoutedCommand _UnitSetnT
        private static RoutedUICommand _UnitSetnT;
        public static RoutedUICommand UnitSetnT
        {
            get
            {
                return _UnitSetnT;
            }
        }
        #endregion

        #region private RoutedCommand _ProjectMessageCommand
        private static RoutedUICommand _projectMessageCommand;
        public static RoutedUICommand ProjectMessageCommand
        {
            get
            {
                return _projectMessageCommand;
            }

        }
        #endregion

        #region  private RoutedCommand _PrintPreViewCommand
        private static RoutedUICommand _PrintPreViewCommand;
        public static RoutedUICommand PrintPreViewCommand
        {
            get
            {
                return _PrintPreViewCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _PrintExportCommand
        private static RoutedUICommand _PrintExportCommand;
        public static RoutedUICommand PrintExportCommand
        {
            get
            {
                return _PrintExportCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _ExitExportReportCommand
        private static RoutedUICommand _ExitExportReportCommand;
        public static RoutedUICommand ExitExportReportCommand
        {
            get
            {
                return _ExitExportReportCommand;
            }
        }
        #endregion

        #region  private RoutedCommand _ExportWordCommand
        private static RoutedUICommand _ExportWordCommand;
        public static RoutedUICommand ExportWordCommand
        {
            get
            {
                return _ExportWordCommand;
            }
        }
        #endregion

        #region  private RoutedCommand._ExportEMFImageCommand
        private static RoutedUICommand _ExportEMFImageCommand;
        public static RoutedUICommand ExportEMFImageCommand
        {
            get
            {
                return _ExportEMFImageCommand;
            }
        }
        #endregion
    }

    /// <summary>
    /// A row holding one Height and Z pair as floats; a binding to either refreshes whenever its
    /// setter stores a new value, because each setter raises PropertyChanged with the property's
    /// own name.
    /// </summary>
    public class DataNode : INotifyPropertyChanged
    {
        private float _height;                   // 成员变量，对应 Height 属性
        private float _Z;                   // 成员变量，对应 Z 属性

        /// <summary>
        /// Both fields already start at 0, so these assignments find no change and raise no event;
        /// they only route the start values through the setters.
        /// </summary>
        public DataNode()
        {
            Height = 0;
            Z = 0;
        }

        public float Height
        {
            set
            {
                // The test is float inequality: writing -0 over 0 raises nothing because they
                // compare equal, while NaN never equals itself, so assigning NaN raises the event
                // every time.
                if (_height != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _height = value;
                    // The string has to match the property name exactly, since a binding compares
                    // it with its path; a different string would leave the shown value stale.
                    this.OnPropertyChanged("Height");
                }
            }
            get
            {
                return _height;
            }
        }
        public float Z
        {
            set
            {
                if (_Z != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _Z = value;
                    this.OnPropertyChanged("Z");
                }
            }
            get
            {
                return _Z;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;    // 实现 INotifyPropertyChanged 接口

        /// <summary>
        /// With no subscribers the event field is null and the test skips the call; otherwise every
        /// handler receives this row as sender and the changed property's name.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)           // 触发 INotifyPropertyChanged 接口中定义的 PropertyChanged 事件
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Six Height and Z pairs in one row, with suffixes from none through 5; each pair behaves like
    /// DataNode's, storing a value and raising PropertyChanged with its own name only when the
    /// value differs.
    /// </summary>
    public class DataNode1 : INotifyPropertyChanged
    {
        private float _height;                   // 成员变量，对应 Height 属性
        private float _Z;                   // 成员变量，对应 Z 属性
        private float _height1;                   // 成员变量，对应 Height1 属性
        private float _Z1;                   // 成员变量，对应 Z1 属性
        private float _height2;                   // 成员变量，对应 Height2 属性
        private float _Z2;                   // 成员变量，对应 Z2 属性
        private float _height3;                   // 成员变量，对应 Height3 属性
        private float _Z3;                   // 成员变量，对应 Z3 属性
        private float _height4;                   // 成员变量，对应 Height4 属性
        private float _Z4;                   // 成员变量，对应 Z4 属性
        private float _height5;                   // 成员变量，对应 Height5 属性
        private float _Z5;                   // 成员变量，对应 Z5 属性

        /// <summary>
        /// As in DataNode, all twelve assignments write 0 over 0 and raise no event.
        /// </summary>
        public DataNode1()
        {
            Height = 0;
            Z = 0;
            Height1 = 0;
            Z1 = 0;
            Height2 = 0;
            Z2 = 0;
            Height3 = 0;
            Z3 = 0;
            Height4 = 0;
            Z4 = 0;
            Height5 = 0;
            Z5 = 0;
        }

        public float Height
        {
            set
            {
                if (_height != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _height = value;
                    this.OnPropertyChanged("Height");
                }
            }
            get
            {
                return _height;
            }
        }
        public float Z
        {
            set
            {
                if (_Z != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _Z = value;
                    this.OnPropertyChanged("Z");
                }
            }
            get
            {
                return _Z;
            }
        }
        public float Height1
        {
            set
            {
                if (_height1 != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _height1 = value;
                    this.OnPropertyChanged("Height1");
                }
            }
            get
            {
                return _height1;
            }
        }
        public float Z1
        {
            set
            {
                if (_Z1 != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _Z1 = value;
                    this.OnPropertyChanged("Z1");
                }
            }
            get
            {
                return _Z1;
            }
        }
        public float Height2
        {
            set
            {
                if (_height2 != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _height2 = value;
                    this.OnPropertyChanged("Height2");
                }
            }
            get
            {
                return _height2;
            }
        }
        public float Z2
        {
            set
            {
                if (_Z2 != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _Z2 = value;
                    this.OnPropertyChanged("Z2");
                }
            }
            get
            {
                return _Z2;
            }
        }
        public float Height3
        {
            set
            {
                if (_height3 != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _height3 = value;
                    this.OnPropertyChanged("Height3");
                }
            }
            get
            {
                return _height3;
            }
        }
        public float Z3
        {
            set
            {
                if (_Z3 != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _Z3 = value;
                    this.OnPropertyChanged("Z3");
                }
            }
            get
            {
                return _Z3;
            }
        }
        public float Height4
        {
            set
            {
                if (_height4 != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _height4 = value;
                    this.OnPropertyChanged("Height4");
                }
            }
            get
            {
                return _height4;
            }
        }
        public float Z4
        {
            set
            {
                if (_Z4 != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _Z4 = value;
                    this.OnPropertyChanged("Z4");
                }
            }
            get
            {
                return _Z4;
            }
        }
        public float Height5
        {
            set
            {
                if (_height5 != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _height5 = value;
                    this.OnPropertyChanged("Height5");
                }
            }
            get
            {
                return _height5;
            }
        }
        public float Z5
        {
            set
            {
                if (_Z5 != value)                     // 只有当新值与原来的值不相等时才触发 PropertyChanged 事件
                {
                    _Z5 = value;
                    // Each setter raises its own matching name, here "Z5", so only bindings on
                    // that one property refresh.
                    this.OnPropertyChanged("Z5");
                }
            }
            get
            {
                return _Z5;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;    // 实现 INotifyPropertyChanged 接口

        /// <summary>
        /// Same pattern as DataNode.OnPropertyChanged; the two classes share no base type, so a
        /// change to one has to be copied into the other by hand.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)           // 触发 INotifyPropertyChanged 接口中定义的 PropertyChanged 事件
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// DataGrid中自定义列类型，过滤特殊字符输入
    /// </summary>
    public class NumericTextColumn : DataGridTextColumn
    {
        /// <summary>
        /// 准备编辑
        /// </summary>
        /// <param name="editingElement">编辑元素</param>
        /// <param name="editingEventArgs">路由运行事件</param>
        /// <returns></returns>
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            (editingElement as TextBox).PreviewTextInput += new TextCompositionEventHandler(Edit_PreviewTextInput);
            // The cast above and this call assume the editing element is a TextBox, which
            // DataGridTextColumn creates for editing; PrepareCellForEdit runs each time a cell
            // enters edit mode, and from then on typed and pasted text are both checked against
            // IsDataValid.
            DataObject.AddPastingHandler(editingElement as TextBox, OnPaste);

            // The base call returns the cell's text from before the edit, which the column keeps
            // so it can restore it if the edit is cancelled.
            return base.PrepareCellForEdit(editingElement, editingEventArgs);
        }

        /// <summary>
        /// 粘贴处理
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">数据对象粘贴事件参数</param>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            //取出剪贴板中的数据
            object result = e.SourceDataObject.GetData(DataFormats.Text);
            // Only the pasted text is tested, not the text it would produce: pasting " 1.5" passes
            // because float parsing allows surrounding white space, pasting "abc" is blocked, and
            // when the clipboard has no text format GetData yields null, which IsDataValid
            // accepts, so that paste goes ahead.
            if (!IsDataValid(result))//注意：这里千万不能Trim除去空格，否则你是不能输入空格的  
            {
                // Cancelling the command drops the whole paste, so no part of a mixed string such
                // as "12a" is inserted.
                e.CancelCommand();
            }
        }

        /// <summary>
        /// 预览输入事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">文本组合事件参数</param>
        private void Edit_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
                // Setting Handled stops the typed text from reaching the TextBox. Each keystroke
                // is tested on its own, so typing "1", ".", "5" passes piece by piece, while
                // typing "e" fails even though a pasted "1e5" parses as a whole.
                e.Handled = !IsDataValid(e.Text);
        }

        /// <summary>
        /// This returns true when the text parses as a float or is a lone "." or "-". Neither
        /// parses on its own, so both are allowed explicitly so that a decimal point or a minus
        /// sign can be typed. Null
        /// returns true, because Convert.ToSingle on a null object gives 0 without throwing. A
        /// space, a letter or an empty string fails to parse and returns false.
        /// </summary>
        private bool IsDataValid(object data)
        {
            // Convert.ToSingle on a string parses with the current culture, so which decimal and
            // group separators pass depends on that culture.
            try
            {
                // The as casts yield null for a value that is not a string, so such a value never
                // matches these two cases and falls through to Convert.ToSingle.
                if ((data as string) == "." || (data as string) == "-")
                    return true;
                Convert.ToSingle(data);
                return true;

            }
            catch
            {
                // Any exception, FormatException or otherwise, counts as invalid input.
                return false;
            }
        }
    }
    /// <summary>
    /// Converts between float cell values and their text, with -6666 as a value that is shown as
    /// six dots.
    /// </summary>
    public class DatagridConverter : IValueConverter
    {

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IValueConverter reference
        /// such as the one a binding holds.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast needs a boxed float exactly: a boxed double or int throws
            // InvalidCastException, and null throws NullReferenceException.
            float tmp = (float)value;
            // The int cast truncates toward zero, so -6666.0, -6666.4 and -6666.9 all show as
            // dots, while -6665.9 truncates to -6665 and is formatted normally.
            if ((int)tmp == -6666)
            {
                return "......";
            }
            // The result of ShareElement.ValueToString is returned as it is; parameter and culture
            // are not used here or in ConvertBack.
            return ShareElement.ValueToString(tmp, 2);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value gives a null string that matches neither check below and reaches
            // Convert.ToSingle, which turns null into 0; a value that is not a string throws at
            // this cast.
            string str = (string)value;
            if (str == "......")
            {
                // The dots map back to the sentinel, so a cell left showing dots keeps -6666 after
                // an edit; this branch and the empty-text branch return a boxed int, while the
                // last line returns a boxed float.
                return -6666;
            }
            if (str == "")
            {
                // An emptied cell becomes 0 rather than failing to parse.
                return 0;
            }
            // Parsing uses the current culture, as in IsDataValid; text that does not parse, such
            // as a lone "-" or ".", throws FormatException here.
            return Convert.ToSingle(value);
        }
    }
}
