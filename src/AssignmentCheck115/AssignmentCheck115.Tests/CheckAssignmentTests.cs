/*
 * Runs the built AssignmentCheck115.dll through the dotnet host in a temp folder holding a zip
 * named s.zip, then checks its console text and the files it leaves. FolderWithZip builds that
 * folder, Run starts the program with part names as arguments and requires exit code 0, and each
 * test asserts on the messages.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Xunit;

// Runs the built program as a student does, in a fresh folder.
public class CheckAssignmentTests
{
    // Makes a fresh folder holding a zip of the given files and empty folders.
    static string FolderWithZip(params string[] entries)
    {
        // Entries are staged in their own temp folder so the returned folder holds only the zip.
        string content = Directory.CreateTempSubdirectory().FullName;
        foreach (string entry in entries)
        {
            string path = Path.Combine(content, entry);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // An entry ending in "/" only gets its folder created, so "Part4/" becomes an empty
            // folder in the zip.
            if (!entry.EndsWith("/")) File.WriteAllText(path, "");
        }
        string dir = Directory.CreateTempSubdirectory().FullName;
        ZipFile.CreateFromDirectory(content, Path.Combine(dir, "s.zip"));
        return dir;
    }

    static string Run(string dir, params string[] parts)
    {
        var psi = new ProcessStartInfo("dotnet") { WorkingDirectory = dir, RedirectStandardOutput = true, RedirectStandardInput = true };
        // The program is expected beside the test assembly's own output.
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AssignmentCheck115.dll"));
        foreach (string p in parts) psi.ArgumentList.Add(p);
        using Process proc = Process.Start(psi);
        // Closing input makes any read by the program see end of input instead of waiting.
        proc.StandardInput.Close();
        // Output is read to the end before waiting, so a full pipe cannot block the child.
        string output = proc.StandardOutput.ReadToEnd();
        proc.WaitForExit();
        Assert.Equal(0, proc.ExitCode);
        return output;
    }

    [Fact]
    public void NoArgumentsPrintsUsage()
    {
        Assert.Contains("Useage:", Run(Directory.CreateTempSubdirectory().FullName));
    }

    [Fact]
    public void UnpacksZipAndWritesNotesAgainOnSecondRun()
    {
        string dir = FolderWithZip("Part1/one.qpf");
        File.WriteAllText(Path.Combine(dir, "notes_template.txt"), "Notes for %0");
        // The second pass runs where the first already unpacked, and the notes must still hold
        // "YourName" in place of %0.
        for (int run = 0; run < 2; run++)
        {
            Assert.DoesNotContain("Exception caught", Run(dir, "Part1"));
            Assert.True(File.Exists(Path.Combine(dir, "YourName", "Part1", "one.qpf")));
            Assert.Equal("Notes for YourName", File.ReadAllText(Path.Combine(dir, "YourName", "YourName_notes.txt")));
        }
    }

    [Fact]
    public void PartWithOneProjectIsGood()
    {
        string output = Run(FolderWithZip("Part1/one.qpf"), "Part1");
        Assert.Contains("Found one.qpf in folder Part1. Good!", output);
        Assert.Contains("appear to be present.", output);
    }

    [Fact]
    public void MissingPartsAndZipAreReported()
    {
        // Two projects, an absent folder and an empty folder each produce their own error.
        string output = Run(FolderWithZip("Part2/a.qpf", "Part2/b.qpf", "Part4/"), "Part2", "Part3", "Part4");
        Assert.Contains("Only one Quartus project allowed in folder Part2", output);
        Assert.Contains("Directory Part3 does not exist", output);
        Assert.Contains("You are missing a Quartus project associated with Part4", output);
        Assert.Contains("Errors were found.", output);
        Assert.DoesNotContain("Good!", output);

        // Even with no zip, Run still requires exit code 0.
        Assert.Contains("Could not find a zip file!", Run(Directory.CreateTempSubdirectory().FullName, "Part1"));
    }
}
