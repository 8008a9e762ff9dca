// Stand-in for a native file dialog package (SFB): each dialog prints its title and reads one
// typed path from standard input; an empty line or the end of input is a cancel.
using System;

namespace SFB
{
    public static class StandaloneFileBrowser
    {
        public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect)
        {
            string path = Ask(title);
            return path.Length == 0 ? new string[0] : new[] { path };
        }

        public static string SaveFilePanel(string title, string directory, string defaultName, string extension) => Ask(title);

        static string Ask(string title)
        {
            Console.WriteLine(title + ":");
            return (Console.ReadLine() ?? "").Trim();
        }
    }
}
