/*
 * Keeps the app's data on disk under a fixed folder tree in the user's Documents directory. Create
 * builds that tree and empty JSON files. Save and Load move the notebook and note lists held in
 * Utilities to and from notepads.json and notes.json. Each note gets its own folder under Notes,
 * which is created, renamed or deleted here. The note's {name}.nts file holds the task list that
 * SaveTasks writes from Utilities.listTasks and LoadTasks reads back. The writing methods assume
 * Create has already built the folders.
 */
using System.IO;
using System.Text.Json;
using RaltaRo.ListContent;
using static RaltaRo.Utilities;

namespace RaltaRo;

internal class DataHandler
{
    /// <summary>
    /// Every file of the app lives below Documents/BELTAZO-NoTas/App under this root.
    /// </summary>
    public static string path = $@"C://Users/{Environment.UserName}/Documents";
    /// <summary>
    /// Each level is created only if it is missing, so calling Create again leaves existing folders
    /// and data untouched.
    /// </summary>
    public static void Create()
    {
        string parent = Path.Combine(path, "BELTAZO-NoTas");
        if(!Directory.Exists(parent))
            Directory.CreateDirectory(parent);

        string appFolder = Path.Combine(parent, "App");
        if(!Directory.Exists(appFolder))
            Directory.CreateDirectory(appFolder);
        
        string notesFolder = Path.Combine(appFolder, "Notes");
        if(!Directory.Exists(notesFolder))
            Directory.CreateDirectory(notesFolder);

        string notepadsFile = Path.Combine(appFolder, "notepads.json");
        // File.Create returns an open stream; disposing it at once releases the handle so later
        // reads and writes can open the empty file.
        if(!File.Exists(notepadsFile))
            File.Create(notepadsFile).Dispose();

        string notesFile = Path.Combine(appFolder, "notes.json");
        if(!File.Exists(notesFile))
            File.Create(notesFile).Dispose();

        
    }

    public static void Save()
    {
        string path1 = path + "/BELTAZO-NoTas/App/notepads.json";
        // Overwrites the whole file with the current list, and throws if the App folder is
        // missing, since nothing here catches.
        File.WriteAllText(path1, JsonSerializer.Serialize(Utilities.listNotePads));

        string path2 = path + "/BELTAZO-NoTas/App/notes.json";
        File.WriteAllText(path2, JsonSerializer.Serialize(Utilities.listNotes));
    }

    public static void Load()
    {
        try
        {
            var path1 = path + "/BELTAZO-NoTas/App/notepads.json";
            // The empty file left by Create makes the deserializer throw; the exception is caught,
            // so the list keeps whatever value it had. A file holding JSON null yields a new empty
            // list instead.
            Utilities.listNotePads = JsonSerializer.Deserialize<List<ListContent.NB_Content>>(File.ReadAllText(path1)) ?? new List<NB_Content>();
        }
        catch (Exception ex) {
            Console.WriteLine(ex.Message);
        }

        // Separate try blocks let the notes load even when the notebook file fails.
        try
        {
            var path2 = path + "/BELTAZO-NoTas/App/notes.json";
            Utilities.listNotes = JsonSerializer.Deserialize<List<NotesContent>>(File.ReadAllText(path2)) ?? new List<NotesContent>();
        }
        catch (Exception ex) {
            Console.WriteLine(ex.Message);
        }
    }

