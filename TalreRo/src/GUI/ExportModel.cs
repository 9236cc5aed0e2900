using System.Collections.Generic;

namespace TalreRo.GUI
{
    /// <summary>
    /// Holds the choices shown on the export page. The dictionary keys are job property names that
    /// are posted back as the semicolon-separated column list, and the values are the labels shown
    /// to the user.
    /// </summary>
    public class ExportModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportModel"/> class
        /// </summary>
        /// <param name="exportFormats">Specifies the export formats from which the user can choose when exporting the extension's jobs</param>
        /// <param name="exportColumns">Specifies the columns of a list of job properties from which the user can choose to export jobs' information</param>
        public ExportModel(List<string> exportFormats, Dictionary<string, string> exportColumns)
        {
            this.ExportColumns = exportColumns;
            this.ExportFormats = exportFormats;
        }

        /// <summary>
        /// Gets the options to be displayed when the user wishes to select the format in which the dialer extension shall export the existing jobs
        /// </summary>
        public List<string> ExportFormats { get; private set; }

        /// <summary>
        /// Gets the options to be displayed when the user wishes to select the columns of the job's properties which shall be exported
        /// </summary>
        public Dictionary<string, string> ExportColumns { get; private set; }
    }
}
