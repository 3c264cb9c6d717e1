using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalteZa.Controls
{
    /// <summary>
    /// Shows a path cut at the front to fit its width; FullText keeps the whole path.
    /// </summary>
    public class FilePathBox : TextBox
    {
        public const string Ellipsis = "...";

        public string FullText { get; private set; }

        public override string Text
        {
            get => base.Text;
            set
            {
                FullText = value;
                base.Text = ShortPath(value, null, Font, ClientSize.Width);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            base.Text = ShortPath(FullText, null, Font, ClientSize.Width);
        }

        /// <summary>
        /// The path itself when it fits maxWidth, else its end behind an ellipsis.
        /// </summary>
        public static string ShortPath(string path, IDeviceContext dc, Font font, int maxWidth)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            Func<string, int> width = text => dc == null ? TextRenderer.MeasureText(text, font).Width : TextRenderer.MeasureText(dc, text, font).Width;
            if (width(path) <= maxWidth)
            {
                return path;
            }
            for (int start = 1; start < path.Length; start++)
            {
                var text = Ellipsis + path.Substring(start);
                if (width(text) <= maxWidth)
                {
                    return text;
                }
            }
            return Ellipsis;
        }
    }
}