    /// <summary>
    /// Moves the folder first, then its {name}.nts, {name}.md and {name}-ink.nts files where they
    /// exist. Any exception is logged and stops the rename, so the folder can end up renamed while
    /// a file keeps its old name.
    /// </summary>
    public static void RenameNotes(string oldName, string newName)
    {
        string path0 = Path.Combine(path + "/BELTAZO-NoTas/App/Notes", oldName);
        
        try
        {
            if(Directory.Exists(path0))
            {
                string folder = Path.Combine(path + "/BELTAZO-NoTas/App/Notes", newName);
                // Moving onto a folder name that already exists throws, which is caught below, and
                // at that point nothing has been renamed yet.
                Directory.Move(path0, folder);
                // Text notes also keep {name}.md, drawings {name}-ink.nts.
                foreach (string ending in new[] { ".nts", ".md", "-ink.nts" })
                    if(File.Exists(Path.Combine(folder, oldName+ending)))
                        File.Move(Path.Combine(folder, oldName+ending), Path.Combine(folder, newName+ending));
            }
        }
        catch (Exception ex) {
            Console.WriteLine(ex.Message);
        }
    }
///<summary>
///Creating Folder and File of Notebook and Notes
///</summary>
    public static void CreateNoteFolderFile(string name, NoteTypes type)
    {
        // Text notes get {name}.nts and {name}.md, drawings get {name}.nts and {name}-ink.nts, and
        // any other type gets only {name}.nts; files already present are kept as they are.
        if (type == NoteTypes.Text)
        {
            string path1 = Path.Combine(path + "/BELTAZO-NoTas/App/Notes", name);
            
            if(!Directory.Exists(path1))
                Directory.CreateDirectory(path1);
            
            string fileName = $"{name}.nts";
            string fileName2 = $"{name}.md";
            string filePath = Path.Combine(path1, fileName);
            string filePath2 = Path.Combine(path1, fileName2);

            if(!File.Exists(filePath))
                File.Create(filePath).Dispose();
            if(!File.Exists(filePath2))
                File.Create(filePath2).Dispose();
        }
        else
        if(type == NoteTypes.Draw)
        {
            string path1 = Path.Combine(path + "/BELTAZO-NoTas/App/Notes", name);
            
            if(!Directory.Exists(path1))
                Directory.CreateDirectory(path1);
            
            string fileName = $"{name}.nts";
            string fileName2 = $"{name}-ink.nts";
            string filePath = Path.Combine(path1, fileName);
            string filePath2 = Path.Combine(path1, fileName2);

            if(!File.Exists(filePath))
                File.Create(filePath).Dispose();
            if(!File.Exists(filePath2))
                File.Create(filePath2).Dispose();
        }
        else
        {
            string path1 = Path.Combine(path + "/BELTAZO-NoTas/App/Notes", name);
            
            if(!Directory.Exists(path1))
                Directory.CreateDirectory(path1);
            
            string fileName = $"{name}.nts";
            string filePath = Path.Combine(path1, fileName);

            if(!File.Exists(filePath))
                File.Create(filePath).Dispose();
        }
    }

    public static void DeleteNoteFolderFile(string name)
    {
        string path0 = Path.Combine(path + "/BELTAZO-NoTas/App/Notes", name);
        
        // Deletes the folder with every file inside it; a name with no folder does nothing.
        if(Directory.Exists(path0))
            Directory.Delete(path0, true);
    }

    //Save/Load Tasks
    public static void SaveTasks(string note)
    {
        if (Utilities.listTasks.Count >= 0)
        {

            // This is the same {name}/{name}.nts path that CreateNoteFolderFile makes and
            // LoadTasks reads; the note folder must already exist, or the write throws.
            string path1 = Path.Combine(Path.Combine(path + "/BELTAZO-NoTas/App/Notes", note), note+".nts");

            if(!File.Exists(path1))
                File.Create(path1).Dispose();

            File.WriteAllText(path1, JsonSerializer.Serialize(Utilities.listTasks));

            Console.WriteLine("ST "+Utilities.listTasks.Count);
            Console.WriteLine("Erfolg bei ST");
        }
    }
    
    public static List<TaskContent> LoadTasks(string note)
    {
        string path1 = Path.Combine(Path.Combine(path + "/BELTAZO-NoTas/App/Notes", note), note+".nts");

        // A missing file and an empty file both return an empty list, so a note that was never
        // saved loads with no tasks; text that is not valid JSON is not caught and throws.
        if (!File.Exists(path1)) { return new List<TaskContent>(); }
        
        string json = File.ReadAllText(path1);
        if(json.Length >= 1)
        {
            Console.WriteLine("Erfolg bei LT");
            return JsonSerializer.Deserialize<List<TaskContent>>(json) ?? new List<TaskContent>();
        }   
        else
        {
            Console.WriteLine("Kein Erfolg bei LT");
            return new List<TaskContent>();
        }
        
    }



}
