/*
 * A WPF page for editing the note at Utilities.currentNotesIndex in Utilities.listNotes, together
 * with its task list. The constructor copies the note's fields into the text boxes, loads its
 * tasks into the shared Utilities.listTasks, sorts them and binds them to LB_Tasks. Changes to the
 * name, the description, the notepad choice and task state are written back through DataHandler.
 * Task dialogs are modal, and their Closed handlers re-sort, rebind and save. Sorting replaces
 * Utilities.listTasks with a new list, so LB_Tasks.ItemsSource is reset after every OrderList
 * call.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RaltaRo.ListContent;
using System.Windows.Navigation;
using System.Windows.Input;
using System.Windows.Threading;


namespace RaltaRo
{
    /// <summary>
    /// Interaction logic for EditTasks.xaml
    /// </summary>
    public partial class EditTasks : Page
    {
        public EditTasks()
        {
            InitializeComponent();
            MainWindow.UpdateTitle("BELTAZO-NoTas - Edit " + Utilities.listNotes[Utilities.currentNotesIndex].Name + " (" + Utilities.listNotes[Utilities.currentNotesIndex].Type + ")");
            TB_Name.Text = Utilities.listNotes[Utilities.currentNotesIndex].Name;
            TB_description.Text = Utilities.listNotes[Utilities.currentNotesIndex].Description;
            TB_Date.Text = Utilities.listNotes[Utilities.currentNotesIndex].DateString;
            if (Utilities.listNotes[Utilities.currentNotesIndex].NotePad == "")
            { SetPad_btn.Content = "Set Notepad"; }
            else { SetPad_btn.Content = Utilities.listNotes[Utilities.currentNotesIndex].NotePad; }
            // Tasks are loaded by the note's name as it stands in TB_Name, so the name must be
            // filled in before this call.
            Utilities.listTasks = DataHandler.LoadTasks(TB_Name.Text);
            // Sorting comes before binding, so the list box shows the sorted list instead of a
            // list that is about to be replaced.
            OrderList();
            LB_Tasks.ItemsSource = Utilities.listTasks;
        }

        private void Save()
        {
            // Tasks are stored under TB_Name's current text, so the name box has to match the
            // note's stored name when this runs.
            DataHandler.SaveTasks(TB_Name.Text);
        }

        private void OrderList()
        {
            // ToList builds a new list, which leaves any earlier binding on the old one.
            // OrderByDescending is stable: priorities [0, 1, 0] become [1, 0, 0], and the two
            // zeros keep their relative order.
            Utilities.listTasks = Utilities.listTasks.OrderByDescending(o => o.Priority).ToList();
        }

        private void SetPad_btn_Click(object sender, RoutedEventArgs e)
        {
            // The list is rebuilt on each opening, so notepads added through save_btn_Click
            // appear.
            LB_listPads.Items.Clear();
            foreach (NB_Content item in Utilities.listNotePads)
            {
                LB_listPads.Items.Add(item.Name);
            }
            dialog_popup.IsOpen = true;
        }

        private void LB_listPads_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Clearing the items resets the selection to -1 and raises this event, so the guard
            // skips that case.
            if (LB_listPads.SelectedIndex >= 0)
            {
                Utilities.listNotes[Utilities.currentNotesIndex].NotePad = LB_listPads.Items[LB_listPads.SelectedIndex].ToString() ?? "";
                dialog_popup.IsOpen = false;
                SetPad_btn.Content = Utilities.listNotes[Utilities.currentNotesIndex].NotePad;
                DataHandler.Save();
            }
        }

        /// <summary>
        /// The uniqueness check always reads TB_Name, whichever box lost focus, and the description
        /// is saved on every call.
        /// </summary>
        private void TB_Name_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox ctr = sender as TextBox;
            bool canName = true;
            foreach (NotesContent item in Utilities.listNotes)
            {
                // The loop also checks the current note. An unchanged name sets canName to false,
                // and the branch below then shows no error because the text still equals the
                // stored name.
                if (item.Name == TB_Name.Text.Trim()) { canName = false; break; }
            }
            if (canName)
            {
                // The stored data is renamed first, while the note still carries its old name, and
                // only then is the in-memory name changed.
                DataHandler.RenameNotes(Utilities.listNotes[Utilities.currentNotesIndex].Name, TB_Name.Text.Trim());
                Utilities.listNotes[Utilities.currentNotesIndex].Name = TB_Name.Text.Trim();
                TB_Name.Text = Utilities.listNotes[Utilities.currentNotesIndex].Name;
                MainWindow.UpdateTitle("BELTAZO-NoTas - Edit " + Utilities.listNotes[Utilities.currentNotesIndex].Name + " (" + Utilities.listNotes[Utilities.currentNotesIndex].Type + ")");
            }
            else if (ctr.Name == "TB_Name" && ctr.Text != Utilities.listNotes[Utilities.currentNotesIndex].Name)
            {
                TellBox tb = new("This name is already taken", "Error");
                tb.ShowDialog();
                TB_Name.Text = Utilities.listNotes[Utilities.currentNotesIndex].Name;
            }
            Utilities.listNotes[Utilities.currentNotesIndex].Description = TB_description.Text;
            DataHandler.Save();
        }

        private void add_btn_Click(object sender, RoutedEventArgs e)
        {
            add_pad_popup.IsOpen = true;
        }

        private void save_btn_Click(object sender, RoutedEventArgs e)
        {
            // Inserting at index 0 puts the new notepad at the top of the rebuilt list.
            Utilities.listNotePads.Insert(0, new NB_Content() { Name = NotepadName_TB.Text.Trim(), Date = DateTime.Now });
            LB_listPads.Items.Clear();
            foreach (NB_Content item in Utilities.listNotePads)
            {
                LB_listPads.Items.Add(item.Name);
            }
            add_pad_popup.IsOpen = false;
            NotepadName_TB.Text = "";
            DataHandler.Save();
        }

        private void AddTask_Btn_Click(object sender, RoutedEventArgs e)
        {
            TaskDetailWin tDetailsWin = new TaskDetailWin("Add a Task", TB_Name.Text);
            // The handler must be attached before ShowDialog, because ShowDialog blocks until the
            // window has closed.
            tDetailsWin.Closed += new EventHandler(TDWA_Closed);
            tDetailsWin.ShowDialog();
        }

        private void TDWA_Closed(object sender, EventArgs e)
        {
            OrderList();
            Save();
            // The selection is set to 0, then the source is set to null and back to the sorted
            // list, so the list box shows the new list object.
            LB_Tasks.SelectedIndex = 0;
            LB_Tasks.ItemsSource = null;
            LB_Tasks.ItemsSource = Utilities.listTasks;
        }

        private void TDWE_Closed(object sender, EventArgs e)
        {
            Console.WriteLine(Utilities.listTasks.Count + " C");
            // IsDone of the first task is read before the rebind and written back after it, on the
            // same task object.
            bool check = false;
            if (Utilities.listTasks.Count >= 1)
            {
                check = Utilities.listTasks[0].IsDone;
            }
            LB_Tasks.SelectedIndex = 0;
            LB_Tasks.ItemsSource = null;
            LB_Tasks.ItemsSource = Utilities.listTasks;
            if (Utilities.listTasks.Count >= 1)
            {
                Utilities.listTasks[0].IsDone = check; //to keep checkbox check 
            }
            // Sorting happens after the restore, so a state changed in the dialog decides the
            // task's new position.
            OrderList();
            LB_Tasks.ItemsSource = null;
            LB_Tasks.ItemsSource = Utilities.listTasks;
            Save();
        }

        private void CHB_Done_Click(object sender, RoutedEventArgs e)
        {
            // The task is the clicked check box's own row, whichever row is selected.
            TaskContent task = (TaskContent)((CheckBox)sender).DataContext;
            if ((sender as CheckBox).IsChecked == true)
            {
                task.IsDone = true;
                // A finished task gets priority 0 and sinks below every task with a positive
                // priority. Unchecking always sets priority 1, not the priority the task had
                // before.
                task.Priority = 0;
                Save();
            }
            else
            {
                // Every call comes from a row's check box, so this count is at least 1 whenever a
                // task exists.
                if (Utilities.listTasks.Count >= 1)
                {
                    task.IsDone = false;
                    task.Priority = 1;
                }
                Save();
            }
            OrderList();
            LB_Tasks.ItemsSource = null;
            LB_Tasks.ItemsSource = Utilities.listTasks;
        }

        /// <summary>
        /// The row's button and check box take the click, so the row under the mouse is selected
        /// here first: the button's handler works on LB_Tasks.SelectedIndex.
        /// </summary>
        private void LB_Tasks_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ItemsControl.ContainerFromElement(LB_Tasks, (DependencyObject)e.OriginalSource) is ListBoxItem row)
            {
                row.IsSelected = true;
            }
        }

        private void Click_Btn_Click(object sender, RoutedEventArgs e)
        {
            if (LB_Tasks.SelectedIndex >= 0)
            {
                // The selected index is valid in Utilities.listTasks because LB_Tasks is bound to
                // that list in the same order.
                TaskDetailWin tDetailsWin = new(Utilities.listTasks[LB_Tasks.SelectedIndex].Task + " - Details", TB_Name.Text, LB_Tasks.SelectedIndex);
                tDetailsWin.Closed += new EventHandler(TDWE_Closed);
                tDetailsWin.ShowDialog();
            }
        }

        private void Delete_Btn_Click(object sender, RoutedEventArgs e)
        {
            // The dialog receives the note's index along with the message and title.
            TellBox tb = new("Are you sure you want to delete this note?\r\nThis cannot be undone!\r\nDo you want to continue?", "Delete " + Utilities.listNotes[Utilities.currentNotesIndex].Name, Visibility.Visible, 2, Utilities.currentNotesIndex);
            // Closed runs after the dialog shuts and decides whether the page should leave.
            tb.Closed += new EventHandler(Closed);
            tb.ShowDialog();
        }

        private void Closed(object sender, EventArgs e)
        {
            // The handler runs however the dialog closes. No note at the current index, or one whose
            // name no longer matches the text box, means this list was deleted, so the page returns
            // to Notes.xaml.
            if (Utilities.currentNotesIndex >= Utilities.listNotes.Count || Utilities.listNotes[Utilities.currentNotesIndex].Name != TB_Name.Text) { NavigationService.GetNavigationService(this).Navigate(new Uri("Notes.xaml", UriKind.RelativeOrAbsolute)); }
        }
    }
}
