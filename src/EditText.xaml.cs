/*
 * Edits one note, chosen by Utilities.currentNotesIndex, in two modes: a formatted rich text
 * editor and a Markdown editor whose text is rendered to HTML and shown in a WebView2 preview. The
 * constructor fills the page from the shared Utilities lists, then loads the note's rich text
 * (.nts) and Markdown (.md) from a folder under DataHandler.path named after the note. Text is
 * written back to disk when an editor loses focus, while name and notepad changes update the
 * shared lists and call DataHandler.Save. Every file path is built from TB_Name.Text, so that box
 * must hold the note's current name before any load or save. While a pop-out window is open, isWin
 * is true and each Markdown change is also pushed to that window.
 */
using Markdig;
using Markdown.ColorCode;
using Microsoft.Web.WebView2.Core;
using RaltaRo.ListContent;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Navigation;

namespace RaltaRo
{
    /// <summary>
    /// Interaktionslogik für EditText.xaml
    /// </summary>
    public partial class EditText : Page
    {
        /// <summary>
        /// The palette offered in LB_c. LB_c_SelectionChanged picks the brush by the list's
        /// selected index, so the order here must match the order the list shows.
        /// </summary>
        List<ColorContent> colors = new()
                {
                    new ColorContent()
                    {
                        Color = Brushes.White
                    },
                    new ColorContent()
                    {
                        Color = Brushes.Black
                    },
                    new ColorContent()
                    {
                        Color = Brushes.Red
                    },
                    new ColorContent()
                    {
                        Color = Brushes.Blue
                    },
                    new ColorContent()
                    {
                        Color = Brushes.Green
                    },
                    new ColorContent()
                    {
                        Color = Brushes.Yellow
                    },
                };
        /// <summary>
        /// True from the moment PopOut_Btn_Click opens a PopOutMarkdown_Win until PopMD_Closed
        /// runs. While it is true, RTB_MD_TextChanged also sends the rendered HTML to that window,
        /// and ClosePopOut_Btn_Click looks for it.
        /// </summary>
        bool isWin = false;


        public EditText()
        {
            InitializeComponent();

            // The page reads the current note through Utilities.currentNotesIndex throughout, so
            // that index must point at an existing note before the page is built.
            MainWindow.UpdateTitle("BELTAZO-NoTas - Edit " + Utilities.listNotes[Utilities.currentNotesIndex].Name + " (" + Utilities.listNotes[Utilities.currentNotesIndex].Type.ToString() + ")");

            TB_Name.Text = Utilities.listNotes[Utilities.currentNotesIndex].Name;
            TB_Date.Text = Utilities.listNotes[Utilities.currentNotesIndex].DateString;
            // A note with an empty NotePad is not assigned to one yet, so the button invites the
            // user to choose one instead of showing a name.
            if (Utilities.listNotes[Utilities.currentNotesIndex].NotePad == "")
            {
                SetPad_btn.Content = "Set Notepad";
            }
            else
            {
                SetPad_btn.Content = Utilities.listNotes[Utilities.currentNotesIndex].NotePad;
            }

            cmbFontFamily.ItemsSource = Fonts.SystemFontFamilies.OrderBy(f => f.Source);
            // Font-Größen-Liste
            cmbFontSize.ItemsSource = new List<double>() { 8, 9, 10, 11, 12, 13, 14, 16, 18, 20, 22, 24, 26, 28, 32, 36, 48, 72, 96 };

            LB_c.ItemsSource = colors;
            // Both files live in a folder named after the note and carry its name. LoadXamlPackage
            // skips a missing .nts file, and LoadMD leaves the preview empty when the .md file is
            // missing.
            LoadXamlPackage(DataHandler.path + "/BELTAZO-NoTas/App/Notes/" + TB_Name.Text + "/" + TB_Name.Text + ".nts");
            LoadMD(DataHandler.path + "/BELTAZO-NoTas/App/Notes/" + TB_Name.Text + "/" + TB_Name.Text + ".md");

        }

