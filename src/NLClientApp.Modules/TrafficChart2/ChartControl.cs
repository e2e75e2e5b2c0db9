/*
 * Draws live traffic: while loaded, a one-second timer sums every adapter's byte counters, stores
 * the change since the last reading, keeps the newest ChartSeconds values and rescales the line to
 * the tallest.
 */
using NLClientApp.Core.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace NLClientApp.TrafficChart2
{
	// A line of the computer's total bytes per second over the last ChartSeconds seconds
	public class ChartControl : Canvas
	{
		readonly Polyline line = new Polyline { Stroke = Brushes.SteelBlue, StrokeThickness = 2 };
		readonly List<long> samples = new List<long>();
		readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
		/// <summary>
		/// Minus one means no baseline yet, so the first tick after loading only stores the total.
		/// </summary>
		long lastTotal = -1;

		public ChartControl()
		{
			ClipToBounds = true;
			Children.Add(line);
			timer.Tick += (s, e) => Sample();
			Loaded += (s, e) => timer.Start();
			Unloaded += (s, e) => { timer.Stop(); lastTotal = -1; };
		}

		void Sample()
		{
			long total = NetworkInterface.GetAllNetworkInterfaces().Select(x => x.GetIPStatistics()).Sum(x => x.BytesReceived + x.BytesSent);
			if (lastTotal >= 0)
			{
				samples.Add(total - lastTotal);
			}
			lastTotal = total;

			// At least two, so the x step divisor seconds - 1 is never zero.
			int seconds = Math.Max(2, GeneralSettings.Default.ChartSeconds);
			if (samples.Count > seconds)
			{
				samples.RemoveRange(0, samples.Count - seconds);
			}
			double max = Math.Max(1, samples.DefaultIfEmpty().Max());
			// With 60 seconds and a width of 590, points sit 10 px apart; a sample equal to max
			// lands at y 0.
			line.Points = new PointCollection(samples.Select((x, i) => new Point(i * ActualWidth / (seconds - 1), ActualHeight * (1 - x / max))));
		}
	}
}
