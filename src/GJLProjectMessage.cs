/*
 * Holds the project details of one test as bindable properties, each raising PropertyChanged with
 * its own name only when the new value differs from the stored one. Every setter compares first,
 * stores the value, and notifies last, so handlers always read the new value. HoleToPileDistance
 * also flags the main view's curveStaff for a wave update, which no other property does.
 */
using System;
using System.ComponentModel;


namespace ZALLALIA
{
    /// <summary>
    /// Project details of one test, bound to the UI. Every setter except IsExportHoleOffseImage
    /// sets CAppFile.IsProjectMessageChange, but only while App.GJLCurrentEWindowDefine is
    /// EWindowDefine.Main. Edits made in any other window leave the project unmarked.
    /// </summary>
    public class GJLProjectMessage : INotifyPropertyChanged
    {
        private string _projeceName = string.Empty;
        private string _HoleZhuanId = string.Empty;
        private string _TestPeople = string.Empty;
        /// <summary>
        /// TestMachine starts with a fixed model string rather than empty, unlike the other text
        /// fields.
        /// </summary>
        private string _TestMachine = "IXREMEX_RLT(A)";
        /// <summary>
        /// Integer and float fields start at 0, and no setter checks ranges or signs.
        /// </summary>
        private int _UpDirection;
        private float _DesignLength;
        private string _TestDate = string.Empty;
        private float _DesigneLLength;
        /// <summary>
        /// The report date defaults to the day the object is created, formatted as four-digit year,
        /// month and day joined by dashes.
        /// </summary>
        private string _ReportDate = DateTime.Now.ToString("yyyy-MM-dd");
        private float _HoleBottomLocation;
        private int _HolePileDistance;
        private float _StartLocation;
        private int _OffsetAngle;
        private float _MeasureLength;
        private int _PileDiameter;
        private bool _IsExportHoleOffseImage;
        private float _HoleToPileDistance;
        /// <summary>
        /// Changing it while the Main window is current also sets UpdataWave on the main view's
        /// curveStaff. This requires Application.Current.MainWindow to be a MainWindow, because the
        /// as cast gives null otherwise and the member access then throws.
        /// </summary>
        public float HoleToPileDistance
        {
            get { return _HoleToPileDistance; }
            set
            {
                // The float comparison is exact, so even a tiny difference notifies; NaN never
                // equals itself, so assigning NaN notifies on every set.
                if (_HoleToPileDistance != value)
                {
                    _HoleToPileDistance = value;
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        (System.Windows.Application.Current.MainWindow as MainWindow).myMainView.curveStaff.UpdataWave = true;
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    OnPropertyChanged("HoleToPileDistance");
                }
            }
        }

        public string ProjeceName
        {
            get { return _projeceName; }
            set
            {
                // Strings compare by value with ordinal equality, and null and empty count as
                // different, so switching between them notifies.
                if (_projeceName != value)
                {
                    _projeceName = value;
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    OnPropertyChanged("ProjeceName");
                }
            }
        }

        public string HoleZhuanId
        {
            get { return _HoleZhuanId; }
            set
            {
                if (_HoleZhuanId != value)
                {
                    // The change flag is set before the field is stored here, the reverse of the
                    // two setters above; nothing reads the field in between, so the order has no
                    // effect.
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _HoleZhuanId = value;
                    OnPropertyChanged("HoleZhuanId");
                }
            }
        }

        public string TestPeople
        {
            get { return _TestPeople; }
            set
            {
                if (_TestPeople != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _TestPeople = value;
                    OnPropertyChanged("TestPeople");
                }
            }
        }

        public string TestMachine
        {
            get { return _TestMachine; }
            set
            {
                if (_TestMachine != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _TestMachine = value;
                    OnPropertyChanged("TestMachine");
                }
            }
        }

        public int UpDirection
        {
            get { return _UpDirection; }
            set
            {
                if (_UpDirection != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _UpDirection = value;
                    OnPropertyChanged("UpDirection");
                }
            }
        }

        public float DesignLength
        {
            get { return _DesignLength; }
            set
            {
                if (_DesignLength != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _DesignLength = value;
                    OnPropertyChanged("DesignLength");
                }
            }
        }

        /// <summary>
        /// Stored as free text with no format check, whereas the default of ReportDate is already a
        /// formatted string.
        /// </summary>
        public string TestDate
        {
            get { return _TestDate; }
            set
            {
                if (_TestDate != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _TestDate = value;
                    OnPropertyChanged("TestDate");
                }
            }
        }

        /// <summary>
        /// A separate value from DesignLength, with its own field and its own notification name.
        /// </summary>
        public float DesigneLLength
        {
            get { return _DesigneLLength; }
            set
            {
                if (_DesigneLLength != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _DesigneLLength = value;
                    OnPropertyChanged("DesigneLLength");
                }
            }
        }

        public string ReportDate
        {
            get { return _ReportDate; }
            set
            {
                if (_ReportDate != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _ReportDate = value;
                    OnPropertyChanged("ReportDate");
                }
            }
        }

        public float HoleBottomLocation
        {
            get { return _HoleBottomLocation; }
            set
            {
                if (_HoleBottomLocation != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _HoleBottomLocation = value;
                    OnPropertyChanged("HoleBottomLocation");
                }
            }
        }

        /// <summary>
        /// An integer, unlike the float HoleToPileDistance; the two are separate values with
        /// separate notifications.
        /// </summary>
        public int HolePileDistance
        {
            get { return _HolePileDistance; }
            set
            {
                if (_HolePileDistance != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _HolePileDistance = value;
                    OnPropertyChanged("HolePileDistance");
                }
            }
        }

        public float StartLocation
        {
            get { return _StartLocation; }
            set
            {
                if (_StartLocation != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _StartLocation = value;
                    OnPropertyChanged("StartLocation");
                }
            }
        }

        public int OffsetAngle
        {
            get { return _OffsetAngle; }
            set
            {
                if (_OffsetAngle != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _OffsetAngle = value;
                    OnPropertyChanged("OffsetAngle");
                }
            }
        }

        public float MeasureLength
        {
            get { return _MeasureLength; }
            set
            {
                if (_MeasureLength != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _MeasureLength = value;
                    OnPropertyChanged("MeasureLength");
                }
            }
        }

        public int PileDiameter
        {
            get { return _PileDiameter; }
            set
            {
                if (_PileDiameter != value)
                {
                    if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
                        CAppFile.IsProjectMessageChange = true;
                    _PileDiameter = value;
                    OnPropertyChanged("PileDiameter");
                }
            }
        }

        public bool IsExportHoleOffseImage
        {
            get { return _IsExportHoleOffseImage; }
            set
            {
                if (_IsExportHoleOffseImage != value)
                {
                    _IsExportHoleOffseImage = value;
                    OnPropertyChanged("IsExportHoleOffseImage");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe on another thread between the
        /// null check and the call cannot leave a null to invoke.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // The sender is this instance, and the name string must match the property exactly
                // for bindings to refresh.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }


    }
}
