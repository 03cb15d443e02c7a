/*
 * Defines the main window, titled with the shared program name PKtName and painted with the form
 * colour from the static RGBColors palette.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TelnoVik
{
	public class Form1 : Form
	{
		public static string PKtName = "TelnoVik";

		public struct RGBColors
		{
			public static Color FormBackColor = Color.FromArgb(34, 33, 74);

			public static Color TitleBar = Color.FromArgb(26, 25, 62);

			public static Color ButtonBackColor = Color.FromArgb(51, 51, 96);

			public static Color MouseHover = Color.FromArgb(72, 72, 128);
		}

		public Form1()
		{
			Text = PKtName;
			BackColor = RGBColors.FormBackColor;
		}
	}
}
