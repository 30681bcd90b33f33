/*
 * Runs the message loop on an AppSplash built with the Spin form's type.
 */
using System;
using System.Windows.Forms;

namespace SELDAZO.WM.SpinTheBottle
{
	internal static class Program
	{
		[MTAThread]
		static void Main()
		{
			Application.Run(new SELDAZO.WM.Splash.AppSplash(typeof(Spin)));
		}
	}
}
