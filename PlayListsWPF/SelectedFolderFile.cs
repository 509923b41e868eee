/*
 * Wraps a library path element as a bindable list row that can be highlighted while it plays and
 * can carry the id of its play list entry. Setting IsPlaying also switches the background brush,
 * so the view can bind to BackgroundDisplayColor. GetNewInstance creates a separate row for a disk
 * list.
 */
using MojeFunkcjeUniwersalneNameSpace.Files;
using MVVMClasses;
using System.Windows.Media;

namespace PlayListsWPF
{
    /// <summary>
    /// Element jest wstawiany do list odtwarzania
    /// </summary>
    public class SelectedFolderFile : ModelBase
    {
        private Brush _backgroundDisplayColor = Brushes.Transparent;
        private IPathElement _mediaFile;
        private bool _isPlaying;

        public IPathElement MediaFile
        {
            get { return _mediaFile; }
            set
            {
                _mediaFile = value;
                NotifyPropertyChanged("MediaFile");
            }
        }

        public bool IsPlaying
        {
            get { return _isPlaying; }
            set
            {
                _isPlaying = value;
                // GreenYellow marks the playing row and Transparent all others. The brush is set
                // before IsPlaying raises its notification.
                if (value)
                {
                    BackgroundDisplayColor = Brushes.GreenYellow;
                }
                else
                {
                    BackgroundDisplayColor = Brushes.Transparent;
                }
                NotifyPropertyChanged("IsPlaying");
            }
        }

        public Brush BackgroundDisplayColor
        {
            get { return _backgroundDisplayColor; }
            set
            {
                _backgroundDisplayColor = value;
                NotifyPropertyChanged("BackgroundDisplayColor");
            }
        }

        public int IdListyPliki { get; set; }

        public SelectedFolderFile GetNewInstance()
        {
            // Copies every property into a new row that shares the same MediaFile reference, so
            // changing the copy's IsPlaying does not highlight the original.
            return new SelectedFolderFile()
            {
                BackgroundDisplayColor = this.BackgroundDisplayColor,
                IdListyPliki = this.IdListyPliki,
                IsPlaying = this.IsPlaying,
                MediaFile = this.MediaFile
            };
        }
    }
}
