/*
 * Base for file commands that limits where files may be touched to three root directories,
 * resolved once per instance. The constructor reads the install and content locations from the
 * location helper and derives the upload and voicemail folders from them. IncludedDirectories
 * hands these roots to subclasses, which check each requested path against them before acting.
 */
#region Using Directives

using System.Collections.Generic;
using VeltaBex.GartaTor.Commands.ApiExtension;
using GarmeNia;
using System.IO;
using GarmeNia.ServiceLocator;

#endregion

namespace VeltaBex.GartaTor.Commands.Files
{
    /// <summary>
    /// Abstract base class for file operation commands (move, delete..)
    /// </summary>
    public abstract class AbstractFileCommand : AbstractCommand
    {
        protected ILocationHelper locationHelper;
        protected string installDirectoryPath;
        protected string uploadDirectoryPath;
        protected string voiceMailDirectoryPath;

        /// <summary>
        /// Gets the root paths of the included directories.
        /// </summary>
        /// <value>
        /// The included directories.
        /// </value>
        protected IEnumerable<string> IncludedDirectories 
        {
            get 
            {
                // A fresh array is built on each read, so callers may enumerate it repeatedly; the
                // paths themselves are fixed by the constructor and are not read again.
                return new[] {installDirectoryPath, uploadDirectoryPath, voiceMailDirectoryPath};
            }
        }

        public override bool RequestSupported
        {
            get
            {
                return false;
            }
        }

        public override bool ResponseSupported
        {
            get
            {
                return false;
            }
        }

        public override bool NeedCall
        {
            get
            {
                return false;
            }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes>(){

            }; }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.Misc; }
        }

        /// <summary>
        /// Initializes the paths to the included directories.
        /// </summary>
        protected AbstractFileCommand()
        {
            // The helper is resolved here, so the three paths reflect the locations at
            // construction time; voicemails sit under the install directory, uploads under the
            // content directory.
            locationHelper = ServiceLocator.GetService<ILocationHelper>();
            installDirectoryPath = locationHelper.GetInstallDirecoryLocation();
            uploadDirectoryPath = Path.Combine(locationHelper.GetContentDirectoryLocation(), "Uploads");
            voiceMailDirectoryPath = Path.Combine(installDirectoryPath, "Voicemails");
        }
    }
}
