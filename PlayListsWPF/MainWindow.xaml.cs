using System.Windows;

namespace PlayListsWPF
{
    /// <summary>
    /// Okno główne; jego model widoku to MainViewModel
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // InitializeComponent loads the XAML layout and must run before any named element is
            // used.
            InitializeComponent();
        }
    }
}
