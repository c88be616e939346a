/*
 * Code-behind for a drawing-note editor page: the constructor fills the name, date and notepad
 * fields from the current note, then loads its saved strokes into the ink canvas and sets up one
 * shared DrawingAttributes object as the pen. Tool, colour, size and highlighter controls change
 * that one object in place, and the tool buttons switch the canvas editing mode and show only the
 * panels that mode uses. Strokes are written back to a per-note file whenever the canvas loses
 * focus. Name, notepad and delete actions go through the shared Utilities note list and
 * DataHandler.Save, and a completed delete sends the page back to the notes list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Navigation;
using RaltaRo.ListContent;

namespace RaltaRo
{
    /// <summary>
    /// Interaction logic for EditDrawing.xaml
    /// </summary>
    public partial class EditDrawing : Page
    {
        /// <summary>
        /// The single pen object shared with the canvas; colour, size and highlighter handlers
        /// change its properties and never replace it.
        /// </summary>
        DrawingAttributes da = new DrawingAttributes();
        /// <summary>
        /// Palette shown in LB_Colors; list positions match LB_Colors indexes, so index 12 is
        /// Colors.Black, and colorAdd_Btn_Click appends to it.
        /// </summary>
        List<ColorListProps> colors = new()
        {
            new ColorListProps {Color = Colors.White},
            new ColorListProps {Color = Color.FromRgb(244,67,54)},
            new ColorListProps {Color = Color.FromRgb(255,152,0)},
            new ColorListProps {Color = Color.FromRgb(255,235,59)},
            new ColorListProps {Color = Color.FromRgb(76,175,80)},
            new ColorListProps {Color = Color.FromRgb(0,150,136)},
            new ColorListProps {Color = Color.FromRgb(33,150,243)},
            new ColorListProps {Color = Color.FromRgb(63,81,181)},
            new ColorListProps {Color = Color.FromRgb(156,39,176)},
            new ColorListProps {Color = Color.FromRgb(96,125,139)},
            new ColorListProps {Color = Color.FromRgb(158,158,158)},
            new ColorListProps {Color = Color.FromRgb(70,70,70)},
            new ColorListProps {Color = Colors.Black},
           
        };

        public EditDrawing()
        {
            InitializeComponent();
            // Each field is read from the note at currentNotesIndex, so that index must point at
            // an existing note before the page is built.
            MainWindow.UpdateTitle("BELTAZO-NoTas - Edit " + Utilities.listNotes[Utilities.currentNotesIndex].Name + " (" + Utilities.listNotes[Utilities.currentNotesIndex].Type.ToString() + ")");
            TB_Name.Text = Utilities.listNotes[Utilities.currentNotesIndex].Name;
            TB_Date.Text = Utilities.listNotes[Utilities.currentNotesIndex].DateString;
            if (Utilities.listNotes[Utilities.currentNotesIndex].NotePad == "")
            {
                SetPad_btn.Content = "Set Notepad";
            }
            else
            {
                SetPad_btn.Content = Utilities.listNotes[Utilities.currentNotesIndex].NotePad;
            }

            // Pen sizes offered in both size boxes; typed values outside this list are also
            // accepted by the TextChanged handlers.
            CB_Height.ItemsSource = new List<double>()
            {
                1.0,
                2.0,
                5.0,
                8.0,
                9.0,
                10.0,
                11.0,
                12.0,
                13.0,
                14.0,
                16.0,
                18.0,
                20.0,
                22.0,
                24.0,
                26.0,
                28.0,
                32.0,
                36.0,
                48.0,
                72.0
            };
            // Both combo boxes share the same list instance.
            CB_Width.ItemsSource = CB_Height.ItemsSource;

            LB_Colors.ItemsSource = colors;
            // Selects the Black entry, which runs LB_Colors_SelectionChanged and sets the pen
            // colour before the explicit setup below.
            LB_Colors.SelectedIndex = 12;

            // Setting IsChecked in code does not raise Click, so select_btn_Click does not run
            // here.
            select_btn.IsChecked = true;

            Load();

            da.Color = Colors.Black;
            da.IgnorePressure = false;
            da.FitToCurve = false;
            da.IsHighlighter = false;
            da.Width = 5;
            da.Height = 5;

            // Only call site; later handlers rely on the canvas holding this same instance rather
            // than calling ApplyProps again.
            ApplyProps();

            // Setting Text raises the TextChanged handlers, which parse "5" and write 5 back to
            // da.
            CB_Width.Text = da.Width.ToString();
            CB_Height.Text = da.Height.ToString();
            
        }

        private void ApplyProps ()
        {
            ink.DefaultDrawingAttributes = da;
        }


        private void SetPad_btn_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the items raises LB_listPads_SelectionChanged with index -1, which that
            // handler ignores.
            LB_listPads.Items.Clear();
            foreach (var item in Utilities.listNotePads)
            {
                LB_listPads.Items.Add(item.Name);
            }
            this.dialog_popup.IsOpen = true;
        }

        private void LB_listPads_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips the -1 selection left behind when the list is cleared and refilled.
            if (LB_listPads.SelectedIndex >= 0)
            {
                // Stores the notepad by its displayed name, not by index, so the note links to a
                // pad through its Name.
                Utilities.listNotes[Utilities.currentNotesIndex].NotePad = LB_listPads.Items[LB_listPads.SelectedIndex].ToString();
                this.dialog_popup.IsOpen = false;
                SetPad_btn.Content = Utilities.listNotes[Utilities.currentNotesIndex].NotePad;

                DataHandler.Save();
            }

        }

        private void TB_Name_LostFocus(object sender, RoutedEventArgs e)
        {
            var me = sender as TextBox;
            // canName stays true only if no note, including this one, already has the trimmed name.
            // An unchanged name therefore takes the else branch and just restores the text; a name
            // taken by another note also shows an error first.
            bool canName = true;
            foreach (var item in Utilities.listNotes)
            {
                if (item.Name == this.TB_Name.Text.Trim())
                {
                    canName = false;
                    break;
                }
            }

            if (canName)
            {
                // The old name is passed before Name is overwritten on the next line, so
                // RenameNotes receives both the old and the new name.
                DataHandler.RenameNotes(Utilities.listNotes[Utilities.currentNotesIndex].Name, TB_Name.Text.Trim());
                Utilities.listNotes[Utilities.currentNotesIndex].Name = TB_Name.Text.Trim();
                TB_Name.Text = Utilities.listNotes[Utilities.currentNotesIndex].Name;
                MainWindow.UpdateTitle("BELTAZO-NoTas - Edit " + Utilities.listNotes[Utilities.currentNotesIndex].Name + " (" + Utilities.listNotes[Utilities.currentNotesIndex].Type.ToString() + ")");
                DataHandler.Save();
            }
            else
            {
                // Compares the untrimmed box text with the stored name; only a differing text
                // shows the error.
                if (me.Name == "TB_Name" && me.Text != Utilities.listNotes[Utilities.currentNotesIndex].Name)
                {
                    TellBox tB = new TellBox("This name is already taken", "Error");
                    tB.ShowDialog();
                }

                TB_Name.Text = Utilities.listNotes[Utilities.currentNotesIndex].Name;
            }
        }


        #region NOTEPAD

        private void add_btn_Click(object sender, RoutedEventArgs e)
        {
            add_pad_popup.IsOpen = true;
        }

        private void save_btn_Click(object sender, RoutedEventArgs e)
        {
            // New pads go to the front of the list, and the name is the trimmed text as typed.
            Utilities.listNotePads.Insert(0, new NB_Content
            {
                Name = NotepadName_TB.Text.Trim(),
                Date = DateTime.Now,
            });

            // Refills the pad list so the new pad shows in the selection popup, which stays open.
            LB_listPads.Items.Clear();
            foreach (var x in Utilities.listNotePads)
            {
                LB_listPads.Items.Add(x.Name);
            }

            this.add_pad_popup.IsOpen = false;
            this.NotepadName_TB.Text = "";
            DataHandler.Save();
        }

        #endregion NOTEPAD

        private void Delete_Btn_Click(object sender, RoutedEventArgs e)
        {
            TellBox tb = new TellBox("Are you sure you want to delete this note?\r\nThis cannot be undone!\r\nDo you want to continue?", "Delete " + Utilities.listNotes[Utilities.currentNotesIndex].Name, btnA_Visibility: Visibility.Visible, yesno_btns: 2, selected: Utilities.currentNotesIndex);
            // Subscribed before the modal ShowDialog, so Closed runs once the dialog has closed,
            // whatever the answer was.
            tb.Closed += Closed;
            tb.ShowDialog();
        }

        void Closed(object sender, EventArgs e)
        {
            // If no note is left at currentNotesIndex, or it no longer has the shown name, the dialog
            // removed it, so the page leaves for the notes list. A cancelled dialog keeps the user
            // here.
            if (Utilities.currentNotesIndex >= Utilities.listNotes.Count || Utilities.listNotes[Utilities.currentNotesIndex].Name != TB_Name.Text)
            {
                // The first check guards the index, so the second is read only when a note still
                // exists at that position.
                NavigationService.GetNavigationService(this).Navigate(new Uri("Notes.xaml", UriKind.RelativeOrAbsolute));
            }
        }



        #region TOOLS

        private void strokeErase_btn_Click(object sender, RoutedEventArgs e)
        {
            // Stroke erasing removes whole strokes, so none of the pen option panels are shown.
            ink.EditingMode = InkCanvasEditingMode.EraseByStroke;
            this.WidthHeigth_Grid.Visibility= Visibility.Collapsed;
            Color_Highlighter_Grid.Visibility= Visibility.Collapsed;
            Selecter_Media_Grid.Visibility= Visibility.Collapsed;
        }

        private void erase_btn_Click(object sender, RoutedEventArgs e)
        {
            // Point erasing shows the size panel but hides the colour and highlighter panel.
            ink.EditingMode = InkCanvasEditingMode.EraseByPoint;
            this.WidthHeigth_Grid.Visibility= Visibility.Visible;
            Color_Highlighter_Grid.Visibility= Visibility.Collapsed;
            Selecter_Media_Grid.Visibility = Visibility.Collapsed;
        }

        private void pen_btn_Click(object sender, RoutedEventArgs e)
        {
            ink.EditingMode = InkCanvasEditingMode.Ink;
            this.WidthHeigth_Grid.Visibility = Visibility.Visible;
            Color_Highlighter_Grid.Visibility = Visibility.Visible;
            Selecter_Media_Grid.Visibility = Visibility.Collapsed;
        }

        private void select_btn_Click(object sender, RoutedEventArgs e)
        {
            ink.EditingMode = InkCanvasEditingMode.Select;
            this.WidthHeigth_Grid.Visibility = Visibility.Collapsed;
            Color_Highlighter_Grid.Visibility = Visibility.Collapsed;
            Selecter_Media_Grid.Visibility = Visibility.Visible;
        }

        #endregion TOOLS


        #region COLOR, WIDTH, HIGHLTIGHTER

        private void CHB_IsHighlighter_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; only true turns the highlighter on, and both false and
            // null turn it off.
            if (this.CHB_IsHighlighter.IsChecked == true)
            {
                da.IsHighlighter = true;
            }
            else
            {
                da.IsHighlighter = false;
            }
        }

        private void LB_Colors_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the colour by position, which works because LB_Colors is bound directly to
            // colors.
            da.Color = colors[LB_Colors.SelectedIndex].Color;
        }


        private void CB_Width_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text that does not parse, and values of 0 or below, leave the pen size as it was;
            // NaN also fails the > 0 test. For example, "abc" or "0" changes nothing, and "7.5"
            // gives a width of 7.5.
            if (Double.TryParse(CB_Width.Text, out double width) && width > 0)
            {
                da.Width = width;
            }
        }

        private void CB_Height_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same rule as the width box: the height changes only for a number above zero.
            if (Double.TryParse(CB_Height.Text, out double height) && height > 0)
            {
                da.Height = height;
            }
        }


        /// <summary>
        /// Adds the colour picked in the Windows colour dialog and selects it for the pen.
        /// Cancelling changes nothing.
        /// </summary>
        private void colorAdd_Btn_Click(object sender, RoutedEventArgs e)
        {
            // The Windows Forms dialog returns a System.Drawing colour, so only its R, G and B
            // parts are copied into a WPF colour.
            using var dialog = new System.Windows.Forms.ColorDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                colors.Add(new ColorListProps { Color = Color.FromRgb(dialog.Color.R, dialog.Color.G, dialog.Color.B) });
                // Refresh keeps the current selection, so the selection handler never sees -1.
                LB_Colors.Items.Refresh();
                LB_Colors.SelectedIndex = colors.Count - 1;
            }
        }

        #endregion COLOR


        void Save()
        {

            try
            {
                // Writes the strokes in Ink Serialized Format to a file named after the current
                // name box; FileMode.Create overwrites the earlier file.
                FileStream fileStream = new FileStream(DataHandler.path + @"/BELTAZO-NoTas/App/Notes/" + TB_Name.Text + "/" + TB_Name.Text + "-ink.nts", FileMode.Create);
                // Only Strokes are written, so child elements added by Button_Click are not stored
                // in this file.
                ink.Strokes.Save(fileStream);
                fileStream.Close();
            }
            catch (Exception e)
            {
                // Any failure, such as a missing note folder, is only written to the console, and
                // the strokes stay unsaved.
                Console.WriteLine(e.Message);
            }
        }

        void Load()
        {
            try
            {
                using FileStream stream = new FileStream(DataHandler.path + @"/BELTAZO-NoTas/App/Notes/" + TB_Name.Text + "/" + TB_Name.Text + "-ink.nts", FileMode.Open);
                // Replaces the canvas strokes with the ones read from the note's ink file.
                ink.Strokes = new StrokeCollection(stream);
            }
            catch (Exception e)
            {
                // A note with no ink file yet throws on FileMode.Open and lands here, so the
                // canvas starts with no strokes.
                Console.WriteLine(e.Message);
            }
        }
        

        private void ink_LostFocus(object sender, RoutedEventArgs e)
        {
            // Saves after each loss of focus, so the file follows the current strokes without a
            // separate save button.
            Save();
            Console.WriteLine("Saved Draw");
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Each click adds a new, separate RichTextBox to the canvas, and no InkCanvas.Left or
            // Top is set on it.
            RichTextBox richTextBox = new RichTextBox();
            ink.Children.Add(richTextBox);
        }
    }
}
