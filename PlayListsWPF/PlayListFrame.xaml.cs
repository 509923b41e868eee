/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace PlayListsWPF
{
    public partial class PlayListFrame : UserControl
    {
        public PlayListFrame()
        {
            InitializeComponent();

        }
    }
}
