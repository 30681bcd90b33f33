/*
 * Drives Spin with synthetic mouse flicks and menu clicks, then inspects the bottle's Animation
 * and private fields by reflection. The tests check the spin direction and delay, the slowing and
 * stop of a spin, that the screen is kept awake only while the bottle spins, and that the current
 * frame is redrawn after being covered or resized.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELDAZO.WM.SpinTheBottle;
using Xunit;

namespace SpinTheBottle.Tests
{
	public class SpinTests
	{
		[Fact]
		public void FlickTheBottleSpinsItWithTheForceOfItsLength()
		{
			Spin spin = Ui.ShowSpin();
			Point center = new Point(spin.Width / 2, spin.Height / 2);
			int longSide = Ui.Field<int>(spin, "longSide");

			// From the top left quadrant, a flick to the right is clockwise.
			Ui.Flick(spin, new Point(center.X - 50, center.Y - 50), new Point(center.X + 50, center.Y - 50));

			Animation bottle = Ui.Bottle(spin);
			Assert.True(bottle.Running);
			Assert.True(bottle.LeftToRight);
			// The flick is 100 px long. With integer division, a longSide of 320 gives 320 / 20 =
			// 16 and 100 / 16 = 6, so the delay is 15.
			Assert.Equal(21 - 100 / (longSide / 20), bottle.Delay);
			Ui.Stop(spin);
			spin.Dispose();
		}

		[Fact]
		public void SetDirectionFollowsTheStartQuadrantAndTheAngle()
		{
			Spin spin = Ui.ShowSpin();
			int x = spin.Width / 2, y = spin.Height / 2;
			// start X, start Y, end X, end Y, clockwise
			int[][] cases =
			{
				new[] { x - 50, y - 50, x - 150, y - 50, 0 },
				new[] { x - 50, y + 50, x + 50, y + 50, 0 },
				new[] { x + 50, y - 50, x - 50, y - 50, 0 },
				new[] { x + 50, y - 50, x + 50, y + 50, 1 },
				new[] { x + 50, y + 50, x - 50, y + 50, 1 },
				new[] { x, y - 50, x - 100, y - 50, 1 },
			};
			foreach (int[] c in cases)
			{
				Ui.Flick(spin, new Point(c[0], c[1]), new Point(c[2], c[3]));
				Assert.Equal(c[4] == 1, Ui.Bottle(spin).LeftToRight);
				// Stops the bottle so each row's flick starts from rest.
				Ui.Stop(spin);
			}
			spin.Dispose();
		}

		[Fact]
		public void StopStopsTheBottleAndTheScreenAwakeResetsAtOnce()
		{
			Spin spin = Ui.ShowSpin();
			Ui.Flick(spin, new Point(10, 10), new Point(200, 200));
			Assert.True(Ui.Bottle(spin).Running);

			Ui.Stop(spin);

			Assert.False(Ui.Bottle(spin).Running);
			Assert.False(Ui.Field<Timer>(spin, "idleTimer").Enabled);
			spin.Dispose();
		}

		[Fact]
		public void TheDelayGrowsEvery700MsAndTheBottleStopsOncePast80()
		{
			Spin spin = Ui.ShowSpin();
			Animation bottle = Ui.Bottle(spin);
			List<int> delays = new List<int> { 75 };
			Stopwatch watch = Stopwatch.StartNew();

			bottle.StartAnimation(200, 75);
			Ui.Pump(() =>
			{
				if (bottle.Delay != delays.Last())
					delays.Add(bottle.Delay);
				return !bottle.Running;
			}, 8000);

			// Steps of 2, 1, 0, 1, 2 ms, one each 700 ms.
			Assert.Equal(new[] { 75, 77, 78, 79, 81 }, delays);
			Assert.False(bottle.Running);
			// A window of at least 3400 ms rules out steps coming faster than every 700 ms, and
			// the upper bound leaves room for pumping slack.
			Assert.InRange(watch.ElapsedMilliseconds, 3400, 7000);
			spin.Dispose();
		}

		[DllImport("libc")]
		static extern int dup(int fd);

		[DllImport("libc")]
		static extern int dup2(int fd, int fd2);

		[DllImport("libc")]
		static extern int creat(string path, int mode);

		[Fact]
		public void TheScreenIsKeptAwakeWhileTheBottleSpinsAndNoLonger()
		{
			// The coredll stand-in writes a line on standard error at each reset.
			string log = Path.GetTempFileName();
			// Keeps a copy of the real standard error so the finally block can put it back.
			int stderr = dup(2);
			// Octal 644 is 420, which is read and write for the owner and read for everyone else.
			int file = creat(log, Convert.ToInt32("644", 8));
			// Standard error now goes to the log, so lines written by native code end up in the
			// file.
			dup2(file, 2);
			Func<int> resets = () => File.ReadAllText(log).Split('\n').Count(l => l.Contains("SystemIdleTimerReset"));
			try
			{
				Spin spin = Ui.ShowSpin();
				Ui.Flick(spin, new Point(10, 10), new Point(200, 200));

				Assert.True(Ui.Pump(() => resets() > 0, 4000));
				Assert.True(Ui.Bottle(spin).Running);
				// A spin with a 100-plus pixel diagonal flick must end within 15 s, and the number
				// of resets is taken once it stops.
				Assert.True(Ui.Pump(() => !Ui.Bottle(spin).Running, 15000));
				int count = resets();
				Ui.Pump(() => false, 4000);

				// Four more seconds with no new reset shows that keeping the screen awake ended
				// with the spin.
				Assert.Equal(count, resets());
				spin.Dispose();
			}
			finally
			{
				dup2(stderr, 2);
			}
		}

		[Fact]
		public void TheCurrentFrameStaysDrawnWhenCoveredUncoveredOrResized()
		{
			Spin spin = Ui.ShowSpin();
			Animation bottle = Ui.Bottle(spin);
			Color[] colors = { Color.Red, Color.Lime, Color.Blue, Color.Yellow };
			Bitmap strip = new Bitmap(800, 200);
			using (Graphics g = Graphics.FromImage(strip))
				for (int i = 0; i < colors.Length; i++)
					g.FillRectangle(new SolidBrush(colors[i]), i * 200, 0, 200, 200);
			// Four solid 200 px frames, so frame i fills x = i*200 to i*200+199, and a single
			// pixel shows which frame is drawn.
			bottle.Bitmap = strip;
			bottle.FrameWidth = 200;

			Ui.Flick(spin, new Point(10, 10), new Point(200, 200));
			// Waits until the frame has moved off 0, so the colour checked next comes from the
			// animation and not from its first frame.
			Assert.True(Ui.Pump(() => Ui.Field<int>(bottle, "currentFrame") != 0, 2000));
			Ui.Stop(spin);
			Color frame = colors[Ui.Field<int>(bottle, "currentFrame")];
			Ui.Pump(() => false, 300);
			Assert.Equal(frame.ToArgb(), ScreenAt(bottle));

			Form cover = new Form();
			cover.StartPosition = FormStartPosition.Manual;
			cover.Bounds = spin.Bounds;
			cover.Show();
			Ui.Pump(() => false, 300);
			// Proves the cover really hides the pixel, so the later match shows a repaint and not
			// a screen that never changed.
			Assert.NotEqual(frame.ToArgb(), ScreenAt(bottle));
			cover.Dispose();
			Ui.Pump(() => false, 300);
			Assert.Equal(frame.ToArgb(), ScreenAt(bottle));

			spin.Size = new Size(spin.Width + 40, spin.Height + 40);
			Ui.Pump(() => false, 300);
			Assert.Equal(frame.ToArgb(), ScreenAt(bottle));
			spin.Dispose();
		}

		/// <summary>
		/// Reads one screen pixel at the control's centre, through whatever window is on top there.
		/// </summary>
		static int ScreenAt(Control control)
		{
			Point center = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
			using (Bitmap shot = new Bitmap(1, 1))
			{
				using (Graphics g = Graphics.FromImage(shot))
					g.CopyFromScreen(center, Point.Empty, new Size(1, 1));
				return shot.GetPixel(0, 0).ToArgb();
			}
		}
	}
}