        private void SetPad_btn_Click(object sender, RoutedEventArgs e)
        {
            // The list is rebuilt from Utilities.listNotePads each time the popup opens, so
            // notepads added elsewhere show up.
            LB_listPads.Items.Clear();
            foreach (NB_Content nb in Utilities.listNotePads)
            {
                LB_listPads.Items.Add(nb.Name);
            }
            dialog_popup.IsOpen = true;
        }

        private void LB_listPads_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing LB_listPads in SetPad_btn_Click or save_btn_Click can raise this event with
            // no selection (index -1). The guard ignores that case, so only a real pick assigns a
            // notepad, closes the popup and saves.
            if (LB_listPads.SelectedIndex >= 0)
            {
                Utilities.listNotes[Utilities.currentNotesIndex].NotePad = LB_listPads.Items[LB_listPads.SelectedIndex].ToString();
                dialog_popup.IsOpen = false;
                SetPad_btn.Content = Utilities.listNotes[Utilities.currentNotesIndex].NotePad;
                DataHandler.Save();
            }
        }

        /// <summary>
        /// Renames the note when the trimmed text matches no existing note name. If the name is
        /// unchanged, the current note matches itself, so good is false. The else branch then shows
        /// an error only when the text really differs from the stored name. For example, typing the
        /// stored name followed by a space trims to a match, good is false, the raw text differs,
        /// and the error is shown.
        /// </summary>
        private void TB_Name_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            bool good = true;
            foreach(NotesContent nc in Utilities.listNotes)
            {
                if (nc.Name == TB_Name.Text.Trim())
                {
                    good = false;
                    break;
                }
            }
            if (good)
            {
                // The old name is read from the list before the next line overwrites it, so
                // RenameNotes gets both the old name and the new one.
                DataHandler.RenameNotes(Utilities.listNotes[Utilities.currentNotesIndex].Name, TB_Name.Text.Trim());
                Utilities.listNotes[Utilities.currentNotesIndex].Name = TB_Name.Text.Trim();
                // The trimmed name is written back to the box because later loads and saves build
                // their paths from TB_Name.Text.
                TB_Name.Text = Utilities.listNotes[Utilities.currentNotesIndex].Name;
                MainWindow.UpdateTitle("BELTAZO-NoTas - Edit " + Utilities.listNotes[Utilities.currentNotesIndex].Name + " (" + Utilities.listNotes[Utilities.currentNotesIndex].Type.ToString() + ")");
                DataHandler.Save();
            } else
            {
                if(tb.Name == "TB_Name" && tb.Text != Utilities.listNotes[Utilities.currentNotesIndex].Name)
                {
                    new TellBox("This name is already taken", "Error").ShowDialog();
                    TB_Name.Text = Utilities.listNotes[Utilities.currentNotesIndex].Name;
                }
            }
        }

        private void add_btn_Click(object sender, RoutedEventArgs e)
        {
            add_pad_popup.IsOpen = true;
        }

        private void save_btn_Click(object sender, RoutedEventArgs e)
        {
            // The new notepad is inserted at index 0, so it is listed first in LB_listPads.
            Utilities.listNotePads.Insert(0, new NB_Content()
            {
                Name = NotepadName_TB.Text.Trim(),
                Date = DateTime.Now,
            });
            LB_listPads.Items.Clear();
            foreach (NB_Content nb in Utilities.listNotePads)
            {
                LB_listPads.Items.Add(nb.Name);
            }
            add_pad_popup.IsOpen = false;
            NotepadName_TB.Text = "";
            DataHandler.Save();
        }

        private void Delete_Btn_Click(object sender, RoutedEventArgs e)
        {
           
            // ShowDialog blocks until the box closes. The Closed handler is attached first, so
            // Closed runs as the dialog ends and decides whether the page leaves.
            TellBox tb = new TellBox("Are you sure you want to delete this note?\r\nThis cannot be undone!\r\nDo you want to continue?", "Delete " + Utilities.listNotes[Utilities.currentNotesIndex].Name, Visibility.Visible, 2, Utilities.currentNotesIndex);
            tb.Closed += Closed;
            tb.ShowDialog();
            
        }

        private void Closed(object? sender, EventArgs e)
        {
            // The page leaves for the note list only when no note is left at the current index or
            // it no longer carries this page's name. Otherwise it stays here, which happens when
            // the user cancels.
            if (Utilities.currentNotesIndex >= Utilities.listNotes.Count || Utilities.listNotes[Utilities.currentNotesIndex].Name != TB_Name.Text)
            {
                // Navigation uses the service of the frame hosting this page and returns to the
                // note list.
                NavigationService.GetNavigationService(this).Navigate(new Uri("Notes.xaml", UriKind.RelativeOrAbsolute));
            }
        }

        private void cmbFontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbFontFamily.SelectedItem != null)
            {
                RTB.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, cmbFontFamily.SelectedItem);
            }
        }

        /// <summary>
        /// The raw text of the size box is applied to the selection. Any exception from applying it
        /// is caught and written to the console, so typing in the box never ends the handler with
        /// an error.
        /// </summary>
        private void cmbFontSize_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                RTB.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, cmbFontSize.Text);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Makes the toolbar match the formatting at the caret or selection. GetPropertyValue
        /// returns DependencyProperty.UnsetValue when the selection mixes values, so each toggle is
        /// checked only when the whole selection has that one value.
        /// </summary>
        private void RTB_ct_SelectionChanged(object sender, RoutedEventArgs e)
        {
            //// FONT WEIGHT
            object fontWeight = RTB.Selection.GetPropertyValue(TextElement.FontWeightProperty);
            btn_Bold.IsChecked = (fontWeight != DependencyProperty.UnsetValue) && (fontWeight.Equals(FontWeights.Bold));

            //// FONT Style
            object fontStyle = RTB.Selection.GetPropertyValue(TextElement.FontStyleProperty);
            btn_Italic.IsChecked = (fontStyle != DependencyProperty.UnsetValue) && (fontStyle.Equals(FontStyles.Italic));


            //// FONT DECORATION
            object fontDecor = RTB.Selection.GetPropertyValue(Inline.TextDecorationsProperty);
            btn_Underline.IsChecked = (fontDecor != DependencyProperty.UnsetValue) && (fontDecor.Equals(TextDecorations.Underline));

            // FONT FAMILY OF FONT NAME
            object fontName = RTB.Selection.GetPropertyValue(Inline.FontFamilyProperty);
            // Selecting the family in the combo box also raises cmbFontFamily_SelectionChanged,
            // which applies that same family to the selection.
            cmbFontFamily.SelectedItem = fontName;

            // FONT SIZE
            object fontSize = RTB.Selection.GetPropertyValue(Inline.FontSizeProperty);
            cmbFontSize.Text = fontSize.ToString();

            // Update TB_pos
            TB_pos.Text = "Ln " + LineNumber().ToString() + ", Col " + ColumnNumber().ToString();

        }
        /// <summary>
        /// Returns a 1-based line number. Starting at the document's first line, it moves one line
        /// at a time and counts each line start that is not past the caret's line start. For a
        /// caret on the third line, it counts 1, 2 and 3, then the fourth line start lies past the
        /// caret and the loop stops at 3. On the last line, GetLineStartPosition reports that it
        /// moved 0 lines, which also ends the loop.
        /// </summary>
        private int LineNumber()
        {
            TextPointer caret = RTB.CaretPosition.GetLineStartPosition(0);
            TextPointer lineStart = RTB.Document.ContentStart.GetLineStartPosition(0);
            int lineNumber = 0;

            while (true)
            {
                if (caret.CompareTo(lineStart) < 0) break;

                ++lineNumber;

                int lines = 0;
                lineStart = lineStart.GetLineStartPosition(1, out lines);
                if (lines == 0) break;
            }

            return lineNumber;
        }

        private int ColumnNumber()
        {
            var caret = RTB.CaretPosition;
            int pos = caret.GetLineStartPosition(0).GetOffsetToPosition(caret);
            // GetOffsetToPosition counts symbols from the line start. One is subtracted and the
            // result clamped at zero, so an offset of 5 shows as column 4 and a caret at the line
            // start shows as 0.
            return Math.Max(pos - 1, 0);

        }

        private void RTB_TextChanged(object sender, TextChangedEventArgs e)
        {
            TB_pos.Text = "Ln " + LineNumber().ToString() + ", Col " + ColumnNumber().ToString();
            // Count Words
            var wordCount = Regex.Matches(new TextRange(RTB.Document.ContentStart, RTB.Document.ContentEnd).Text, @"[\w]+").Count;
            TB_w.Text = "Words: " + wordCount;
        }

        private void color_pu_Click(object sender, RoutedEventArgs e)
        {
            popup1.IsOpen = true;
        }

        private void print_btn_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog d = new PrintDialog();
            bool? dialog = d.ShowDialog();

            if (dialog == true)
            {
                // Print Document =================================================================
                d.PrintDocument(((IDocumentPaginatorSource)RTB.Document).DocumentPaginator, "printing as paginator");
            }

        }

        private void LB_c_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RTB.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, colors[LB_c.SelectedIndex].Color);
            popup1.IsOpen = false;
        }

        private void SZoom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value is read as a fraction. For example, 1.257 becomes 125.7 and is cut
            // to "125%" by the int cast, with no rounding.
            double perc = S_Zoom.Value * 100;
            TB_zoom.Text = ((int)perc).ToString() + "%";
        }

        /// <summary>
        /// Saves the whole document in XamlPackage format, which keeps the formatting.
        /// FileMode.Create replaces any earlier file, so each save writes the full current content.
        /// </summary>
        private void SaveXamlPackage(string _fileName)
        {
            TextRange range = new TextRange(RTB.Document.ContentStart, RTB.Document.ContentEnd);
            FileStream fStream = new FileStream(_fileName, FileMode.Create);
            range.Save(fStream, System.Windows.DataFormats.XamlPackage);
            fStream.Close();
        }

        private void LoadXamlPackage(string _fileName)
        {
            try
            {
                if (System.IO.File.Exists(_fileName))
                {
                    TextRange range = new TextRange(RTB.Document.ContentStart, RTB.Document.ContentEnd);
                    using FileStream fStream = new FileStream(_fileName, FileMode.OpenOrCreate);
                    // Loading replaces the document's whole content with the package. Errors are
                    // written to the console and leave the editor as it was.
                    range.Load(fStream, System.Windows.DataFormats.XamlPackage);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void RTB_LostFocus(object sender, RoutedEventArgs e)
        {
            // The rich text is written to disk every time the editor loses focus.
            SaveXamlPackage(DataHandler.path + "/BELTAZO-NoTas/App/Notes/" + TB_Name.Text + "/" + TB_Name.Text + ".nts");
        }

        /// <summary>
        /// This and RB_MD_Click switch between the two modes by showing one mode's panels and
        /// collapsing the other's. The Markdown mode adds " - MD" to the window title.
        /// </summary>
        private void RB_Text_Click(object sender, RoutedEventArgs e)
        {
            if (RB_Text.IsChecked == true)
            {
                SP_Text.Visibility = Visibility.Visible;
                G_RTB.Visibility = Visibility.Visible;
                G_Bar.Visibility = Visibility.Visible;

                SP_MD.Visibility = Visibility.Collapsed;
                G_MD.Visibility = Visibility.Collapsed;

                MainWindow.UpdateTitle("BELTAZO-NoTas - Edit " + Utilities.listNotes[Utilities.currentNotesIndex].Name + " (" + Utilities.listNotes[Utilities.currentNotesIndex].Type.ToString() + ")");

            }
        }

        private void RB_MD_Click(object sender, RoutedEventArgs e)
        {
            if (RB_MD.IsChecked == true)
            {
                SP_MD.Visibility = Visibility.Visible;
                G_MD.Visibility = Visibility.Visible;

                SP_Text.Visibility = Visibility.Collapsed;
                G_RTB.Visibility = Visibility.Collapsed;
                G_Bar.Visibility = Visibility.Collapsed;

                MainWindow.UpdateTitle("BELTAZO-NoTas - Edit " + Utilities.listNotes[Utilities.currentNotesIndex].Name + " (" + Utilities.listNotes[Utilities.currentNotesIndex].Type.ToString() + " - MD)");
            }
        }

        private void RTB_MD_LostFocus(object sender, RoutedEventArgs e)
        {
            TextRange range = new TextRange(RTB_MD.Document.ContentStart, RTB_MD.Document.ContentEnd);

            // The text is saved only if the .md file already exists, so this handler never creates
            // one.
            if (System.IO.File.Exists(DataHandler.path + "/BELTAZO-NoTas/App/Notes/" + TB_Name.Text + "/" + TB_Name.Text + ".md"))
            {
                System.IO.File.WriteAllText(DataHandler.path + "/BELTAZO-NoTas/App/Notes/" + TB_Name.Text + "/" + TB_Name.Text + ".md", range.Text);
            }
        }

        /// <summary>
        /// This method is async void, so its caller in the constructor does not wait for it.
        /// WebView2 must finish initializing before CoreWebView2 can be used, so the await comes
        /// first. The settings turn off the browser's own context menus, accelerator keys, script
        /// dialogs and password saving, and allow web messages.
        /// </summary>
        private async void  LoadMD(string file)
        {
            try
            {
                await targetDisplay.EnsureCoreWebView2Async();
                targetDisplay.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                targetDisplay.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
                targetDisplay.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = false;
                targetDisplay.CoreWebView2.Settings.IsPasswordAutosaveEnabled = false;
                targetDisplay.CoreWebView2.Settings.IsWebMessageEnabled = true;

                if (System.IO.File.Exists(file))
                {

                    TextRange range = new TextRange(RTB_MD.Document.ContentStart, RTB_MD.Document.ContentEnd);
                    using FileStream fStream = new FileStream(file, FileMode.OpenOrCreate);
                    // The .md file is read as plain text into RTB_MD and rendered from there, so
                    // the editor and the preview start from the same text.
                    range.Load(fStream, System.Windows.DataFormats.Text);

                    // The pipeline adds Markdig's advanced extensions and ColorCode highlighting
                    // for code blocks. The HTML is wrapped in a complete page carrying the CSS
                    // from MarkDownStyles, and the same wrapping is used in RTB_MD_TextChanged and
                    // PopOut_Btn_Click.
                    var pipeline = new MarkdownPipelineBuilder().UseAdvancedExtensions().UseColorCode().Build();
                    var result = Markdig.Markdown.ToHtml(range.Text, pipeline);
                    string htm = "<!DOCTYPE html><html><head><style>" + RaltaRo.MarkDownStyles.CSS() + "</style></head><body>" + result + "</body></html>";

                    targetDisplay.NavigateToString(htm);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// Works the same way as LineNumber and ColumnNumber, but on the Markdown editor.
        /// </summary>
        private int LineNumberMD()
        {
            TextPointer caret = RTB_MD.CaretPosition.GetLineStartPosition(0);
            TextPointer lineStart = RTB_MD.Document.ContentStart.GetLineStartPosition(0);
            int lineNumber = 0;

            while (true)
            {
                if (caret.CompareTo(lineStart) < 0) break;

                ++lineNumber;

                int lines = 0;
                lineStart = lineStart.GetLineStartPosition(1, out lines);
                if (lines == 0) break;
            }

            return lineNumber;
        }

        private int ColumnNumberMD()
        {
            var caret = RTB_MD.CaretPosition;
            int pos = caret.GetLineStartPosition(0).GetOffsetToPosition(caret);
            return Math.Max(pos - 1, 0);
        }

        /// <summary>
        /// Renders the whole Markdown text again on each change and replaces the preview page.
        /// While isWin is true, it also sends the same HTML to every open PopOutMarkdown_Win
        /// window. Any failure is logged, and the status line is then not updated for that change.
        /// </summary>
        private void RTB_MD_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextRange range = new TextRange(RTB_MD.Document.ContentStart, RTB_MD.Document.ContentEnd);
                var pipeline = new MarkdownPipelineBuilder().UseAdvancedExtensions().UseColorCode().Build();
                var result = Markdig.Markdown.ToHtml(range.Text, pipeline);
                string htm = "<!DOCTYPE html><html><head><style>" + RaltaRo.MarkDownStyles.CSS() + "</style></head><body>" + result + "</body></html>";

                targetDisplay.NavigateToString(htm);
                if (isWin == true)
                {
                    foreach (System.Windows.Window w in System.Windows.Application.Current.Windows)
                    {
                        if (w.GetType() == typeof(PopOutMarkdown_Win))
                        {
                            (w as PopOutMarkdown_Win).web.NavigateToString(htm);

                        }
                    }
                }
                Console.WriteLine(htm);
                TB_posMD.Text = "Ln " + LineNumberMD().ToString() + ", Col " + ColumnNumberMD().ToString();
                // Count Words
                var wordCount = Regex.Matches(new TextRange(RTB_MD.Document.ContentStart, RTB_MD.Document.ContentEnd).Text, @"[\w]+").Count;
                TB_wMD.Text = "Words: " + wordCount;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void RTB_MD_SelectionChanged(object sender, RoutedEventArgs e)
        {
            TB_posMD.Text = "Ln " + LineNumberMD().ToString() + ", Col " + ColumnNumberMD().ToString();
        }

        private void PopOut_Btn_Click(object sender, RoutedEventArgs e)
        {

            TextRange range = new TextRange(RTB_MD.Document.ContentStart, RTB_MD.Document.ContentEnd);
            var pipeline = new MarkdownPipelineBuilder().UseAdvancedExtensions().UseColorCode().Build();
            var result = Markdig.Markdown.ToHtml(range.Text, pipeline);
            string htm = "<!DOCTYPE html><html><head><style>" + RaltaRo.MarkDownStyles.CSS() + "</style></head><body>" + result + "</body></html>";


            // The window is owned by the main window and opened with Show, not ShowDialog, so the
            // editor stays usable while the preview is shown beside it.
            PopOutMarkdown_Win ppo = new(htm);
            ppo.Closed += PopMD_Closed;
            ppo.Owner = Application.Current.MainWindow;
            ppo.Show();
            isWin = true;
            PopOut_Btn.Visibility = Visibility.Collapsed;
            ClosePopOut_Btn.Visibility = Visibility.Visible;
            // Column 1 of gc is shrunk to zero width while the pop-out is open. PopMD_Closed sets
            // it back to one star.
            gc.ColumnDefinitions[1].Width = new GridLength(0);
        }

        /// <summary>
        /// Runs however the pop-out window closes, whether the user closes it or
        /// ClosePopOut_Btn_Click does, and brings back the inline layout and buttons.
        /// </summary>
        private void PopMD_Closed(object? sender, EventArgs e)
        {
            isWin = false;
            PopOut_Btn.Visibility = Visibility.Visible;
            ClosePopOut_Btn.Visibility = Visibility.Collapsed;
            gc.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
        }

        /// <summary>
        /// Closes every open PopOutMarkdown_Win window. Each close raises that window's Closed
        /// event, and PopMD_Closed then resets isWin and the layout.
        /// </summary>
        private void ClosePopOut_Btn_Click(object sender, RoutedEventArgs e)
        {
            if (isWin == true)
            {
                foreach (System.Windows.Window w in System.Windows.Application.Current.Windows)
                {
                    if (w.GetType() == typeof(PopOutMarkdown_Win))
                    {
                        (w as PopOutMarkdown_Win).Close();

                    }
                }
            }
        }


    }
}
