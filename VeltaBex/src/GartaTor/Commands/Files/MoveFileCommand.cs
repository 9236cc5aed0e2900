/*
 * Moves a file into a target directory when both the source and the destination resolve beneath
 * the base class's root directories. OnStarted validates the two parameters, builds the
 * destination file path from the target and the source's file name, creates missing folders, and
 * moves the file. Any failure in that step is returned as InvalidParameter naming the source.
 */
#region Using Directives

using System.IO;
using System.Linq;
using VeltaBex.GartaTor.Commands.ApiExtension;

#endregion

namespace VeltaBex.GartaTor.Commands.Files
{
    /// <summary>
    /// File move command for GartaTor scripts. Only the paths specified in AbstractFileCommand are accepted for file locations.
    /// </summary>
    [GartaTorCommand]
    public class MoveFileCommand : AbstractFileCommand
    {
        [HttpParam("The source file to be moved", "D:/test.mp3", true)]
        public string SourceFile { get; set; }

        [HttpParam("The destination directory", "D:/test/", true)]
        public string TargetDirectory { get; set; }

        public override string Description
        {
            get { return "Moves the target source file into the destination directory"; }
        }

        public override string Name
        {
            get { return "MoveFile"; }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            if (string.IsNullOrEmpty(SourceFile))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, SourceFile, Name);
            }

            if (string.IsNullOrEmpty(TargetDirectory))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, TargetDirectory, Name);
            }

            // The target is checked before the source, so when both lie outside the roots the
            // error names TargetDirectory.
            if (!IncludedDirectories.Any(dir => IsInsideDirectory(TargetDirectory, dir)))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, TargetDirectory, Name);
            }

            if (!IncludedDirectories.Any(dir => IsInsideDirectory(SourceFile, dir)))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, SourceFile, Name);
            }

            /// Save

            try
            {
                // Path.GetFileName returns only the text after the last separator, so combining it
                // with the target keeps the result inside the directory that was checked.
                var filename = Path.GetFileName(SourceFile) ?? string.Empty;
                // A target that ends with the file name is taken as the full destination path: for
                // source D:/test.mp3, target D:/test/test.mp3 stays as given, while target
                // D:/test/ becomes D:/test/test.mp3.
                var targetFile = TargetDirectory.EndsWith(filename) ? TargetDirectory : Path.Combine(TargetDirectory,filename);

                // The folder is taken from the final file path rather than from TargetDirectory
                // alone, and CreateDirectory builds every missing level.
                var directory = new DirectoryInfo(Path.GetDirectoryName(targetFile) ?? TargetDirectory);

                if (!directory.Exists)
                {
                    Directory.CreateDirectory(directory.FullName);
                }

                // An existing destination file or a missing source throws, and an error
                // result is returned.
                File.Move(SourceFile,targetFile);
            }
            catch (System.Exception)
            {
                return new CommandResult(ResponseCodes.InvalidParameter, SourceFile, Name);
            }

            /// Return success

            OnCompleted(false);
             

            return new CommandResult(ResponseCodes.Ok);
        }

        /// <summary>
        /// Same containment test as in the delete command: full paths are compared
        /// case-insensitively, the root is matched with a trailing separator, and any exception
        /// counts as outside.
        /// </summary>
        private static bool IsInsideDirectory(string path, string directory)
        {
            try
            {
                var fullPath = Path.GetFullPath(path);
                var root = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

                return string.Equals(fullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), root, System.StringComparison.OrdinalIgnoreCase)
                    || fullPath.StartsWith(root + Path.DirectorySeparatorChar, System.StringComparison.OrdinalIgnoreCase);
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
