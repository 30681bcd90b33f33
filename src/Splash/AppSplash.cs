using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELDAZO.WM.Splash
{
	/// <summary>
	/// Shows the program's name and version, then opens the main form of the given type and
	/// hides itself. It stays the form that Application.Run runs.
	/// </summary>
	public class AppSplash : Form
	{
		private Type mainFormType;
		private Label label = new Label();
		private Timer timer = new Timer();

		public AppSplash(Type mainFormType)
		{
			this.mainFormType = mainFormType;
			this.ClientSize = new Size(240, 268);

			label.Text = AboutBox.AppInfo();
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Dock = DockStyle.Fill;
			this.Controls.Add(label);

			timer.Interval = 2000;
			timer.Tick += new EventHandler(timer_Tick);
			timer.Enabled = true;
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			timer.Enabled = false;
			Form main = (Form)Activator.CreateInstance(mainFormType);
			main.Show();
			this.Hide();
		}
	}
}
