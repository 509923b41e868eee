/*
 * Wraps an IPathElement tree as bindable nodes that contain only directories. Selecting any node
 * stores its element in a static slot shared by all nodes and then calls the shared callback.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using MojeFunkcjeUniwersalneNameSpace.Files;
using MVVMClasses;

namespace FolderTreeView
{
    /// <summary>
    /// Węzeł drzewa katalogów nad elementem IPathElement (w drzewie tylko katalogi)
    /// </summary>
    public class WpfTreeNodeModel : ModelBase
    {
        private bool _isSelected;

        /// <summary>
        /// Element zaznaczonego węzła
        /// </summary>
        public static IPathElement SelectedIPathElement { get; set; }

        /// <summary>
        /// Wywoływane po zaznaczeniu węzła
        /// </summary>
        public static Action OnSelectedItemChanged { get; set; }

        public WpfTreeNodeModel(IPathElement element)
        {
            Element = element;
            // The constructor recurses through the whole subtree, so the nodes are a snapshot:
            // children added to the element later do not appear.
            Children = new ObservableCollection<WpfTreeNodeModel>(element.Children.Where(e => !(e is FileElement)).Select(e => new WpfTreeNodeModel(e)));
        }

        public IPathElement Element { get; }

        public string Name
        {
            get { return Element.Name; }
        }

        public ObservableCollection<WpfTreeNodeModel> Children { get; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
                // Deselecting a node leaves SelectedIPathElement unchanged. The element is stored
                // before the callback runs, so the handler can read it.
                if (value)
                {
                    SelectedIPathElement = Element;
                    OnSelectedItemChanged?.Invoke();
                }
            }
        }
    }
}
