// Stands in for java.io.File on the host's file system.
using System;
using System.IO;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public File(string parent, string child)
        {
            Path = System.IO.Path.Combine(parent, child);
        }

        public File(File parent, string child)
        {
            Path = System.IO.Path.Combine(parent.Path, child);
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        /// <summary>
        /// The file goes when the process ends.
        /// </summary>
        public void DeleteOnExit() => AppDomain.CurrentDomain.ProcessExit += (sender, e) => Delete();

        public bool Delete()
        {
            // Only a file is deleted; a directory gives false here, while java.io.File deletes an
            // empty one.
            if (System.IO.File.Exists(Path))
            {
                System.IO.File.Delete(Path);
                return true;
            }

            return false;
        }

        public bool Mkdirs()
        {
            if (Exists())
            {
                return false;
            }

            Directory.CreateDirectory(Path);
            return true;
        }

        public override string ToString() => Path;
    }
}
