/*
 * Shows the shared note list in a ListBox, lets the user filter it by notepad and by note type,
 * and creates, opens and groups notes. Creating a note inserts it at the front of
 * Utilities.listNotes, creates its folder and file through DataHandler, saves, sets
 * currentNotesIndex to 0 and navigates to the editor page for its type. Opening a note finds its
 * index in the same list and navigates the same way. LB_NB starts with "All" at index 0, followed
 * by the notepad names in listNotePads order, so notepad i sits at LB_NB index i + 1. Filtering
 * swaps LB_Notes.ItemsSource between listNotes and the two private lists.
 */
using ColorCode;
using ColorCode.Common;
using Markdig;
using Markdown.ColorCode;
using Microsoft.Win32;
using ProcessThread = System.Diagnostics.ProcessThread;
using Rect = System.Windows.Rect;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Navigation;
using System.Windows.Threading;
using static System.Collections.Specialized.BitVector32;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using static System.Xml.Schema.XmlSchemaInference;
using RaltaRo.ListContent;
using static RaltaRo.MainWindow;
using static System.Environment;
using static RaltaRo.Utilities;

namespace RaltaRo
{
    /// <summary>
    /// Interaktionslogik für Notes.xaml
    /// </summary>
    public partial class Notes : System.Windows.Controls.Page
    {
        /// <summary>
        /// Holds the notes of the selected notepad, or the type-filtered notes when "All" is
        /// selected. It is cleared and refilled in place rather than replaced.
        /// </summary>
        private List<ListContent.NotesContent> sortedList = new List<ListContent.NotesContent>();
        /// <summary>
        /// Holds the subset of sortedList that passes the type filter while a notepad is selected.
        /// It is reused by clearing, like sortedList.
        /// </summary>
        private List<ListContent.NotesContent> sortList = new List<ListContent.NotesContent>();

        /// <summary>
        /// Picks the ListBox style and item template from the saved IsGridView setting, then fills
        /// LB_NB and shows the unfiltered note list.
        /// </summary>
        public Notes()
        {
            InitializeComponent();

            MainWindow.UpdateTitle("BELTAZO-NoTas");


            if (Properties.Settings.Default.IsGridView)
            {
                LB_Notes.Style = (Style)Application.Current.Resources["LB_horizontal"];
                LB_Notes.ItemTemplate = (DataTemplate)Resources["GridView_DT"];
            }
            else
            {
                LB_Notes.Style = (Style)Application.Current.Resources["LB_vertical"];
                LB_Notes.ItemTemplate = (DataTemplate)Resources["ListView_DT"];
            }

            RB_All.IsChecked = true;
            // "All" goes in first so that LB_NB index 0 never names a notepad, which offsets every
            // notepad index by one.
            LB_NB.Items.Add("All");
            LB_NB.SelectedIndex = 0;
            // With "All" selected, the shared list itself is the source, so no copy is kept.
            LB_Notes.ItemsSource = Utilities.listNotes;
            foreach (NB_Content notepads in Utilities.listNotePads)
            {
                LB_NB.Items.Add(notepads.Name);
            }
        }

