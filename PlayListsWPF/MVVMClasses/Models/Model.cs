/*
 * Holds the main window's bindable state: the paths, the disks, the playlists and the selected
 * one, the selected disk and the directory tree nodes. Most setters raise PropertyChanged on every
 * assignment. SelectedPlayListIndex also raises SelectedPlayListChanged, and only when its value
 * actually changes.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using FolderTreeView;
using PlayListsWPF;

namespace MVVMClasses.Models
{
    /// <summary>
    /// Dane okna głównego
    /// </summary>
    public class Model : ModelBase
    {
        private string _libraryPath;
        private string _destinationPath;
        private ObservableCollection<DictionaryEntry> _playLists;
        /// <summary>
        /// -1 is the selector convention for no selection, so no playlist counts as selected until
        /// one is chosen.
        /// </summary>
        private int _selectedPlayListIndex = -1;
        private string _selectedPlayListText;
        private int _selectedDisk;

        /// <summary>
        /// Zmiana zaznaczonej listy odtwarzania
        /// </summary>
        public event PropertyChangedEventHandler SelectedPlayListChanged;

        public string LibraryPath
        {
            get { return _libraryPath; }
            set
            {
                _libraryPath = value;
                NotifyPropertyChanged("LibraryPath");
            }
        }

        public string DestinationPath
        {
            get { return _destinationPath; }
            set
            {
                _destinationPath = value;
                NotifyPropertyChanged("DestinationPath");
            }
        }

        /// <summary>
        /// This is a plain auto-property: replacing the collection raises no notification, though
        /// changes inside it do.
        /// </summary>
        public ObservableCollection<DisksModel> Disks { get; set; }

        /// <summary>
        /// Listy odtwarzania: klucz identyfikator listy (int), wartość nazwa
        /// </summary>
        public ObservableCollection<DictionaryEntry> PlayLists
        {
            get { return _playLists; }
            set
            {
                _playLists = value;
                NotifyPropertyChanged("PlayLists");
            }
        }

        public int SelectedPlayListIndex
        {
            get { return _selectedPlayListIndex; }
            set
            {
                // Skipping equal values stops a binding that writes back the same index from
                // firing SelectedPlayListChanged again.
                if (_selectedPlayListIndex == value)
                    return;
                _selectedPlayListIndex = value;
                NotifyPropertyChanged("SelectedPlayListIndex");
                // Subscribers receive this model as the sender and the property name in the
                // arguments, the same as PropertyChanged handlers.
                SelectedPlayListChanged?.Invoke(this, new PropertyChangedEventArgs("SelectedPlayListIndex"));
            }
        }

        public string SelectedPlayListText
        {
            get { return _selectedPlayListText; }
            set
            {
                _selectedPlayListText = value;
                NotifyPropertyChanged("SelectedPlayListText");
            }
        }

        /// <summary>
        /// Indeks zaznaczonego dysku w Disks
        /// </summary>
        public int SelectedDisk
        {
            // Defaults to 0, the first entry of Disks, until something sets it.
            get { return _selectedDisk; }
            set
            {
                _selectedDisk = value;
                NotifyPropertyChanged("SelectedDisk");
            }
        }

        /// <summary>
        /// Węzły drzewa katalogów biblioteki
        /// </summary>
        public ObservableCollection<WpfTreeNodeModel> DrzewoKatalogow { get; } = new ObservableCollection<WpfTreeNodeModel>();
    }
}
