/*
 * Finds the first zip file in a folder, extracts it into a subfolder named YourName under that
 * folder, and writes a notes file there from a template. doUnpack loads the template first so that
 * UnPackThis can fill it in, and it returns the extraction path, or an empty string when no zip is
 * found.
 */
using System;
using System.IO;
using System.IO.Compression;


// Unpacks a single folder containing a single downloaded zip file.

class AsUnpackMod
{
    private string notesTemplate;

    public string doUnpack(DirectoryInfo df)
    {
        CheckForNotesTemplate();

        string path = "";
        Console.WriteLine("Looking for your zip file to unpack...");
        if (df.GetFiles().Length > 0)
        {
            foreach (System.IO.FileInfo fi in df.GetFiles())
            {
                if (fi.Extension.ToLower() == ".zip")
                {
                    // Only the first .zip in listing order is unpacked, and the extension match
                    // ignores case.
                    path = UnPackThis(fi, df.FullName);
                    break;
                }    
            }
        }
        return path;
    }

    private void CheckForNotesTemplate()
    {
        // OpenOrCreate creates an empty notes_template.txt in the working directory when it is
        // missing, so the read below does not throw.
        FileStream fs = File.Open("notes_template.txt", FileMode.OpenOrCreate, FileAccess.Read);
        fs.Close();
        notesTemplate = File.ReadAllText("notes_template.txt");
    }

    private string UnPackThis(FileInfo fi, string path)
    {
        string zipPath = fi.Name;
        string dirName = getStudentName(zipPath);
        DirectoryInfo theDir = new DirectoryInfo(dirName);
        if (theDir.Exists)
        {
            Directory.Delete(dirName, recursive: true);
        }
        Console.WriteLine("\n\nFound " + fi.Name + "  and unpacking it to .\\" +dirName+"\n\n");
        string extractPath = Path.Combine(path, dirName);
        try
        {
           ZipFile.ExtractToDirectory(sourceArchiveFileName: zipPath, destinationDirectoryName: extractPath);
        }
        catch (Exception e)
        {
            // A failed extraction is only logged, so the notes file is still written and the path
            // still returned.
            Console.WriteLine("{0} Exception caught.", e);
        }

        // write out the lab notes
        string newNotesPath = Path.Combine(extractPath, dirName + @"_notes.txt");
        string newNotes = notesTemplate.Replace("%0", dirName);
        File.WriteAllText(newNotesPath, newNotes);
        return extractPath;
    }

    // Returns the folder name which is used for the students
    private string getStudentName(string fname)
    {
        return "YourName";
    }
}