        #region Events
        private void Create_btn_Click(object sender, RoutedEventArgs e)
        {
            dialog_popup.IsOpen = true;
        }
        /// <summary>
        /// Creates a task note named by CheckName and opens it in the task editor. The steps run in
        /// order: insert at index 0, create its storage, save, then set currentNotesIndex to 0,
        /// which is where the note was inserted, before navigating.
        /// </summary>
        private void todo_btn_Click(object sender, RoutedEventArgs e)
        {
            string name = CheckName();
            listNotes.Insert(0, new NotesContent()
            {
                Name = name,
                Date = DateTime.Now,
                DateString = System.DateTime.Now.ToShortDateString(),
                Type = NoteTypes.Tasks,
            });

            DataHandler.CreateNoteFolderFile(name, NoteTypes.Tasks);

            DataHandler.Save();

            currentNotesIndex = 0;

            NavigationService.GetNavigationService(this).Navigate(new Uri("EditTasks.xaml", UriKind.RelativeOrAbsolute));

        }
        private void text_btn_Click(object sender, RoutedEventArgs e)
        {
            string name = CheckName();
            Utilities.listNotes.Insert(0, new NotesContent()
            {
                Name = name,
                Date = DateTime.Now,
                DateString = System.DateTime.Now.ToShortDateString(),
                Type = NoteTypes.Text
            });


            DataHandler.CreateNoteFolderFile(name, NoteTypes.Text);

            DataHandler.Save();

            currentNotesIndex = 0;

            NavigationService.GetNavigationService(this).Navigate(new Uri("EditText.xaml", UriKind.RelativeOrAbsolute));
        }
        /// <summary>
        /// Runs the same sequence for a drawing note and ends in EditDrawing.xaml.
        /// </summary>
        private void draw_btn_Click(object sender, RoutedEventArgs e)
        {
            string name = CheckName();
            Utilities.listNotes.Insert(0, new NotesContent()
            {
                Name = name,
                Date = DateTime.Now,
                DateString = System.DateTime.Now.ToShortDateString(),
                Type = NoteTypes.Draw,
            });

            DataHandler.CreateNoteFolderFile(name, NoteTypes.Draw);

            DataHandler.Save();

            currentNotesIndex = 0;
            NavigationService.GetNavigationService(this).Navigate(new Uri("EditDrawing.xaml", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Builds a default name of the form "Unknown" plus a number. Only the first note whose
        /// name contains "Unknown" and whose text after its first 7 characters parses as an integer
        /// is used. For example, "Unknown4" gives "Unknown5".
        /// </summary>
        private string CheckName()
        {
            string name = "Unknown";
            int newnumber = 1;
            foreach (var note in Utilities.listNotes)
            {
                // Contains guarantees at least 7 characters, so Substring(7) stays in range. The
                // match is not anchored: "MyUnknown3" yields "wn3", which fails to parse and is
                // skipped, and a bare "Unknown" yields an empty string, which also fails.
                if (note.Name.Contains("Unknown") && int.TryParse(note.Name.Substring(7), out int number))
                {
                    newnumber = number + 1;
                    break;
                }
            }
            // The fallback below adds its digits after this number.
            name = name + newnumber.ToString();

            if (CheckNameAvailable(name))
            {
                return name;
            }
            else
            {
                // Fallback when the name is taken: the note count and the first number from 1 that
                // gives a free name are appended. For example, "Unknown5" with 9 notes gives
                // "Unknown591".
                int suffix = 1;
                while (!CheckNameAvailable(name + Utilities.listNotes.Count.ToString() + suffix.ToString())) suffix++;
                return name + Utilities.listNotes.Count.ToString() + suffix.ToString();
            }
        }

        /// <summary>
        /// Compares each note name exactly and case-sensitively, and returns true for an empty
        /// list.
        /// </summary>
        private bool CheckNameAvailable(string name)
        {
            foreach (var note in Utilities.listNotes)
            {
                if (note.Name == name)
                {
                    return false;
                }
            }
            return true;

        }

        private void Create_btn_MouseEnter(object sender, MouseEventArgs e)
        {
            Create_popup.IsOpen = true;

        }
        /// <summary>
        /// Closes the popup only once the pointer is over neither the button nor the popup, so
        /// moving from the button into the popup keeps it open.
        /// </summary>
        private void Create_popup_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!Create_btn.IsMouseOver && !Create_popup.IsMouseOver)
                Create_popup.IsOpen = false;

        }
        #endregion
        #region Sort and View
        /// <summary>
        /// Shows the notes of the selected notepad, matched by comparing each note's NotePad with
        /// the selected item's text. Index 0 ("All") and -1 (no selection, as after Items.Clear)
        /// show the whole shared list instead.
        /// </summary>
        private void LB_NB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Checking RB_All resets the type filter on every notepad change, so the test below is
            // true when reached.
            RB_All.IsChecked = true;

            if (LB_NB.SelectedIndex > 0)
            {
                if (RB_All.IsChecked == true)
                {
                    sortedList.Clear();
                    foreach (var note in Utilities.listNotes)
                    {
                        if (note.NotePad == LB_NB.Items[LB_NB.SelectedIndex].ToString())
                        {
                            sortedList.Add(note);
                        }
                    }
                    // Clearing ItemsSource first forces the ListBox to rebuild. sortedList is the
                    // same instance every time, and assigning an unchanged reference to a
                    // dependency property raises no change.
                    LB_Notes.ItemsSource = null;
                    LB_Notes.ItemsSource = sortedList;
                }
            }
            else
            {

                LB_Notes.ItemsSource = null;
                LB_Notes.ItemsSource = Utilities.listNotes;
            }
        }

        /// <summary>
        /// Applies the type filter from whichever of the four radio buttons is checked. With a
        /// notepad selected, it narrows sortedList into sortList, and RB_All keeps the notes of
        /// that notepad. With "All" selected, it filters the whole shared list into sortedList.
        /// </summary>
        private void RB_All_Checked(object sender, RoutedEventArgs e)
        {

            if (LB_NB.SelectedIndex != 0)
            {
                sortList.Clear();
                foreach (var note in sortedList)
                {
                    if (RB_All.IsChecked == true && note.NotePad == LB_NB.Items[LB_NB.SelectedIndex].ToString())
                    {
                        sortList.Add(note);
                        Console.WriteLine("hilfe 1");
                    }
                    if (RB_Tasks.IsChecked == true && note.Type == NoteTypes.Tasks)
                    {
                        sortList.Add(note);
                    }
                    if (RB_Text.IsChecked == true && note.Type == NoteTypes.Text)
                    {
                        sortList.Add(note);
                    }
                    if (RB_Draw.IsChecked == true && note.Type == NoteTypes.Draw)
                    {
                        sortList.Add(note);
                    }
                    LB_Notes.ItemsSource = null;
                    LB_Notes.ItemsSource = sortList;
                }
            }
            else
            {
                sortedList.Clear();
                foreach (var note in Utilities.listNotes)
                {
                    if (RB_All.IsChecked == true)
                    {
                        sortedList.Add(note);
                        Console.WriteLine("hilfe 2");
                    }
                    if (RB_Tasks.IsChecked == true && note.Type == NoteTypes.Tasks)
                    {
                        sortedList.Add(note);
                    }
                    if (RB_Text.IsChecked == true && note.Type == NoteTypes.Text)
                    {
                        sortedList.Add(note);
                    }
                    if (RB_Draw.IsChecked == true && note.Type == NoteTypes.Draw)
                    {
                        sortedList.Add(note);
                    }
                }
                LB_Notes.ItemsSource = null;
                LB_Notes.ItemsSource = sortedList;
            }

        }

