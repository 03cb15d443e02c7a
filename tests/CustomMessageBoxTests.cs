/*
 * Tests for Form1 and the CustomMessageBox dialog. Each dialog test calls a Show overload, which
 * blocks in a modal loop, while a Windows Forms timer ticking inside that loop finds the open
 * dialog and acts on it. The tests check button order and results, the placement of the title
 * bar's close icon, and dragging by the title label. They rely on the dialog's first control being
 * the title bar that holds the icon and the label.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FontAwesome.Sharp;
using Xunit;

namespace TelnoVik.Tests
{
	public class CustomMessageBoxTests
	{
		// Runs show; once its dialog is open, hands the dialog to act from a timer inside ShowDialog's loop.
		private static DialogResult ShowAndAct(Func<DialogResult> show, Action<Form> act)
		{
			// This is the Windows Forms timer, so its Tick runs on the UI thread through the
			// message loop, including the modal loop of ShowDialog.
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				// While no form is open yet, the loop body never runs and the timer keeps ticking
				// until the dialog appears.
				foreach (Form form in Application.OpenForms)
				{
					// The timer stops before act so that a later tick cannot act a second time,
					// for example after act has closed the dialog.
					timer.Stop();
					act(form);
					break;
				}
			};
			timer.Start();
			// show returns only after act has closed the dialog, so its result is the button or
			// icon that act used.
			return show();
		}

		private static void Raise(Control control, string method, EventArgs e)
		{
			// Calls a protected On… method by reflection to raise an event as if the user had
			// caused it, without real mouse input.
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
		}

		[Fact]
		public void Form1_IsTitledPKtNameInTheProgramsColours()
		{
			using (Form1 form = new Form1())
			{
				// The literal pins the value of PKtName, not only that the title equals it.
				Assert.Equal("TelnoVik", form.Text);
				Assert.Equal(Form1.RGBColors.FormBackColor, form.BackColor);
			}
		}

		[Fact]
		public void Show_WithoutTitle_IsTitledPKtName_ButtonAndIconAtTheRightEdge_AndReturnsOK()
		{
			string title = null;
			int width = 0, buttonRight = 0, iconRight = 0;
			DialogResult result = ShowAndAct(() => CustomMessageBox.Show("Hallo"), form =>
			{
				title = form.Text;
				width = form.ClientSize.Width;
				Button ok = (Button)form.Controls["OKButton"];
				buttonRight = ok.Right;
				// Controls[0] is taken to be the title bar, and exactly one icon is expected in
				// it.
				iconRight = form.Controls[0].Controls.OfType<IconPictureBox>().Single().Right;
				ok.PerformClick();
			});
			Assert.Equal(DialogResult.OK, result);
			Assert.Equal(Form1.PKtName, title);
			// The OK button ends 10 pixels and the close icon 5 pixels from the right edge of the
			// client area.
			Assert.Equal(width - 10, buttonRight);
			Assert.Equal(width - 5, iconRight);
		}

		[Theory]
		[InlineData(MessageBoxButtons.YesNo, "NeinButton", DialogResult.No, "JaButton NeinButton")]
		[InlineData(MessageBoxButtons.YesNoCancel, "JaButton", DialogResult.Yes, "JaButton NeinButton AbbrechenButton")]
		[InlineData(MessageBoxButtons.YesNoCancel, "AbbrechenButton", DialogResult.Cancel, "JaButton NeinButton AbbrechenButton")]
		[InlineData(MessageBoxButtons.OKCancel, "OKButton", DialogResult.OK, "OKButton")]
		public void Show_Question_ReturnsThePressedButton(MessageBoxButtons buttons, string pressed, DialogResult expected, string leftToRight)
		{
			string shown = null;
			DialogResult result = ShowAndAct(() => CustomMessageBox.Show("Weiter?", "Frage", buttons), form =>
			{
				// Ordering by Left gives the buttons' names from left to right; for OKCancel only
				// the OK button is expected.
				shown = string.Join(" ", form.Controls.OfType<Button>().OrderBy(b => b.Left).Select(b => b.Name));
				((Button)form.Controls[pressed]).PerformClick();
			});
			Assert.Equal(expected, result);
			Assert.Equal(leftToRight, shown);
		}

		[Fact]
		public void CloseIcon_ReturnsCancel()
		{
			DialogResult result = ShowAndAct(() => CustomMessageBox.Show("Hallo", "Titel", MessageBoxButtons.YesNo),
				form => Raise(form.Controls[0].Controls.OfType<IconPictureBox>().Single(), "OnClick", EventArgs.Empty));
			Assert.Equal(DialogResult.Cancel, result);
		}

		[Fact]
		public void TitleLabel_DragsTheDialog()
		{
			Point before = Point.Empty, after = Point.Empty;
			ShowAndAct(() => CustomMessageBox.Show("Hallo"), form =>
			{
				Control label = form.Controls[0].Controls.OfType<Label>().Single();
				before = form.Location;
				// The mouse goes down at (5,5) and moves to (25,15), so the expected shift is
				// (20,10), as asserted below.
				Raise(label, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Raise(label, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 25, 15, 0));
				Raise(label, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 25, 15, 0));
				after = form.Location;
				// No button was pressed, so the dialog must be closed here or ShowDialog would
				// never return.
				form.Close();
			});
			Assert.Equal(new Point(before.X + 20, before.Y + 10), after);
		}
	}
}
