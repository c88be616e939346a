/*
 * Runs the settings page, which shows one of three panels (customization, data, info) and gives
 * the matching tab button the window glass brush. The constructor opens on the customization panel
 * and restores the mode combo box and the view check box from Properties.Settings.Default. It also
 * fills the info labels with fixed texts, the version and system details. Each settings handler
 * writes its change straight back to the user settings and calls Save. A mode change then also
 * calls App.ApplyMode. The help buttons either open web addresses through the shell or show a
 * changelog window.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RaltaRo
{
    /// <summary>
    /// Interaktionslogik für Settings.xaml
    /// </summary>
    public partial class Settings : Page
    {
        /// <summary>
        /// Fixed texts for the info panel, copied into the labels once in the constructor.
        /// Assigning these public fields later does not change what the labels show.
        /// </summary>
        public string about = "BELTAZO-NoTas ist eine leistungsstarke, modern gestalltete Notiz-App mit vielen Funktionen zur Organisation von Projekten und Notizen. Effizientes Verwalten von Gedanken und Ideen.\nMehr Informationen finden Sie auf der Website.";
        public string lizenz = "Dieses Produkt wurde von PrileZo zur Verfügen gestellt. Nutzung nur für private Zwecke, kein Verleih oder weiterverkauf oder ähnliches! \nSiehe Lizenz Informationen. \n© - 2023 by PrileZo, All rights reserved!\n";

        public Settings()
        {
            InitializeComponent();
            MainWindow.UpdateTitle("BELTAZO-NoTas - Settings");

            // Opens on the customization panel, in the same state that customi_btn_Click produces.
            SP_Custom.Visibility = Visibility.Visible;
            SP_Data.Visibility = Visibility.Hidden;
            SP_IH.Visibility = Visibility.Hidden;

            customi_btn.Background = SystemParameters.WindowGlassBrush;
            data_btn.Background = Brushes.Transparent;
            ih_btn.Background = Brushes.Transparent;


            // System mode takes precedence over DarkMode and maps to index 2. Otherwise dark maps
            // to 1 and light to 0. CB_Mode_SelectionChanged writes this same mapping back.
            if (Properties.Settings.Default.IsSystemMode) CB_Mode.SelectedIndex = 2;
            else
            {
                if (Properties.Settings.Default.DarkMode) CB_Mode.SelectedIndex = 1;
                else CB_Mode.SelectedIndex = 0;
            }

            // The check box shows the inverse of IsGridView: it is checked when grid view is off.
            if (Properties.Settings.Default.IsGridView) CHB_cv.IsChecked = false;
            else CHB_cv.IsChecked = true;

            //__Version and Texts__//
            LBL_About_Text.Text = about;
            LBL_Lizenz_Text.Text = lizenz;
            // The CPU label holds three lines: processor name, thread count and RAM size, each
            // from SystemInfo.
            LBL_Version.Content = $"Version: {Utilities.Version}";
            LBL_OS_Name.Content = $"Operatingsystem: {SystemInfo.GetOperatingSystemInfo()}";
            LBL_CPU_Name.Content = $"Processor: {SystemInfo.GetCpuName()}\nThreads: {SystemInfo.GetCpuThreads()}\nRAM: {SystemInfo.GetRamSize()}";
        }



        /// <summary>
        /// Page navigation
        /// </summary>
        private void customi_btn_Click(object sender, RoutedEventArgs e)
        {
            // Each of the three tab handlers shows exactly one panel and hides the other two. It
            // moves the glass-brush highlight to its own button, so only one tab looks active.
            SP_Custom.Visibility = Visibility.Visible;
            SP_Data.Visibility = Visibility.Hidden;
            SP_IH.Visibility = Visibility.Hidden;

            customi_btn.Background = SystemParameters.WindowGlassBrush;
            data_btn.Background = Brushes.Transparent;
            ih_btn.Background = Brushes.Transparent;

        }

        private void data_btn_Click(object sender, RoutedEventArgs e)
        {
            SP_Custom.Visibility = Visibility.Hidden;
            SP_Data.Visibility = Visibility.Visible;
            SP_IH.Visibility = Visibility.Hidden;

            customi_btn.Background = Brushes.Transparent;
            data_btn.Background = SystemParameters.WindowGlassBrush;
            ih_btn.Background = Brushes.Transparent;
        }

        private void ih_btn_Click(object sender, RoutedEventArgs e)
        {
            SP_Custom.Visibility = Visibility.Hidden;
            SP_Data.Visibility = Visibility.Hidden;
            SP_IH.Visibility = Visibility.Visible;

            customi_btn.Background = Brushes.Transparent;
            data_btn.Background = Brushes.Transparent;
            ih_btn.Background = SystemParameters.WindowGlassBrush;
        }

        /// <summary>
        /// Settings
        /// </summary>
        private void CHB_cv_Click(object sender, RoutedEventArgs e)
        {

            // IsChecked is a nullable bool, so only true counts as checked; false or null stores
            // IsGridView = true. Save persists the choice at once.
            if (CHB_cv.IsChecked == true)
            {
                Properties.Settings.Default.IsGridView = false;
            }
            else
            {
                Properties.Settings.Default.IsGridView = true;
            }

            Properties.Settings.Default.Save();
        }


        private void H_Ud_BTN_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute hands the address to the shell, which opens it in the default
            // browser instead of starting it as an executable. The other link buttons use the same
            // pattern.
            Process.Start(new ProcessStartInfo
            {
                FileName = "https://notes-app.example/licens_privacy_info.html",
                UseShellExecute = true
            });
        }

        private void H_DS_BTN_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = "https://notes-app.example",
                UseShellExecute = true
            });
        }

        private void H_LI_BTN_Click(object sender, RoutedEventArgs e)
        {
            // Each click opens a new modeless window; the page keeps no reference to it.
            ChangeLogWin win = new ChangeLogWin();
            win.Show();
        }

        private void H_HO_RM_BTN_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = "https://forms.office.com/r/FORM_ID_PLACEHOLDER",
                UseShellExecute = true
            });
        }

        private void IP_BTN_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = "https://notes-app.example/imprint.html",
                UseShellExecute = true
            });
        }

        private void CB_Mode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 stores light (both flags false), 1 stores dark, and 2 stores system mode.
            // Any other index, such as -1 when nothing is selected, saves nothing.
            switch (CB_Mode.SelectedIndex)
            {
                case 0:
                    Properties.Settings.Default.IsSystemMode = false;
                    Properties.Settings.Default.DarkMode = false;
                    Properties.Settings.Default.Save();
                    break;
                case 1:
                    Properties.Settings.Default.IsSystemMode = false;
                    Properties.Settings.Default.DarkMode = true;
                    Properties.Settings.Default.Save();
                    break;
                case 2:
                    Properties.Settings.Default.IsSystemMode = true;
                    // In system mode DarkMode takes a copy of the system's dark-mode state at the
                    // moment of selection.
                    Properties.Settings.Default.DarkMode = Utilities.IsDarkModeEnabled;
                    Properties.Settings.Default.Save();
                    break;
            }
            // Runs after every selection change, including an index no case matched.
            App.ApplyMode();
        }
    }
}
