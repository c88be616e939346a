using RaltaRo.ListContent;
using Xunit;

// DataHandler and Utilities hold static state, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RaltaRo.Tests;

public class DataHandlerTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temp root, and xUnit builds a new instance per test, so
    /// tests never share files.
    /// </summary>
    private readonly string root = Path.Combine(Path.GetTempPath(), "raltaro-" + Guid.NewGuid().ToString("N"));
    private string App => Path.Combine(root, "BELTAZO-NoTas", "App");
    private string Notes => Path.Combine(App, "Notes");

    /// <summary>
    /// Ordinal sorting fixes the expected order, whatever order the file system lists entries in.
    /// </summary>
    private string[] FilesOf(string note) => Directory.GetFiles(Path.Combine(Notes, note)).Select(f => Path.GetFileName(f)).Order(StringComparer.Ordinal).ToArray();

    public DataHandlerTests()
    {
        Directory.CreateDirectory(root);
        DataHandler.path = root;
        // The lists are static, so each test replaces them; otherwise items added by an earlier
        // test would remain.
        Utilities.listNotes = new List<NotesContent>();
        Utilities.listNotePads = new List<NB_Content>();
        Utilities.listTasks = new List<TaskContent>();
        // Every test starts from the folders and empty JSON files that Create makes under root.
        DataHandler.Create();
    }

    public void Dispose()
    {
        // Recursive, so note folders and their files go too.
        Directory.Delete(root, true);
    }

    [Fact]
    public void Create_MakesFoldersAndEmptyFiles_AndKeepsThemOnTheNextStart()
    {
        Assert.True(Directory.Exists(Notes));
        Assert.Equal(0, new FileInfo(Path.Combine(App, "notepads.json")).Length);
        Assert.Equal(0, new FileInfo(Path.Combine(App, "notes.json")).Length);

        File.WriteAllText(Path.Combine(App, "notes.json"), "[]");
        // A second Create must leave existing files alone rather than truncate them.
        DataHandler.Create();

        Assert.Equal("[]", File.ReadAllText(Path.Combine(App, "notes.json")));
    }

    [Fact]
    public void SaveThenLoad_BringsBackNotepadsAndNotes()
    {
        Utilities.listNotePads.Add(new NB_Content { Name = "Work", Date = new DateTime(2026, 1, 2) });
        Utilities.listNotes.Add(new NotesContent { Name = "Plan", Type = NoteTypes.Text, NotePad = "Work", Description = "d" });
        DataHandler.Save();
        Utilities.listNotePads = new List<NB_Content>();
        Utilities.listNotes = new List<NotesContent>();

        DataHandler.Load();

        Assert.Equal("Work", Assert.Single(Utilities.listNotePads).Name);
        NotesContent note = Assert.Single(Utilities.listNotes);
        Assert.Equal(("Plan", NoteTypes.Text, "Work", "d"), (note.Name, note.Type, note.NotePad, note.Description));
    }

    [Fact]
    public void Load_KeepsTheListsForEmptyFiles_AndGivesEmptyListsForJsonNull()
    {
        Utilities.listNotes.Add(new NotesContent { Name = "Kept" });
        Utilities.listNotePads.Add(new NB_Content { Name = "Kept" });

        // Empty files leave the lists as they were; only JSON null replaces them with empty lists.
        DataHandler.Load();

        Assert.Single(Utilities.listNotes);
        Assert.Single(Utilities.listNotePads);

        File.WriteAllText(Path.Combine(App, "notes.json"), "null");
        File.WriteAllText(Path.Combine(App, "notepads.json"), "null");
        DataHandler.Load();

        Assert.Empty(Utilities.listNotes);
        Assert.Empty(Utilities.listNotePads);
    }

    [Theory]
    [InlineData("Tasks", "n.nts")]
    [InlineData("Text", "n.md n.nts")]
    [InlineData("Draw", "n-ink.nts n.nts")]
    [InlineData("Drawings", "n.nts")]
    public void CreateNoteFolderFile_MakesTheFilesOfEachType(string type, string files)
    {
        DataHandler.CreateNoteFolderFile("n", Enum.Parse<NoteTypes>(type));

        Assert.Equal(files.Split(' '), FilesOf("n"));
    }

    [Fact]
    public void RenameNotes_MovesTheFolderAndEveryFileOfTheNoteToTheNewName()
    {
        DataHandler.CreateNoteFolderFile("text", NoteTypes.Text);
        DataHandler.CreateNoteFolderFile("ink", NoteTypes.Draw);

        DataHandler.RenameNotes("text", "text2");
        DataHandler.RenameNotes("ink", "ink2");

        Assert.Equal(["text2.md", "text2.nts"], FilesOf("text2"));
        Assert.Equal(["ink2-ink.nts", "ink2.nts"], FilesOf("ink2"));
        Assert.False(Directory.Exists(Path.Combine(Notes, "text")));
    }

    [Fact]
    public void DeleteNoteFolderFile_RemovesTheFolder_AndIgnoresAMissingOne()
    {
        DataHandler.CreateNoteFolderFile("gone", NoteTypes.Text);

        DataHandler.DeleteNoteFolderFile("gone");
        // Deleting a folder that is already gone must not throw.
        DataHandler.DeleteNoteFolderFile("gone");

        Assert.False(Directory.Exists(Path.Combine(Notes, "gone")));
    }

    [Fact]
    public void SaveTasksThenLoadTasks_BringsBackTheTasks()
    {
        DataHandler.CreateNoteFolderFile("list", NoteTypes.Tasks);
        Utilities.listTasks.Add(new TaskContent { Task = "Buy milk", IsDone = true, Priority = 3, Date = "1/2/2026" });

        DataHandler.SaveTasks("list");
        List<TaskContent> loaded = DataHandler.LoadTasks("list");

        TaskContent task = Assert.Single(loaded);
        Assert.Equal(("Buy milk", true, 3, "1/2/2026"), (task.Task, task.IsDone, task.Priority, task.Date));
    }

    [Fact]
    public void LoadTasks_GivesAnEmptyListForAMissingOrEmptyFile_AndThrowsOnInvalidJson()
    {
        // A note with no folder at all still yields an empty list.
        Assert.Empty(DataHandler.LoadTasks("missing"));

        DataHandler.CreateNoteFolderFile("list", NoteTypes.Tasks);
        Assert.Empty(DataHandler.LoadTasks("list"));

        File.WriteAllText(Path.Combine(Notes, "list", "list.nts"), "{not json");
        // ThrowsAny also accepts subclasses of JsonException.
        Assert.ThrowsAny<System.Text.Json.JsonException>(() => DataHandler.LoadTasks("list"));
    }
}
