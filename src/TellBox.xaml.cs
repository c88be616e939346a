using System.Windows;

namespace RaltaRo;

/// <summary>
/// A message or a question. The callers hook Closed and rebuild or leave their page themselves.
/// </summary>
public partial class TellBox : Window
{
    /// <summary>
    /// What Yes does: 0 only closes, 1 removes notepad listNotePads[selected], 2 deletes note
    /// listNotes[selected] with its folder.
    /// </summary>
    private readonly int yesno_btns;
    private readonly int selected;

    public TellBox(string text, string title, Visibility btnA_Visibility = Visibility.Collapsed, int yesno_btns = 0, int selected = 0)
    {
        InitializeComponent();
        Title = title;
        TB_Title.Text = title;
        TB_Text.Text = text;
        cancel_btn.Visibility = btnA_Visibility;
        if (btnA_Visibility == Visibility.Visible) yes_btn.Content = "Yes";
        this.yesno_btns = yesno_btns;
        this.selected = selected;
    }

    private void yes_btn_Click(object sender, RoutedEventArgs e)
    {
        if (yesno_btns == 1)
        {
            // The notes keep their NotePad text.
            Utilities.listNotePads.RemoveAt(selected);
            DataHandler.Save();
        }
        else if (yesno_btns == 2)
        {
            DataHandler.DeleteNoteFolderFile(Utilities.listNotes[selected].Name);
            Utilities.listNotes.RemoveAt(selected);
            DataHandler.Save();
        }
        Close();
    }

    private void cancel_btn_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
