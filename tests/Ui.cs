using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SELDAZO.WM.SpinTheBottle;
using Xunit;

// The forms share one X connection: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpinTheBottle.Tests
{
	/// <summary>
	/// Drives the program's forms as a user would: shows them, flicks, clicks menus, pumps timers.
	/// </summary>
	static class Ui
	{
		/// <summary>Pumps messages until the condition holds or the time runs out; returns the condition.</summary>
		public static bool Pump(Func<bool> until, int ms)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!until() && watch.ElapsedMilliseconds < ms)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
			return until();
		}

		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		public static Spin ShowSpin()
		{
			Spin spin = new Spin();
			spin.Show();
			Pump(() => false, 200);
			return spin;
		}

		public static Animation Bottle(Spin spin)
		{
			return Field<Animation>(spin, "animation");
		}

		/// <summary>Presses on the bottle at from and releases it at to.</summary>
		public static void Flick(Spin spin, Point from, Point to)
		{
			Raise(Bottle(spin), "OnMouseDown", from);
			Raise(Bottle(spin), "OnMouseUp", to);
		}

		static void Raise(Control control, string method, Point at)
		{
			control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
		}

		/// <summary>Stop, then Menu's items: About, Close.</summary>
		public static MenuItem MenuItem(Spin spin, params int[] path)
		{
			Menu menu = spin.Menu;
			foreach (int i in path)
				menu = menu.MenuItems[i];
			return (MenuItem)menu;
		}

		public static void Stop(Spin spin)
		{
			MenuItem(spin, 0).PerformClick();
		}
	}
}
