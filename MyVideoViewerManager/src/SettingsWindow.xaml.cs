/*
 * Edits user settings and the chosen language. On load the saved values are copied into a separate
 * Settings instance bound to the grid, and the language list from the business layer is shown with
 * the saved abbreviation preselected when it matches one. Saving copies the edited values back to
 * Settings.Default and persists them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MyVideoViewerLibrary;
using MyVideoViewerManager.Properties;
using Settings = MyVideoViewerManager.Properties.Settings;


namespace MyVideoViewerManager
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        Settings settings;
        MyVideoViewerManagerBusiness bl;

        public SettingsWindow()
        {
            InitializeComponent();
            saveSettingsButton.Click += new RoutedEventHandler(saveSettingsButton_Click);
            cancelButton.Click += new RoutedEventHandler(cancelButton_Click);
            // Bindings write to this instance, so Settings.Default is untouched until save; cancel
            // simply discards it.
            settings = new Settings();
            bl = new MyVideoViewerManagerBusiness();
            this.Loaded += new RoutedEventHandler(SettingsWindow_Loaded);
        }

        void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        void SettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            settings.EpisodeSearchString = Settings.Default.EpisodeSearchString;
            settings.RenameFile = Settings.Default.RenameFile;
            settings.RenameFormat = Settings.Default.RenameFormat;
            settings.MoveFile = Settings.Default.MoveFile;
            settingsGrid.DataContext = settings;

            List<Language> languages = bl.GetLanguages();
            languageListBox.ItemsSource = languages;
            if (!String.IsNullOrEmpty(Settings.Default.ChosenLanguage))
            {
                // A saved abbreviation with no matching language leaves nothing selected.
                Language l = languages.Where(x => x.Abbreviation == Settings.Default.ChosenLanguage).FirstOrDefault();
                if (l != null) languageListBox.SelectedItem = l;
            }
        }

        void saveSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            Language l = languageListBox.SelectedItem as Language;
            // Without a selected language the click does nothing and the window stays open, so no
            // setting is saved.
            if (l != null)
            {
                Settings.Default.ChosenLanguage = l.Abbreviation;
                Settings.Default.EpisodeSearchString = settings.EpisodeSearchString;
                Settings.Default.RenameFile = settings.RenameFile;
                Settings.Default.RenameFormat = settings.RenameFormat;
                Settings.Default.MoveFile = settings.MoveFile;
                Settings.Default.Save();
                Close();
            }
        }
    }
}
