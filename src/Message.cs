/*
 * Holds five float values as properties, each raising PropertyChanged with its own name when set
 * to a value different from the stored one, so bound UI can refresh. The properties are
 * independent: setting one never changes or notifies another.
 */
using System.ComponentModel;

namespace ZALLALIA
{
    public class Message : INotifyPropertyChanged
    {
        private float _Height;
        private float _Z;
        private float _H;
        private float _B;
        private float _D;
        public event PropertyChangedEventHandler PropertyChanged;

        public float Height
        {
            get { return _Height; }
            set
            {
                // The float comparison is exact, so any different value notifies, and NaN notifies
                // on every set because it never equals itself.
                if (_Height != value)
                {
                    _Height = value;
                    OnPropertyChanged("Height");
                }
            }
        }

        public float Z
        {
            get { return _Z; }
            set
            {
                if (_Z != value)
                {
                    _Z = value;
                    OnPropertyChanged("Z");
                }
            }
        }
        public float H
        {
            get { return _H; }
            set
            {
                if (_H != value)
                {
                    _H = value;
                    OnPropertyChanged("H");
                }
            }
        }

        public float B
        {
            get { return _B; }
            set
            {
                if (_B != value)
                {
                    _B = value;
                    OnPropertyChanged("B");
                }
            }
        }

        public float D
        {
            get { return _D; }
            set
            {
                if (_D != value)
                {
                    _D = value;
                    OnPropertyChanged("D");
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the handler first keeps a concurrent unsubscribe from leaving a null between
            // the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
