/*
 * Deletes one file after checking that its path resolves beneath one of the base class's root
 * directories. OnStarted rejects an empty path, or one outside every root, with InvalidParameter,
 * deletes the file, maps any exception to the same code, and calls OnCompleted only on success.
 */
#region Using Directives

using System.IO;
using System.Linq;
using VeltaBex.GartaTor.Commands.ApiExtension;

#endregion

namespace VeltaBex.GartaTor.Commands.Files
{
    /// <summary>
    /// File deletion command for GartaTor scripts. Only the paths specified in AbstractFileCommand are accepted for file loactions.
    /// </summary>
    [GartaTorCommand]
    public class DeleteFileCommand : AbstractFileCommand
    {
        [HttpParam("The path of the file to be deleted", "", true, true)]
        public string FilePath { get; set; }

        public override string Description
        {
            get { return "Deletes a file from the given path. Can only delete files from the public directories in Ozeki Phone System XE."; }
        }

        public override string Name
        {
            get { return "DeleteFile"; }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            /// Validate the given file path.

            if (string.IsNullOrEmpty(FilePath))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, FilePath, Name);
            }

            // Passes if any root contains the path; a path equal to a root also passes, but
            // deleting a directory that way throws and is reported by the catch below.
            if (!IncludedDirectories.Any(dir => IsInsideDirectory(FilePath, dir)))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, FilePath, Name);
            }

            // Failures such as a locked file or a denied access are reported to the caller
            // instead of Ok.
            try
            {
                // File.Delete raises no exception for a file that does not exist, so such a path
                // returns Ok.
                File.Delete(FilePath);
            }
            catch
            {
                return new CommandResult(ResponseCodes.InvalidParameter, FilePath, Name);
            }

            OnCompleted(false);

            /// Return success.

            return new CommandResult(ResponseCodes.Ok);
        }

        /// <summary>
        /// Both paths go through Path.GetFullPath before a case-insensitive comparison, so with
        /// root C:\App the path C:\App\..\Windows\x becomes C:\Windows\x and fails, and
        /// C:\AppData\x fails because the root is matched with a trailing separator. An empty root
        /// means the current directory, and a path GetFullPath rejects returns false.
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
