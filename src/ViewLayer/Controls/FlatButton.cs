using System;
using System.Windows.Forms;
using System.Drawing;

namespace CoreClient.ViewLayer.Controls
{
	/// <summary>
	/// A reimplementation of the System.Windows.Forms Button, allowing custom handling of control appearance.
	/// </summary>
	public class FlatButton : System.Windows.Forms.Button
	{
		public FlatButton()
		{
			// The shared cached font is used, so buttons must not dispose it.
			this.Font = ThinClientFonts.RobotoRegular8;
			this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;

			BackColor = ThinClientColors.ButtonAvailableBackColor;
			this.ForeColor = ThinClientColors.ButtonForeColor;
		}

		/// <summary>
		/// A disabled button always reports the not-available color, whatever color was stored, so
		/// hover changes never show while disabled.
		/// </summary>
		public override Color BackColor 
		{
			get
			{
				// we want the button back color to be very light grey if it is disabled
				Color c = base.BackColor;
				if (!this.Enabled)
					c = ThinClientColors.ButtonNotAvailableBackColor;

				return c;
			}
			set
			{
				base.BackColor = value;
			}
		}

		protected override void OnMouseEnter (EventArgs e)
		{
			// Hover only replaces the stored color; leaving always restores the available color,
			// not any custom color set earlier.
			BackColor = ThinClientColors.ButtonMouseOverBackColor;
			base.OnMouseEnter (e);
		}

		protected override void OnMouseLeave (EventArgs e)
		{
			BackColor = ThinClientColors.ButtonAvailableBackColor;
			base.OnMouseLeave (e);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// Let the base class do the painting.
			base.OnPaint (e);
		}

	}
}
