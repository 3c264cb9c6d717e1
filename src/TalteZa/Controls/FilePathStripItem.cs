using System.Drawing;
using System.Windows.Forms;

namespace TalteZa.Controls
{
    /// <summary>
    /// A history entry: shows its path shortened to maxWidthPixel.
    /// </summary>
    public class FilePathStripItem : ToolStripMenuItem
    {
        public string FilePath { get; }
        /// <summary>
        /// Position in the history list, kept by the owner.
        /// </summary>
        public int Index { get; set; }

        public FilePathStripItem(string filePath, Graphics graphics, Font font, int maxWidthPixel)
            : base(FilePathBox.ShortPath(filePath, graphics, font, maxWidthPixel))
        {
            FilePath = filePath;
        }
    }
}
