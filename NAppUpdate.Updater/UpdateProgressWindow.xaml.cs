/*
 * Shows update progress in a window whose title-bar system menu is removed once it has loaded. The
 * nested view model raises PropertyChanged on every ProgressValue set, so bound controls refresh.
 * Its MulitLang property builds a MulitLangHelper, which loads the localized strings.
 */
using NAppUpdate.Updater.Helpers;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace NAppUpdate.Updater
{
    /// <summary>
    /// UpdateProgressWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateProgressWindow : Window
    {
        #region Win32 API

        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;
        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        #endregion

        public class UpdateProgressWindowViewModel : INotifyPropertyChanged
        {
            private double progressValue;
            public double ProgressValue
            {
                get => progressValue; set
                {
                    progressValue = value;
                    // Notifies on every set, even when the value is unchanged.
                    this.OnPropertyChanged(nameof(ProgressValue));
                }
            }

            /// <summary>
            /// Each view model constructs its own helper, and each helper reloads all language
            /// dictionaries into the shared static table.
            /// </summary>
            public MulitLangHelper MulitLang { get; set; } = new MulitLangHelper();

            public event PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged(string name)
            {
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }
        }

        public UpdateProgressWindow()
        {
            InitializeComponent();
            // The style change waits for Loaded because the native window handle is not available
            // in the constructor.
            this.Loaded += UpdateProgressWindow_Loaded;
        }

        private void UpdateProgressWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var hwnd = new WindowInteropHelper(this).Handle;
            // Clearing the WS_SYSMENU bit (0x80000) with AND NOT keeps every other style bit, and
            // it removes the system menu along with the title-bar buttons.
            SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
        }
    }
}
