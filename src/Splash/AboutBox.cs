using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SELDAZO.WM.Splash
{
	/// <summary>
	/// Shows the program's name and version; OK closes it.
	/// </summary>
	public class AboutBox : Form
	{
		private Label label = new Label();
		private Button okButton = new Button();

		public AboutBox()
		{
			this.Text = "About";
			this.ClientSize = new Size(240, 160);

			label.Text = AppInfo();
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Dock = DockStyle.Fill;

			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.Dock = DockStyle.Bottom;

			this.Controls.Add(label);
			this.Controls.Add(okButton);
			this.AcceptButton = okButton;
		}

		/// <summary>
		/// The program's name and version, from the attributes that its build sets.
		/// </summary>
		internal static string AppInfo()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(
				assembly, typeof(AssemblyProductAttribute));
			return product.Product + Environment.NewLine + "Version " + assembly.GetName().Version;
		}
	}
}
