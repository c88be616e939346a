using System.Windows.Media;

namespace RaltaRo.ListContent;

/// <summary>
/// The classes below are stored as JSON, and System.Text.Json writes only properties.
/// </summary>
public class NB_Content
{
    public string Name { get; set; } = "";
    public DateTime Date { get; set; }
}

public class NotesContent
{
    public string Name { get; set; } = "";
    public DateTime Date { get; set; }
    public string DateString { get; set; } = "";
    public NoteTypes Type { get; set; }
    /// <summary>
    /// An empty string means no notepad is set.
    /// </summary>
    public string NotePad { get; set; } = "";
    public string Description { get; set; } = "";
}

public class TaskContent
{
    public string Task { get; set; } = "";
    public string Description { get; set; } = "";
    public bool IsDone { get; set; }
    public string Date { get; set; } = "";
    public string NoteTypeUC { get; set; } = "";
    public NoteTypes TreeNoteType { get; set; }
    public int Priority { get; set; }
}

public class ColorContent
{
    public Brush? Color { get; set; }
}

public class ColorListProps
{
    public Color Color { get; set; }
}
