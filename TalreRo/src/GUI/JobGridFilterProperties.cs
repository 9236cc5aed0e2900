using EltaTor.Templates.Grid;

namespace TalreRo.GUI
{
    /// <summary>
    /// Filter of the job grid; SearchCriterium holds the dialer extension's ID, General the text
    /// searched in the jobs.
    /// </summary>
    class JobGridFilterProperties : GridFilterProperties
    {
        public string General { get; set; }
    }
}
