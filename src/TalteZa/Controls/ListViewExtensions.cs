using System.Windows.Forms;

namespace TalteZa.Controls
{
    public static class ListViewExtensions
    {
        /// <summary>
        /// Keeps every column at its designed width.
        /// </summary>
        public static void DisableColumeWidthChange(this ListView listView)
        {
            listView.ColumnWidthChanging += (sender, e) =>
            {
                e.Cancel = true;
                e.NewWidth = listView.Columns[e.ColumnIndex].Width;
            };
        }
    }
}
