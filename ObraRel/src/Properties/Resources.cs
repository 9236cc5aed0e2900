using System.Drawing;

namespace ObraRel.Properties
{
    /// <summary>
    /// The wizard's pictures. The original image files are not in the repository: the check marks are
    /// drawn here and the step backgrounds are left empty.
    /// </summary>
    internal static class Resources
    {
        internal static Image Ok { get { return Mark(Color.ForestGreen, true); } }

        internal static Image Error { get { return Mark(Color.Firebrick, false); } }

        internal static Image pbx_gui_installer_form_step1_v2_NoFrame_Blank { get { return null; } }

        internal static Image Step2_V1_1 { get { return null; } }

        private static Image Mark(Color color, bool tick)
        {
            var bitmap = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(bitmap))
            using (var pen = new Pen(color, 3))
            {
                if (tick)
                    g.DrawLines(pen, new[] { new Point(2, 8), new Point(6, 12), new Point(14, 3) });
                else
                {
                    g.DrawLine(pen, 3, 3, 13, 13);
                    g.DrawLine(pen, 13, 3, 3, 13);
                }
            }
            return bitmap;
        }
    }
}
