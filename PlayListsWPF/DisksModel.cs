/*
 * Holds the play list files assigned to one numbered disk, with commands that remove them from
 * both the database and the bound collection. The main view model replaces FilesList whole
 * whenever another play list is selected, and the notification makes the view rebind. The remove
 * commands then edit that current collection in place.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PlayListsWPF.Service;
using MVVMClasses;
using System.Windows.Input;

namespace PlayListsWPF
{
    public class DisksModel : ModelBase
    {
        private readonly DbEntities _dbEntities;
        private ObservableCollection<SelectedFolderFile> filesList;
        private ICommand _removeSelectedFileFromPlayList;
        private ICommand _removeAllFilesFromPlayList;

        public DisksModel()
        {
            FilesList = new ObservableCollection<SelectedFolderFile>();
            _dbEntities = new DbEntities();
        }

        public ObservableCollection<SelectedFolderFile> FilesList
        {
            get { return filesList; }
            set
            {
                filesList = value;
                NotifyPropertyChanged("FilesList");
            }
        }

        public string Header { get; set; }

        public ICommand RemoveSelectedFileFromPlayList
        {
            get
            {
                // Created once and cached. The parameter must be a SelectedFolderFile: its
                // IdListyPliki selects the database row before the same item leaves the list.
                return _removeSelectedFileFromPlayList ?? (_removeSelectedFileFromPlayList = new MvvmCommand(param =>
                {
                    _dbEntities.RemoveFileFromPlayList((param as SelectedFolderFile).IdListyPliki);

                    FilesList.Remove(param as SelectedFolderFile);
                }));
            }
        }

        public ICommand RemoveAllFilesFromPlayList
        {
            get
            {
                return _removeAllFilesFromPlayList ?? (_removeAllFilesFromPlayList = new MvvmCommand(param =>
                    {
                        // Passes the clicked item's IdListyPliki together with this disk's IdDysku
                        // to the database call, then empties the whole list.
                        _dbEntities.RemoveAllFilesFromPlayList((param as SelectedFolderFile).IdListyPliki, IdDysku);
                        FilesList.Clear();
                    }));
            }
        }

        public short IdDysku { get; set; }
    }
}
