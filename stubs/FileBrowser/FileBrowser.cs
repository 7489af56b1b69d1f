// Small replacement for the IMGUI file browser: lists a folder's subfolders and the files matching
// SelectionPattern as GUILayout buttons; picking a file hands its full path to the callback.
using System;
using System.IO;
using UnityEngine;

public class FileBrowser
{
    /// <summary>Label of the button that goes to the parent folder.</summary>
    private const string UpLabel = "..";
    /// <summary>Label of the button that closes the browser without a file (callback gets null).</summary>
    private const string CancelLabel = "Cancel";

    private readonly string title;
    private readonly Action<string> callback;

    /// <summary>
    /// Pattern the listed files must match, e.g. "*.txt".
    /// </summary>
    public string SelectionPattern;

    /// <summary>
    /// Folder being listed; starts as the working folder.
    /// </summary>
    public string CurrentDirectory { get; private set; }

    /// <summary>
    /// Nothing is drawn here, so the screen rectangle is not kept.
    /// </summary>
    public FileBrowser(Rect screenRect, string title, Action<string> callback)
    {
        this.title = title;
        this.callback = callback;
        CurrentDirectory = Directory.GetCurrentDirectory();
    }

    /// <summary>
    /// Draws the title, the folder, a ".." button (unless at the root), one button per subfolder
    /// (its name), one per matching file (its name) and a "Cancel" button. A clicked folder is
    /// entered and listed from the next frame; a clicked file is passed to the callback as a full
    /// path; Cancel passes null.
    /// </summary>
    public void OnGUI()
    {
        GUILayout.Label(title);
        GUILayout.Label(CurrentDirectory);

        string enter = null;
        string picked = null;
        bool cancelled = false;

        DirectoryInfo parent = Directory.GetParent(CurrentDirectory);
        if (parent != null && GUILayout.Button(UpLabel))
        {
            enter = parent.FullName;
        }

        string[] folders = Directory.GetDirectories(CurrentDirectory);
        string[] files = Directory.GetFiles(CurrentDirectory, SelectionPattern);
        Array.Sort(folders, StringComparer.Ordinal);
        Array.Sort(files, StringComparer.Ordinal);

        foreach (string folder in folders)
        {
            if (GUILayout.Button(Path.GetFileName(folder)))
            {
                enter = folder;
            }
        }
        foreach (string file in files)
        {
            if (GUILayout.Button(Path.GetFileName(file)))
            {
                picked = file;
            }
        }
        if (GUILayout.Button(CancelLabel))
        {
            cancelled = true;
        }

        if (picked != null)
        {
            callback(Path.GetFullPath(picked));
        }
        else if (cancelled)
        {
            callback(null);
        }
        else if (enter != null)
        {
            CurrentDirectory = Path.GetFullPath(enter);
        }
    }
}
