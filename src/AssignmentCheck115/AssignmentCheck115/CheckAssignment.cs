using System;
using System.IO;


// Program to check the Ece 2030 participation assignment
// Tests to make sure that the students have included the
// required Quartus files for each assignment.

// This assignment checker is run from a command line and includes the name of the
// parts that it is to check

// Example:
// if it is required that student include Part1 and Part2, then
// execution of this program will look as follows
//   CheckAssignment Part1 Part2
// followed by the pressing of the 'Enter' key

namespace AssignmentCheck2013
{
    class CheckAssignment
    {
        static void Main(string[] args)
        {
            // With no parts given, usage is shown and the program exits without waiting for Enter.
            if (args.Length == 0)
            {
                // user failed to choose at least one assignment part
                SayUseage();
                return;
            }
            else
            {
                // The constructor does all of the unpacking and checking.
                new CheckAssignment(args);
                
                // Keeps the console open until the user has read the results.
                Console.WriteLine("\n\nPress 'Enter' to exit.");
                Console.ReadLine();
            }
        }

        public CheckAssignment(string[] args)
        {
            // Get the current folder and save the name for future selfs
            DirectoryInfo d = new DirectoryInfo(Environment.CurrentDirectory);

            // Unpack the zip file 
            AsUnpackMod au = new AsUnpackMod();
            // Holds the full path of the extracted folder, not a name. It is empty when no zip was
            // found.
            string Yourname = au.doUnpack(d);
            if (Yourname.Length == 0)
            {
                Console.WriteLine("***********Error****************\nCould not find a zip file!\n");
                return;
            }
            else
            {
                // Part folders are looked up relative to the extracted folder.
                Environment.CurrentDirectory = Yourname;
            }

            // now, for each part that we need to check...
            bool foundAll = true;
            foreach (string s in args)
            {
                // The non-short-circuit & checks and reports every part, even after one has
                // failed.
                foundAll = foundAll & CheckForAssignment(s);
            }
            // Goes back to the starting folder once all parts are checked.
            Environment.CurrentDirectory = d.FullName;
            SayDirections(foundAll);
        }

        // Looks for Quartus project in folder
        public bool CheckForAssignment(string assignment)
        {
            bool found = false;
            DirectoryInfo d = new DirectoryInfo(assignment);
            if (!d.Exists)
            {
                Console.WriteLine("\n***********Error****************\nDirectory " + assignment + " does not exist\n");
            }
            else
            {
                // Exactly one project file must be present. Both none and more than one count as
                // failure.
                FileInfo[] files = d.GetFiles("*.qpf");
                if (files.Length == 0)
                {
                    Console.WriteLine("ERRRO: could not find Quartus project file (*.qpf).");
                    Console.WriteLine("You are missing a Quartus project associated with "+assignment);
                    Console.WriteLine(" Correct this problem and retest.");
                    Console.WriteLine("\n\n");
                }
                else if (files.Length > 1)
                {
                    Console.WriteLine("ERROR: found too many Quartus project files (*.qpf).");
                    Console.WriteLine("Only one Quartus project allowed in folder "+assignment);
                    Console.WriteLine("Correct this problem and retest.");
                    Console.WriteLine("\n\n");
                }
                else
                {
                    Console.WriteLine("Found "+files[0].Name+" in folder "+assignment+". Good!");                    
                    found = true;
                }
            }
            return found;
       }

        public static void SayUseage()
        {
            Console.WriteLine("Useage: ");
            Console.WriteLine("Put a copy of the zip file you are about to turn in, plus");
            Console.WriteLine("AssignmentCheck115.exe in a temporary file. Run the exe with");
            Console.WriteLine("the required assignment parts (Part1 Part2 etc) on the ");
            Console.WriteLine("command line. You  should haave been provided with a batch tfile");
            Console.WriteLine("that takes care of the arcgumentss. Follow the directions given by");
            Console.WriteLine("this proogram");
        }

        // Say directions back to student about next step
        public  void SayDirections(bool success)
        {
            if (success )
            {
                Console.WriteLine("\n\nAll of the necessary assignment parts and Quartus project files ");
                Console.WriteLine("appear to be present.\n");
                // "YourName" matches the fixed folder name the unpacker extracts into.
                Console.WriteLine("Look in the folder YourName. You should open each Quartus project ");
                Console.WriteLine("file (*.qpf) using Quartus and make sure and (re)compile it to make");
                Console.WriteLine("sure it compiles.");
            }
            else
            {
                Console.WriteLine("\n\nErrors were found.");
                Console.WriteLine("Fix these issues and run this check program again.");
            }
        }
    }
}
