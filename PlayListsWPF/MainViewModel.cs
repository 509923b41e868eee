/*
 * Connects the library folder tree, the play list database and one media player for the main
 * window. The constructor restores saved paths, creates five disk models, loads the play lists,
 * builds the folder tree and starts a one-second timer for the player status. Selecting a folder
 * fills SelectedFolderFiles, and the transport commands step through it using _currentFilePosition
 * as a shared cursor. Selecting a play list reloads every disk's files. The add commands put
 * copies of files into the selected disk, and the copy command writes each disk's files into its
 * own subfolder of the destination path.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using MVVMClasses;
using MVVMClasses.Models;
using MojeFunkcjeUniwersalneNameSpace;
using FolderTreeView;
using PlayListsWPF.Service;

namespace PlayListsWPF
{
    public class MainViewModel : ModelBase
    {
        /// <summary>
        /// One player serves the whole window. Its MediaEnded event advances the cursor, so a
        /// folder plays through to its end.
        /// </summary>
        private readonly MediaPlayer _mediaPlayer;
        private readonly FileServiceClass _fileClass;
        private readonly FolderTreeViewClass _folderDataBase;
        private readonly DbEntities _dbEntities;
        /// <summary>
        /// Index into SelectedFolderFiles of the current file. It starts at 0 and is set back to 0
        /// on stop, at the end of the list and in most error handlers.
        /// </summary>
        private int _currentFilePosition;

        public MainViewModel()
        {
            // Created first because the play list load further down calls it.
            _dbEntities = new DbEntities();
            _fileClass = new FileServiceClass();
            _mediaPlayer = new MediaPlayer();
            _mediaPlayer.MediaEnded += new EventHandler(_mediaPlayer_MediaEnded);

            ModelDanych = new Model();
            MySetup.Instance.GetParamFromDatabase();
            // Reads the saved paths from the settings loaded on the previous line. The destructor
            // writes both paths back.
            ModelDanych.LibraryPath = MySetup.Instance.GetParam("Configuration", "LibraryPath", @"Z:\Muzyka posortowanaa");
            ModelDanych.DestinationPath = MySetup.Instance.GetParam("Configuration", "DestinationPath", @"");
            ModelDanych.Disks = new ObservableCollection<DisksModel>();

            // The handler reloads the files of every disk in Disks, so it works with whichever
            // disks exist when the selection changes.
            ModelDanych.SelectedPlayListChanged += OnSelectedPlayList;

            // Creates disks 1 to 5, and each header number equals its IdDysku: i = 3 gives "Disk
            // 3" with IdDysku 3. That id goes with every database call made for the disk.
            for (short i = 1; i < 6; i++)
            {
                ModelDanych.Disks.Add(new DisksModel() { Header = string.Format("Disk {0}", i), IdDysku = i });
            }

            // Entries pair a database id Key with a name Value, the same shape AddNewPlayList
            // builds. Commands find the selected one through SelectedPlayListIndex and read Key
            // back with an int cast.
            ModelDanych.PlayLists = _dbEntities.GetPlaylists();
            // The tree class shares _fileClass with RefreshLibraryAsync, which scans with it
            // before the tree is redrawn and the library database is rebuilt.
            _folderDataBase = new FolderTreeViewClass(ModelDanych.DrzewoKatalogow, _fileClass);
            _folderDataBase.LibraryPath = ModelDanych.LibraryPath;
            _folderDataBase.InicjalizacjaBiblioteki();

            // Static callback, so any tree selection change rebuilds SelectedFolderFiles through
            // OnSelectedFolder.
            WpfTreeNodeModel.OnSelectedItemChanged = OnSelectedFolder;

            // A DispatcherTimer ticks on the UI dispatcher, so timer_Tick can set PlayerStatus
            // directly.
            System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        /// <summary>
        /// Stores both paths back into the settings and saves them when the object is finalized.
        /// </summary>
        ~MainViewModel()
        {
            MySetup.Instance.SetParam("Configuration", "LibraryPath", ModelDanych.LibraryPath);
            MySetup.Instance.SetParam("Configuration", "DestinationPath", ModelDanych.DestinationPath);
            MySetup.Instance.SetParamToDatabase();
            ModelDanych = null;
        }

        /// <summary>
        /// Clears the highlight of the finished file, advances the cursor and plays the next file.
        /// After the last file the cursor wraps to 0 and nothing starts. With 3 files, finishing
        /// index 2 gives 3, which is not below Count, so the cursor becomes 0.
        /// </summary>
        void _mediaPlayer_MediaEnded(object sender, EventArgs e)
        {
            // The range check is needed because a folder selection can swap in a shorter list
            // while a file plays, and the cursor is not reset then.
            if (_currentFilePosition < SelectedFolderFiles.Count)
                SelectedFolderFiles[_currentFilePosition].IsPlaying = false;
            _currentFilePosition++;

            if (SelectedFolderFiles == null || SelectedFolderFiles.Count <= _currentFilePosition)
            {
                _currentFilePosition = 0;
                return;
            }

            // Reuses the play command, which opens the file at the new cursor and marks it as
            // playing.
            SelectedFolderPlay.Execute(null);
        }

        private Model _modelDanych;
        public Model ModelDanych
        {
            get
            {
                return _modelDanych;
            }
            set
            {
                _modelDanych = value;
                NotifyPropertyChanged("ModelDanych");
            }
        }

        /// <summary>
        /// OnSelectedFolder replaces this collection as a whole instead of editing it, so the
        /// setter's notification is what refreshes the view.
        /// </summary>
        private ObservableCollection<SelectedFolderFile> _selectedFolderFiles = new ObservableCollection<SelectedFolderFile>();
        public ObservableCollection<SelectedFolderFile> SelectedFolderFiles
        {
            get
            {
                return _selectedFolderFiles;
            }
            set
            {
                _selectedFolderFiles = value;
                NotifyPropertyChanged("SelectedFolderFiles");
            }
        }

        private string _applicationStatus;
        public string ApplicationStatus
        {
            get { return _applicationStatus; }
            set
            {
                _applicationStatus = value;
                NotifyPropertyChanged("ApplicationStatus");
            }
        }


        /// <summary>
        /// Shows position and length as minutes and seconds, for example 01:05 / 03:40, once the
        /// media reports a duration. With no source, or before the duration is known, it shows a
        /// placeholder.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if (_mediaPlayer.Source != null)
            {
                if (_mediaPlayer.NaturalDuration.HasTimeSpan)
                {
                    PlayerStatus = string.Format("{0} / {1}", _mediaPlayer.Position.ToString(@"mm\:ss"), _mediaPlayer.NaturalDuration.TimeSpan.ToString(@"mm\:ss"));
                    return;
                }
            }
            PlayerStatus = "No file selected...";
        }

        #region Commands
        private ICommand _choseLibraryDirectory;
        public ICommand ChoseLibraryDirectory
        {
            get
            {
                return _choseLibraryDirectory ?? (_choseLibraryDirectory = new MvvmCommand(param =>
                {
                    try
                    {
                        // The folder picker opens at the current library path when one is set and
                        // offers no button for creating a folder.
                        using (System.Windows.Forms.FolderBrowserDialog dlgFolder = new System.Windows.Forms.FolderBrowserDialog())
                        {
                            dlgFolder.ShowNewFolderButton = false;
                            if (!string.IsNullOrEmpty(ModelDanych.LibraryPath))
                            {
                                dlgFolder.SelectedPath = ModelDanych.LibraryPath;
                            }

                            if (dlgFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                ModelDanych.LibraryPath = dlgFolder.SelectedPath;
                                // The tree class receives the new path as well. This command does
                                // not rescan anything; RefreshDataBase does that.
                                _folderDataBase.LibraryPath = ModelDanych.LibraryPath;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure from the dialog is shown in a modal box, with the exception
                        // message as the second line.
                        new MvvmMessageBox
                        {
                            ViewModel = new MvvmMessageBoxModel()
                                            {
                                                MessageBoxType = MvvmMessageBoxTypeEnum.MessageBoxOk,
                                                KomunikatLinia1 = @"Problem podczas zmieniania ścieżki biblioteki..",
                                                KomunikatLinia2 = ex.Message
                                            }
                        }.ShowDialog();
                    }
                }));
            }
        }
        
        private ICommand _choseDestinationDirectory;
        public ICommand ChoseDestinationDirectory
        {
            get
            {
                return _choseDestinationDirectory ?? (_choseDestinationDirectory = new MvvmCommand(param =>
                {
                    try
                    {
                        using (System.Windows.Forms.FolderBrowserDialog dlgFolder = new System.Windows.Forms.FolderBrowserDialog())
                        {
                            // Unlike the library picker, this dialog lets the user create a new
                            // folder.
                            dlgFolder.ShowNewFolderButton = true;
                            if (!string.IsNullOrEmpty(ModelDanych.DestinationPath))
                            {
                                dlgFolder.SelectedPath = ModelDanych.DestinationPath;
                            }

                            if (dlgFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                ModelDanych.DestinationPath = dlgFolder.SelectedPath;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        new MvvmMessageBox
                        {
                            ViewModel = new MvvmMessageBoxModel()
                            {
                                MessageBoxType = MvvmMessageBoxTypeEnum.MessageBoxOk,
                                KomunikatLinia1 = @"Problem podczas zmieniania ścieżki docelowej..",
                                KomunikatLinia2 = ex.Message
                            }
                        }.ShowDialog();
                    }
                }));
            }
        }

        private ICommand _refreshDataBase;
        public ICommand RefreshDataBase
        {
            get
            {
                // The awaited refresh runs its heavy steps on pool threads. The exception that
                // RefreshLibraryAsync rethrows is caught below and shown.
                return _refreshDataBase ?? (_refreshDataBase = new MvvmCommand(async param =>
                {
                    try
                    {
                        await RefreshLibraryAsync();
                    }
                    catch (Exception ex)
                    {
                        new MvvmMessageBox
                        {
                            ViewModel = new MvvmMessageBoxModel()
                            {
                                MessageBoxType = MvvmMessageBoxTypeEnum.MessageBoxOk,
                                KomunikatLinia1 = @"Problem podczas odświeżania biblioteki..",
                                KomunikatLinia2 = ex.Message
                            }
                        }.ShowDialog();
                    }
                }));
            }
        }

        private ICommand _copyToDestination;
        public ICommand CopyToDestination
        {
            get
            {
                return _copyToDestination ?? (_copyToDestination = new MvvmCommand(param =>
                {
                    try
                    {
                        // Asks for confirmation first. Copying starts only when DialogResult comes
                        // back true.
                        var myMbResult = new MvvmMessageBox
                        {
                            ViewModel = new MvvmMessageBoxModel()
                            {
                                MessageBoxType = MvvmMessageBoxTypeEnum.MessageBoxYesNo,
                                KomunikatLinia1 = @"Czy na pewno skopiować play listę do katalogu docelowego ?",
                            }
                        };
                        myMbResult.ShowDialog();
                        if (myMbResult.DialogResult == true)
                        {
                            // The returned task is not awaited. Errors during copying are handled
                            // inside CopyListToDestination, which shows its own dialog.
                            CopyListToDestination();
                        }
                    }
                    catch (Exception ex)
                    {
                        new MvvmMessageBox
                        {
                            ViewModel = new MvvmMessageBoxModel()
                            {
                                MessageBoxType = MvvmMessageBoxTypeEnum.MessageBoxOk,
                                KomunikatLinia1 = @"Problem podczas kopiowania do katalogu docelowego..",
                                KomunikatLinia2 = ex.Message
                            }
                        }.ShowDialog();
                    }
                }));
            }
        }

        public ICommand _selectedFolderPlay;
        public ICommand SelectedFolderPlay
        {
            get
            {
                // Plays the file at the cursor. The source is reopened and highlighted only when
                // its path differs, so after Pause the same file resumes from its position instead
                // of starting over.
                return _selectedFolderPlay ?? (_selectedFolderPlay = new MvvmCommand(param =>
                    {
                        try
                        {
                            // With an empty list or a cursor out of range, the indexer throws, and
                            // the catch shows the error and sets the cursor back to 0.
                            Uri url = new Uri(SelectedFolderFiles[_currentFilePosition].MediaFile.GetPathFromParent());
                            // A null Source (nothing opened yet) gives null, which never equals
                            // the path, so the first call always opens the file.
                            if (_mediaPlayer.Source?.AbsolutePath != url.AbsolutePath)
                            {
                                _mediaPlayer.Open(url);
                                SelectedFolderFiles[_currentFilePosition].IsPlaying = true;
                            }

                            _mediaPlayer.Play();
                        }
                        catch (Exception ex)
                        {
                            new MvvmMessageBox
                            {
                                ViewModel = new MvvmMessageBoxModel()
                                {
                                    MessageBoxType = MvvmMessageBoxTypeEnum.MessageBoxOk,
                                    KomunikatLinia1 = @"Problem podczas rozpoczynania odtwarzania pliku..",
                                    KomunikatLinia2 = ex.Message
                                }
                            }.ShowDialog();
                            _currentFilePosition = 0;
                        }
                    }));
            }
        }

        private ICommand _selectedFolderPause;
        public ICommand SelectedFolderPause
        {
            get
            {
                return _selectedFolderPause ?? (_selectedFolderPause = new MvvmCommand(param =>
                    {
                        try
                        {
                            // Pause keeps the position. The source stays the same, so a later Play
                            // resumes from there.
                            _mediaPlayer.Pause();
                        }
                        catch (Exception ex)
                        {
                            new MvvmMessageBox
                            {
                                ViewModel = new MvvmMessageBoxModel()
                                {
                                    MessageBoxType = MvvmMessageBoxTypeEnum.MessageBoxOk,
                                    KomunikatLinia1 = @"Problem podczas wstrzymywania odtwarzania pliku..",
                                    KomunikatLinia2 = ex.Message
                                }
                            }.ShowDialog();
                        }
                    }));
            }
        }

        private ICommand _selectedFolderStop;
        public ICommand SelectedFolderStop
        {
            get
            {
                return _selectedFolderStop ?? (_selectedFolderStop = new MvvmCommand(param =>
                    {
                        try
                        {
                            // Stops playback, clears the highlight if the cursor is still in range
                            // and rewinds the cursor, so the next Play starts at the first file.
                            _mediaPlayer.Stop();
                            if (_currentFilePosition < SelectedFolderFiles.Count)
                            {
                                SelectedFolderFiles[_currentFilePosition].IsPlaying = false;
                            }
                            _currentFilePosition = 0;
                        }
                        catch (Exception ex)
                        {
                            new MvvmMessageBox
                            {
                                ViewModel = new MvvmMessageBoxModel()
                                {
                                    MessageBoxType = MvvmMessageBoxTypeEnum.MessageBoxOk,
                                    KomunikatLinia1 = @"Problem podczas wstrzymywania odtwarzania pliku..",
                                    KomunikatLinia2 = ex.Message
                                }
                            }.ShowDialog();
                            _currentFilePosition = 0;
                        }
                    }));
            }
        }

        private ICommand _selectedFolderNext;
        public ICommand SelectedFolderNext
        {
            get
            {
                // Moves to the following file and wraps past the end. With 4 files, index 3
                // becomes 4, which is not below Count, so file 0 plays next.
                return _selectedFolderNext ?? (_selectedFolderNext = new MvvmCommand(param =>
                    {
                        try
                        {
                            _mediaPlayer.Stop();
                            if (_currentFilePosition < SelectedFolderFiles.Count)
                            {
                                SelectedFolderFiles[_currentFilePosition].IsPlaying = false;
                            }
                            _currentFilePosition++;
                            if (_currentFilePosition >= SelectedFolderFiles.Count)
                            {
                                _currentFilePosition = 0;
                            }

                            SelectedFolderPlay.Execute(null);

                        }
                        catch (Exception ex)
                        {
                            new MvvmMessageBox
                            {
                                ViewModel = new MvvmMessageBoxModel()
                                {
                                    MessageBoxType = MvvmMessageBoxTypeEnum.MessageBoxOk,
                                    KomunikatLinia1 = @"Problem podczas wstrzymywania odtwarzania pliku..",
                                    KomunikatLinia2 = ex.Message
                                }
                            }.ShowDialog();
                            _currentFilePosition = 0;
                        }
                    }));
            }
        }

        private ICommand _selectedFolderPrev;
        public ICommand SelectedFolderPrev
        {
            get
            {
                // Moves back one file and wraps from the first to the last: index 0 becomes -1,
                // then Count - 1, which is 4 with 5 files. With an empty list the cursor ends at
                // -1; the play call then fails into its own error box, which sets the cursor back
                // to 0.
                return _selectedFolderPrev ?? (_selectedFolderPrev = new MvvmCommand(param =>
                    {
                        try
                        {
                            _mediaPlayer.Stop();
                            if (_currentFilePosition < SelectedFolderFiles.Count)
                            {
                                SelectedFolderFiles[_currentFilePosition].IsPlaying = false;
                            }
                            _currentFilePosition--;
                            if (_currentFilePosition < 0)
                            {
                                _currentFilePosition = SelectedFolderFiles.Count - 1;
                            }

                            SelectedFolderPlay.Execute(null);

                        }
                        catch (Exception ex)
                        {
                            new MvvmMessageBox
                            {
                                ViewModel = new MvvmMessageBoxModel()
                                {
                                    MessageBoxType = MvvmMessageBoxTypeEnum.MessageBoxOk,
                                    KomunikatLinia1 = @"Problem podczas wstrzymywania odtwarzania pliku..",
                                    KomunikatLinia2 = ex.Message
                                }
                            }.ShowDialog();
                        }
                    }));
            }
        }

        private ICommand _deletePlayList;
        public ICommand DeletePlayList
        {
            get
            {
                // Deletes the selected play list from the database by its Key, then removes the
                // same entry from PlayLists. The database call comes first because after RemoveAt
                // the index points at a different entry.
                return _deletePlayList ?? (_deletePlayList = new MvvmCommand(param =>
                {
                    _dbEntities.DeletePlayList((int)ModelDanych.PlayLists[ModelDanych.SelectedPlayListIndex].Key);
                    ModelDanych.PlayLists.RemoveAt(ModelDanych.SelectedPlayListIndex);
                }));
            }
        }

        private ICommand _addNewPlayList;
        public ICommand AddNewPlayList
        {
            get
            {
                return _addNewPlayList ?? (_addNewPlayList = new MvvmCommand(param =>
                    {
                        // The returned id becomes the entry Key, which other commands read back
                        // with an int cast.
                        var idPlayList = _dbEntities.AddPlayList(ModelDanych.SelectedPlayListText);

                        ModelDanych.PlayLists.Add(new System.Collections.DictionaryEntry() { Key = idPlayList, Value = ModelDanych.SelectedPlayListText });
                        // Clears the typed name and selects the new entry, which is now last: with
                        // 3 lists before, the index becomes 3.
                        ModelDanych.SelectedPlayListText = string.Empty;
                        ModelDanych.SelectedPlayListIndex = ModelDanych.PlayLists.Count - 1;
                    }));
            }
        }

        private ICommand _addFileToPlayList;
        public ICommand AddFileToPlayList
        {
            get
            {
                return _addFileToPlayList ?? (_addFileToPlayList = new MvvmCommand(param =>
                {
                    // A negative index means no play list is selected, so there is nowhere to
                    // store the file and a message is shown instead.
                    if (ModelDanych.SelectedPlayListIndex < 0)
                    {
                        System.Windows.Forms.MessageBox.Show("None play list selected");
                        return;
                    }

                    AddFileToSelectedPlayList(param as SelectedFolderFile);
                }));
            }
        }

        private ICommand _addAllFilesToPlayList;
        public ICommand AddAllFilesToPlayList
        {
            get
            {
                return _addAllFilesToPlayList ?? (_addAllFilesToPlayList = new MvvmCommand(param =>
                    {
                        if (ModelDanych.SelectedPlayListIndex < 0)
                        {
                            System.Windows.Forms.MessageBox.Show("None play list selected");
                            return;
                        }

                        // Each file goes through the same helper, so each gets its own database
                        // row and its own copy in the selected disk.
                        foreach (var file in SelectedFolderFiles)
                        {
                            AddFileToSelectedPlayList(file);
                        }
                    }));
            }
        }
        #endregion

        /// <summary>
        /// Scans the library for .mp3 and .wma files on a pool thread, redraws the tree, then
        /// rebuilds the library database on another pool thread. lineNum records the last step
        /// started, from 1 to 3, and goes into the message of the exception rethrown on failure. A
        /// failure while redrawing reports LineNum=2.
        /// </summary>
        private async Task RefreshLibraryAsync()
        {
            ApplicationStatus = "Wyszukiwanie plików";
            int lineNum = 0;
            try
            {
                lineNum = 1;
                await Task.Run(() =>
                {
                    _fileClass.GetDirTree(ModelDanych.LibraryPath, new[] { ".mp3", ".wma" });
                    ApplicationStatus = "Zakończono wyszukiwanie plików";
                });

                lineNum = 2;
                // Runs between the two background steps, after the first await has resumed,
                // because the tree is drawn from the fresh scan.
                InitializeTreeView();

                lineNum = 3;
                await Task.Run(() =>
                {
                    ApplicationStatus = "Budowanie bazy danych biblioteki";
                    // Uses DirRoot of the same _fileClass that the first step scanned with.
                    _folderDataBase.RefreshDataBase(_fileClass.DirRoot);
                    ApplicationStatus = "Zakończono budowanie bazy danych biblioteki";
                });

                lineNum = 4;
            }
            catch (Exception ex)
            {
                ApplicationStatus = "Błąd odświeżania biblioteki!";
                // Replaces the cause with a plain Exception that carries only its message. The
                // refresh command shows that message.
                throw new Exception(String.Format("Error in RefreshLibraryAsync: LineNum={0} {1}", lineNum, ex.Message));
            }
        }

        /// <summary>
        /// Builds a new list from the direct children of the selected tree node that are
        /// FileElement instances, skipping all other node kinds. With no selection the list becomes
        /// empty. The collection is swapped as a whole, and the playback cursor is left unchanged.
        /// </summary>
        private void OnSelectedFolder()
        {
            ObservableCollection<SelectedFolderFile> selectedFiles = new ObservableCollection<SelectedFolderFile>();
            if (WpfTreeNodeModel.SelectedIPathElement != null)
            {
                foreach (var oNode in WpfTreeNodeModel.SelectedIPathElement.Children)
                {
                    if(oNode is MojeFunkcjeUniwersalneNameSpace.Files.FileElement)
                        selectedFiles.Add(new SelectedFolderFile() { MediaFile = oNode });
                }
            }
            SelectedFolderFiles = selectedFiles;
        }

        /// <summary>
        /// Loads, for each disk, the files of the selected play list. With no selection it passes
        /// id 0.
        /// </summary>
        private void OnSelectedPlayList(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            int id = 0;
            if (ModelDanych.SelectedPlayListIndex > -1)
            {
                id = (int)ModelDanych.PlayLists[ModelDanych.SelectedPlayListIndex].Key;
            }
            foreach (var diskModel in ModelDanych.Disks)
            {
                // Each disk's FilesList is replaced, not merged, and the setter notifies the view.
                diskModel.FilesList = _dbEntities.GetSelectedPlayListFiles(id, diskModel.IdDysku);
            }
        }

        private void InitializeTreeView()
        {
            ApplicationStatus = "Rysowanie drzewa";
            _folderDataBase.InitializeTreeView();
            ApplicationStatus = "Zakończono rysowanie drzewa";
        }

        private string _playerStatus = "Not playing...";
        public string PlayerStatus
        {
            get
            {
                return _playerStatus;
            }
            set
            {
                _playerStatus = value;
                NotifyPropertyChanged("PlayerStatus");
            }
        }

        /// <summary>
        /// Kopiuje wszystkie listy odtwarzania na dysk.
        /// </summary>
        private async Task CopyListToDestination()
        {
            // On a pool thread, runs DelTree on the destination, then creates a subfolder named
            // after each disk's Header and copies that disk's files into it in list order. Each
            // file name gets a counter prefix from FormatIntCounter. fileName and diskName live
            // outside the loop so the error dialog can name the disk and file in progress. The
            // first failure stops all remaining copies.
            await Task.Run(() =>
            {
                string fileName = string.Empty;
                string diskName = string.Empty;
                try
                {
                    ApplicationStatus = @"Czyszczenie katalogu docelowego";
                    MojeFunkcjeUniwersalneNameSpace.FileServiceClass oDelFile = new FileServiceClass();
                    oDelFile.DelTree(ModelDanych.DestinationPath); //Czyszczenie folderu docelowego

                    foreach (DisksModel odysk in ModelDanych.Disks)
                    {
                        diskName = System.IO.Path.Combine(ModelDanych.DestinationPath, odysk.Header);

                        if (!System.IO.Directory.Exists(diskName))
                            System.IO.Directory.CreateDirectory(diskName);

                        int filesTotal = odysk.FilesList.Count;
                        for (int i = 0; i < filesTotal; i++)
                        {
                            ApplicationStatus = String.Format("Dysk {0} Kopiowanie pliku {1} z {2}", odysk.Header, i + 1,
                                filesTotal);

                            var oMediaFile = odysk.FilesList[i].MediaFile as MojeFunkcjeUniwersalneNameSpace.Files.FileElement;
                            // The counter is built from the index and the total. The source path
                            // joins LibraryPath, the file's Path and its Name.
                            fileName = FunkcjeUniwersalne.Instance.FormatIntCounter(i, filesTotal) + "_" + oMediaFile.Name;
                            System.IO.File.Copy(
                                System.IO.Path.Combine(ModelDanych.LibraryPath,
                                    oMediaFile.Path,
                                    oMediaFile.Name),
                                System.IO.Path.Combine(diskName,
                                    fileName));
                        }
                    }
                }
                catch (Exception ex)
                {
                    ApplicationStatus = @"Nie można utworzyć dysku";
                    MojeFunkcjeUniwersalneNameSpace.Potwierdzenie oPotwierdzenie = new MojeFunkcjeUniwersalneNameSpace.Potwierdzenie(MojeFunkcjeUniwersalneNameSpace.KomunikatRodzaj.Blad,
                        String.Format("Nie można utworzyć struktury dysku: {0}, lub skopiować pliku: {1}.", diskName, fileName) + ex.Message);
                    oPotwierdzenie.ShowDialog();
                }
            });

            // Set after the task finishes even when copying failed, since errors are caught inside
            // the task.
            ApplicationStatus = @"Dysk utworzony";
        }

        /// <summary>
        /// Adds a copy of the file instead of the item itself, so the folder list and the disk list
        /// do not share an instance. The copy's IdListyPliki receives the id returned for the new
        /// play list row, and the disk's remove commands use that id. Needs a selected play list
        /// and a valid SelectedDisk index.
        /// </summary>
        private void AddFileToSelectedPlayList(SelectedFolderFile file)
        {
            var copy = file.GetNewInstance();

            copy.IdListyPliki = _dbEntities.AddFileToSelectedPlayList((int)ModelDanych.PlayLists[ModelDanych.SelectedPlayListIndex].Key, ModelDanych.Disks[ModelDanych.SelectedDisk].IdDysku, file.MediaFile.Indeks);

            ModelDanych.Disks[ModelDanych.SelectedDisk].FilesList.Add(copy);
        }
    }
}