        private void RB_All_Unchecked(object sender, RoutedEventArgs e)
        {

        }
        #endregion

        private void LB_Notes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // LB_Notes may show a filtered list, so the selected note is looked up in listNotes.
            currentNotesIndex = Utilities.listNotes.IndexOf((NotesContent)LB_Notes.SelectedItem);

            // The note's Type picks the editor page, and CreateNoteFolderFile is called for the
            // existing note before navigating, as on creation. A type other than the three shown
            // leaves the page where it is.
            if (Utilities.listNotes[currentNotesIndex].Type == NoteTypes.Tasks)
            {
                DataHandler.CreateNoteFolderFile(Utilities.listNotes[currentNotesIndex].Name, Utilities.listNotes[currentNotesIndex].Type);
                NavigationService.GetNavigationService(this).Navigate(new Uri("EditTasks.xaml", UriKind.RelativeOrAbsolute));
            }
            else if (Utilities.listNotes[currentNotesIndex].Type == NoteTypes.Text)
            {
                DataHandler.CreateNoteFolderFile(Utilities.listNotes[currentNotesIndex].Name, Utilities.listNotes[currentNotesIndex].Type);
                NavigationService.GetNavigationService(this).Navigate(new Uri("EditText.xaml", UriKind.RelativeOrAbsolute));
            }
            else if (Utilities.listNotes[currentNotesIndex].Type == NoteTypes.Draw)
            {
                DataHandler.CreateNoteFolderFile(Utilities.listNotes[currentNotesIndex].Name, Utilities.listNotes[currentNotesIndex].Type);
                NavigationService.GetNavigationService(this).Navigate(new Uri("EditDrawing.xaml", UriKind.RelativeOrAbsolute));
            }
        }

        #region NotePadsEditer

        private void add_btn_Click(object sender, RoutedEventArgs e)
        {
            add_pad_popup.IsOpen = true;
        }
        /// <summary>
        /// Inserts the typed name as a new notepad at the front of listNotePads, rebuilds LB_NB so
        /// the notepad appears at index 1, clears the text box and saves. The name is taken as
        /// typed, with no empty or duplicate check here.
        /// </summary>
        private void save_btn_Click(object sender, RoutedEventArgs e)
        {
            Utilities.listNotePads.Insert(0, new NB_Content()
            {
                Name = NotepadName_TB.Text,
                Date = DateTime.Now,
            });
            // RB_All is checked before the list is cleared, as in TB_Closed, so that RB_All_Checked
            // never runs without a selected notepad.
            RB_All.IsChecked = true;
            LB_NB.Items.Clear();
            LB_NB.Items.Add("All");
            LB_NB.SelectedIndex = 0;
            foreach (NB_Content notepads in Utilities.listNotePads)
            {
                LB_NB.Items.Add(notepads.Name);
            }
            add_pad_popup.IsOpen = false;
            NotepadName_TB.Text = "";
            DataHandler.Save();
        }


        private void DeleteNB_MI_Click(object sender, RoutedEventArgs e)
        {

            // Index 0 is "All" and -1 is no selection, so only a real notepad passes. LB_NB index
            // n maps to listNotePads[n - 1]; for example, index 2 names listNotePads[1].
            if (LB_NB.Items.Count > 1 && LB_NB.SelectedIndex >= 1)
            {
                TellBox tb = new TellBox("Deleting this notepad will eventually cause notes to lose their association. This could result in data loss.\r\nDo you want to continue?", $"Delete {Utilities.listNotePads[LB_NB.SelectedIndex - 1].Name}", System.Windows.Visibility.Visible, 1, LB_NB.SelectedIndex - 1);
                // Closed is subscribed before ShowDialog, which blocks until the dialog closes, so
                // LB_NB is rebuilt from listNotePads afterwards whatever the dialog did.
                tb.Closed += TB_Closed;
                tb.ShowDialog();
            }
        }
        #endregion
        /// <summary>
        /// Rebuilds LB_NB from the current listNotePads after the delete dialog closes and returns
        /// the selection to "All".
        /// </summary>
        private void TB_Closed(object sender, EventArgs e)
        {
            RB_All.IsChecked = true;
            LB_NB.Items.Clear();
            LB_NB.Items.Add("All");
            LB_NB.SelectedIndex = 0;
            foreach (NB_Content notepads in Utilities.listNotePads)
            {
                LB_NB.Items.Add(notepads.Name);
            }
        }
    }
}
