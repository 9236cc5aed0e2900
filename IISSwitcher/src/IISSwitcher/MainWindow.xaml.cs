/*
 * Announces the window's load through the messenger so the view model can start initialising, and
 * keeps text boxes scrolled to their newest line.
 */
using GalaSoft.MvvmLight.Messaging;
using IISSwitcher.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace IISSwitcher
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            Loaded += (sender, args) =>
            {
                Messenger.Default.Send(new NotificationMessage(this, MessagingConstants.OnStartup));
            };

            InitializeComponent();
        }


        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = e.OriginalSource as TextBox;
            // LineCount is -1 until layout is done, so this check avoids scrolling to line -2.
            if (textBox != null && textBox.LineCount > 0)
                textBox.ScrollToLine(textBox.LineCount - 1);
        }
    }
}
