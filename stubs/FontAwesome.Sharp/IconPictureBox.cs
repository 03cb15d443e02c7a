// Stand-in for the FontAwesome.Sharp package, which the NuGet registry here does not serve: only the
// members TelnoVik uses. The icon is drawn with lines instead of the FontAwesome font.
using System.Drawing;
using System.Windows.Forms;

namespace FontAwesome.Sharp
{
	public enum IconChar
	{
		RectangleXmark
	}

	public enum IconFont
	{
		Auto
	}

	public enum FlipOrientation
	{
		Normal
	}

	public class IconPictureBox : PictureBox
	{
		public IconChar IconChar { get; set; }

		public IconFont IconFont { get; set; }

		public FlipOrientation Flip { get; set; }

		public Color IconColor { get; set; }

		public int IconSize { get; set; }

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			// RectangleXmark: a rectangle with an X in it, IconSize wide.
			int size = IconSize - 1;
			using (Pen pen = new Pen(IconColor, 2f))
			{
				pe.Graphics.DrawRectangle(pen, 1, 1, size - 2, size - 2);
				pe.Graphics.DrawLine(pen, 5, 5, size - 5, size - 5);
				pe.Graphics.DrawLine(pen, size - 5, 5, 5, size - 5);
			}
		}
	}
}
