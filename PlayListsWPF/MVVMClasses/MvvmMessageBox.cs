/*
 * Builds a small dialog in code. Assigning ViewModel replaces the whole content with two text
 * lines and either an OK button or Yes and No buttons, each of which sets DialogResult.
 */
using System.Windows;
using System.Windows.Controls;

namespace MVVMClasses
{
    public enum MvvmMessageBoxTypeEnum
    {
        MessageBoxOk,
        MessageBoxYesNo
    }

    /// <summary>
    /// Treść okna komunikatu
    /// </summary>
    public class MvvmMessageBoxModel
    {
        public MvvmMessageBoxTypeEnum MessageBoxType { get; set; }

        public string KomunikatLinia1 { get; set; }

        public string KomunikatLinia2 { get; set; }
    }

    /// <summary>
    /// Okno komunikatu: OK albo Tak / Nie; DialogResult true po OK lub Tak
    /// </summary>
    public class MvvmMessageBox : Window
    {
        private MvvmMessageBoxModel _viewModel;

        public MvvmMessageBox()
        {
            Title = "PlayLists";
            // The window sizes itself to its content, which is only set once ViewModel is
            // assigned.
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        public MvvmMessageBoxModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                StackPanel przyciski = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
                // Any type other than MessageBoxYesNo gets the single OK button. The model must
                // not be null, because its type is read here.
                if (value.MessageBoxType == MvvmMessageBoxTypeEnum.MessageBoxYesNo)
                {
                    przyciski.Children.Add(Przycisk("Tak", true));
                    przyciski.Children.Add(Przycisk("Nie", false));
                }
                else
                {
                    przyciski.Children.Add(Przycisk("OK", true));
                }
                StackPanel okno = new StackPanel() { Margin = new Thickness(10) };
                okno.Children.Add(new TextBlock() { Text = value.KomunikatLinia1 });
                okno.Children.Add(new TextBlock() { Text = value.KomunikatLinia2 });
                okno.Children.Add(przyciski);
                Content = okno;
            }
        }

        private Button Przycisk(string tekst, bool wynik)
        {
            Button przycisk = new Button() { Content = tekst, MinWidth = 75, Margin = new Thickness(5) };
            // Setting DialogResult closes a window shown with ShowDialog and becomes its return
            // value; closing through the title bar instead returns false.
            przycisk.Click += (s, e) => DialogResult = wynik;
            return przycisk;
        }
    }
}
