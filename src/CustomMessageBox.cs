/*
 * Builds and shows a borderless modal dialog in place of the standard message box, using the
 * colours from Form1.RGBColors. The three-argument Show sizes the form from the measured message
 * text and the button count. It then adds a home-made title bar with a close icon, makes that bar
 * and its label drag the window, and places the buttons through AddButtonToForm. ShowDialog's
 * result is returned as the caller's answer. The form is disposed once the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FontAwesome.Sharp;

namespace TelnoVik
{
	public static class CustomMessageBox
	{
		/// <summary>
		/// Used both for the size of each button and for the width of the button row when the form
		/// is sized.
		/// </summary>
		private const int buttonWidth = 90;

		private const int buttonSpacing = 10;

		/// <summary>
		/// An empty title is replaced by Form1.PKtName, and the dialog always shows a single OK
		/// button.
		/// </summary>
		public static DialogResult Show(string message, string title = "")
		{
			if (title == "")
			{
				title = Form1.PKtName;
			}
			return Show(message, title, MessageBoxButtons.OK);
		}

		public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
		{
			int titleBarHeight = 35;
			int padding = 45;
			int buttonHeight = 30;
			Size textSize = TextRenderer.MeasureText(message, new Font("Microsoft Sans Serif", 10f));
			int numberOfButtons;
			// Every value other than YesNo and YesNoCancel, such as OKCancel, counts as one button
			// and later gets a lone OK button.
			switch (buttons)
			{
			default:
				numberOfButtons = 1;
				break;
			case MessageBoxButtons.YesNo:
				numberOfButtons = 2;
				break;
			case MessageBoxButtons.YesNoCancel:
				numberOfButtons = 3;
				break;
			}
			// The extra 20 leaves a margin around the button row. For YesNoCancel this is 3*90 +
			// 2*10 + 20 = 310, so with 200 px of text the width is max(310, 240, 300) = 310.
			int totalButtonWidth = numberOfButtons * buttonWidth + (numberOfButtons - 1) * buttonSpacing + 20;
			// The width fits the widest of the button row, the text plus 40 and the 300 px minimum.
			// The height stacks the text, the 35 px title bar, 45 px of padding and the 30 px button row.
			Size formSize = new Size(Math.Max(Math.Max(totalButtonWidth, textSize.Width + 40), 300), textSize.Height + titleBarHeight + padding + buttonHeight);
			Form inputBox = new Form
			{
				FormBorderStyle = FormBorderStyle.None,
				MinimumSize = new Size(300, formSize.Height),
				BackColor = Form1.RGBColors.FormBackColor,
				ClientSize = formSize,
				Text = title,
				MaximizeBox = false,
				MinimizeBox = false,
				StartPosition = FormStartPosition.CenterParent
			};
			Panel titleBarPanel = new Panel
			{
				BackColor = Form1.RGBColors.TitleBar,
				Dock = DockStyle.Top,
				Height = titleBarHeight
			};
			inputBox.Controls.Add(titleBarPanel);
			Label titleLabel = new Label
			{
				Text = title,
				ForeColor = Color.Gainsboro,
				Location = new Point(12, 10),
				Font = new Font("Microsoft Sans Serif", 11.25f),
				BorderStyle = BorderStyle.None,
				AutoSize = true
			};
			titleBarPanel.Controls.Add(titleLabel);
			IconPictureBox closeIcon = new IconPictureBox
			{
				Anchor = (AnchorStyles.Top | AnchorStyles.Right),
				Flip = FlipOrientation.Normal,
				BorderStyle = BorderStyle.None,
				BackColor = Form1.RGBColors.FormBackColor,
				ForeColor = Color.Gainsboro,
				IconChar = IconChar.RectangleXmark,
				IconColor = Color.Gainsboro,
				IconFont = IconFont.Auto,
				IconSize = 20,
				Location = new Point(formSize.Width - 25, 10),
				Size = new Size(20, 20),
				TabIndex = 95,
				TabStop = false
			};
			// With no DialogResult set on the form, closing it this way makes ShowDialog return
			// Cancel.
			closeIcon.Click += delegate
			{
				inputBox.Close();
			};
			titleBarPanel.Controls.Add(closeIcon);
			// The form has no system border, so dragging is done by hand. Both the panel and the
			// label handlers share these two captured variables.
			bool isDragging = false;
			Point startPoint = new Point(0, 0);
			titleBarPanel.MouseDown += delegate(object s, MouseEventArgs e)
			{
				isDragging = true;
				startPoint = new Point(e.X, e.Y);
			};
			titleBarPanel.MouseUp += delegate
			{
				isDragging = false;
			};
			titleBarPanel.MouseMove += delegate(object s, MouseEventArgs e)
			{
				if (isDragging)
				{
					Point currentScreenPos = inputBox.PointToScreen(e.Location);
					// startPoint and e.Location are in the same control's coordinates, so the form
					// ends up shifted by exactly how far the mouse has moved since MouseDown.
					inputBox.Location = new Point(currentScreenPos.X - startPoint.X, currentScreenPos.Y - startPoint.Y);
				}
			};
			titleLabel.MouseDown += delegate(object s, MouseEventArgs e)
			{
				isDragging = true;
				startPoint = new Point(e.X, e.Y);
			};
			titleLabel.MouseUp += delegate
			{
				isDragging = false;
			};
			titleLabel.MouseMove += delegate(object s, MouseEventArgs e)
			{
				if (isDragging)
				{
					Point currentScreenPos = inputBox.PointToScreen(e.Location);
					inputBox.Location = new Point(currentScreenPos.X - startPoint.X, currentScreenPos.Y - startPoint.Y);
				}
			};
			Label messageLabel = new Label
			{
				Text = message,
				ForeColor = Color.Gainsboro,
				Location = new Point(12, titleBarPanel.Height + 10),
				Font = new Font("Microsoft Sans Serif", 10f),
				AutoSize = true
			};
			inputBox.Controls.Add(messageLabel);
			// Buttons are placed from right to left, so the first one added is the rightmost. At
			// width 310, Abbrechen sits at x=210, Nein at 110 and Ja at 10.
			int currentRightPosition = formSize.Width - 10;
			switch (buttons)
			{
			case MessageBoxButtons.OK:
				AddButtonToForm(inputBox, "OK", DialogResult.OK, formSize, ref currentRightPosition);
				break;
			case MessageBoxButtons.YesNo:
				AddButtonToForm(inputBox, "Nein", DialogResult.No, formSize, ref currentRightPosition);
				AddButtonToForm(inputBox, "Ja", DialogResult.Yes, formSize, ref currentRightPosition);
				break;
			case MessageBoxButtons.YesNoCancel:
				AddButtonToForm(inputBox, "Abbrechen", DialogResult.Cancel, formSize, ref currentRightPosition);
				AddButtonToForm(inputBox, "Nein", DialogResult.No, formSize, ref currentRightPosition);
				AddButtonToForm(inputBox, "Ja", DialogResult.Yes, formSize, ref currentRightPosition);
				break;
			default:
				AddButtonToForm(inputBox, "OK", DialogResult.OK, formSize, ref currentRightPosition);
				break;
			}
			// The buttons carry DialogResult values, so a click closes the modal form and
			// ShowDialog returns that value.
			using (inputBox)
			{
				return inputBox.ShowDialog();
			}
		}

		/// <summary>
		/// Places the button flush against currentRightPosition, 10 px above the bottom edge. It
		/// then moves the marker left by one button width plus the spacing, ready for the next
		/// call.
		/// </summary>
		private static Button AddButtonToForm(Form form, string text, DialogResult dialogResult, Size formSize, ref int currentRightPosition)
		{
			Button button = new Button
			{
				DialogResult = dialogResult,
				Name = text + "Button",
				Text = text,
				Font = new Font("Microsoft Sans Serif", 9.75f),
				Size = new Size(buttonWidth, 30),
				AutoSizeMode = AutoSizeMode.GrowAndShrink,
				BackColor = Form1.RGBColors.ButtonBackColor,
				FlatStyle = FlatStyle.Flat,
				ForeColor = Color.Gainsboro
			};
			button.FlatAppearance.BorderSize = 0;
			button.FlatAppearance.MouseOverBackColor = Form1.RGBColors.MouseHover;
			button.Location = new Point(currentRightPosition - button.Width, formSize.Height - button.Height - 10);
			currentRightPosition -= button.Width + buttonSpacing;
			form.Controls.Add(button);
			return button;
		}
	}
}
