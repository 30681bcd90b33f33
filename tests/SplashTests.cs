/*
 * Runs the splash until it hides and opens Spin, then checks the texts and menu of the window it
 * opened. It also opens About from Spin's menu and closes it with OK.
 */
using System.Linq;
using System.Windows.Forms;
using SELDAZO.WM.Splash;
using SELDAZO.WM.SpinTheBottle;
using Xunit;

namespace SpinTheBottle.Tests
{
	public class SplashTests
	{
		/// <summary>
		/// "\n" only, since the assertions strip the "\r" of Environment.NewLine before comparing.
		/// </summary>
		const string NameAndVersion = "Spin the bottle\nVersion 1.0.0.0";

		[Fact]
		public void TheSplashShowsNameAndVersionThenOpensTheMainWindow()
		{
			AppSplash splash = new AppSplash(typeof(Spin));
			splash.Show();
			Assert.Equal(NameAndVersion, splash.Controls[0].Text.Replace("\r", ""));

			// The splash hides itself when its 2000 ms timer fires, so 5 s is enough time for it.
			Assert.True(Ui.Pump(() => !splash.Visible, 5000));
			Spin spin = Application.OpenForms.OfType<Spin>().Last();

			Assert.True(spin.Visible);
			Assert.Equal("Spin the bottle", spin.Text);
			Assert.Equal(new[] { "Stop", "Menu" }, spin.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
			spin.Dispose();
			splash.Dispose();
		}

		[Fact]
		public void AboutShowsNameAndVersionAndOkClosesIt()
		{
			Spin spin = Ui.ShowSpin();
			AboutBox shown = null;
			// This timer fires while PerformClick is still running the About box, finds the box
			// and clicks OK, which lets PerformClick return.
			Timer click = new Timer();
			click.Tick += (sender, e) =>
			{
				shown = Application.OpenForms.OfType<AboutBox>().FirstOrDefault();
				if (shown == null)
					return;
				click.Stop();
				Assert.Equal(NameAndVersion, shown.Controls[0].Text.Replace("\r", ""));
				shown.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
			};
			click.Start();

			Ui.MenuItem(spin, 1, 0).PerformClick();

			Assert.Equal(DialogResult.OK, shown.DialogResult);
			Assert.False(shown.Visible);
			click.Dispose();
			spin.Dispose();
		}
	}
}
