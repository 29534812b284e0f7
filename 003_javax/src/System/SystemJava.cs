/*
 * Provides Java System-style helpers: shared out and err streams, a one-key property lookup,
 * millisecond clocks measured from java.util.Date.JavaEpoch, array copy and allocation, and
 * unsigned right shifts. It also keeps a profiling tree. MeasureBegin adds a new entry under the
 * current entry, or under the root when there is none, and makes it current. It returns a closure;
 * MeasureEnd runs that closure, which stores the elapsed Stopwatch ticks and restores the entry
 * that was current before. MeasureReport prints the tree depth-first.
 */
using System;
using java.lang;
using System.Diagnostics;
using System.Collections.Generic;

namespace System {
	public static class SystemJava {
		/// <summary>
		/// out and err are separate instances, but both reach the same process console because
		/// neither wraps a stream.
		/// </summary>
		private static ConsoleJava _out = new ConsoleJava();

		public static ConsoleJava @out {
			get {return _out;}
		}
		
		private static ConsoleJava _err = new ConsoleJava();
		
		public static ConsoleJava err {
			get {return _err;}
		}

		public static string getProperty(string propname)
		{
			// Only this key is recognised; any other name, including null, yields null.
			if (propname=="microedition.platform") {
				return "iPhone";
			}
			return null;
		}
		
		public static long currentTimeMillis() {
			// DateTime ticks are 100 ns, so dividing by 10,000 gives whole milliseconds; for
			// example, 1.5 s after the epoch is 15,000,000 ticks, which gives 1500.
			return (DateTime.UtcNow - java.util.Date.JavaEpoch).Ticks / 10000;
		}
		
		public static long toJavaTime(DateTime dt) {
			return (dt - java.util.Date.JavaEpoch).Ticks / 10000;
		}

		public static void gc()
		{
			 
		}
		
		public static void arraycopy(object src, int srcPos, object dest, int destPos, int length) {
			// Both objects must be arrays or the cast throws; Array.Copy also requires compatible
			// element types.
			Array.Copy((Array)src, srcPos, (Array)dest, destPos, length);
		}
		
		
		/// <summary>
		/// Builds a jagged array. A negative first size returns null, and a second size of zero or
		/// less leaves every row null, so (3, 0) gives three null rows.
		/// </summary>
		public static ArrayType[][] ArrayInit<ArrayType>(int size1, int size2) {
			if (size1 < 0) {
				return null;
			}
			ArrayType[][] ret = new ArrayType[size1][];
			if (size2 > 0) {
				for (int i = 0; i < size1; ++i) {
					ret[i] = new ArrayType[size2];
				}
			}
			return ret;

		}
		
		/// <summary>
		/// Casting to unsigned makes the shift fill with zeros, as Java's &gt;&gt;&gt; does; for
		/// example, -8 shifted by 28 gives 15.
		/// </summary>
		public static int BitShiftRight(int value, int digits) {
			return (int)((uint)value >> digits);
		}
		
		public static long BitShiftRight(long value, int digits) {
			return (long)((ulong)value >> digits);
		}


		#region Measurement/Profiling methods

		/// <summary>
		/// A node of the measurement tree. StartTimeStamp holds DateTime ticks, Duration holds
		/// Stopwatch ticks, and Watches holds the nested measurements in start order.
		/// </summary>
		private class WatchEntry {

			public long StartTimeStamp;
			public string Name;
			public long Duration;
			public List<WatchEntry> Watches = new List<WatchEntry>();

			/// <summary>
			/// Sums only the direct children, not deeper descendants.
			/// </summary>
			public long DurationChilds {
				get {
					long ret = 0;
					Watches.ForEach(w=>{ret+=w.Duration;});
					return ret;
				}
			}
			
			public override string ToString ()
			{
				string childs = "";
				if (Watches.Count>0) {
					// The children's total is shown only when children exist, giving "Name: own /
					// children".
					childs = " / "+toFormatedMillis(DurationChilds);
				}
				return Name+": "+toFormatedMillis(Duration)+childs;
			}
			
			public static string toFormatedMillis(long ticks) {
				// Formats with four decimals, taking 10,000 ticks as one millisecond; 12345 ticks
				// gives 1.2345.
				return string.Format("{0:0.0000}",toMillis(ticks));
			}
			
			private static double toMillis(long ticks) {
				return ticks / (10000.0D);
			}
			
		}
		
		/// <summary>
		/// Stays null until the first begin or reset; until then, entries attach to RootWatch.
		/// </summary>
		private static WatchEntry CurrentWatch;
		
		private static WatchEntry RootWatch = new WatchEntry{Name="Root"};


		/// <summary>
		/// rename this method for disabling measurment on runtime! Use the returned object with MeasureEnd() to end the measurement manually!
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static object MeasureBegin(string name) {

			Stopwatch stopWatch = new Stopwatch();
			// Saved so that the closure can restore it. Because of this, begins and ends must
			// nest, or the current entry is left wrong.
			WatchEntry prevCurrent = SystemJava.CurrentWatch;

			var watch = new WatchEntry { Name = name };
			watch.StartTimeStamp = DateTime.Now.Ticks;
			(SystemJava.CurrentWatch ?? RootWatch).Watches.Add(watch);
			SystemJava.CurrentWatch = watch;

			stopWatch.Start();

			Action finish = ()=>{
				stopWatch.Stop();
				watch.Duration = stopWatch.ElapsedTicks;
				
				SystemJava.CurrentWatch = prevCurrent;

			};
			
			return finish; 
		}

		
		/// <summary>
		/// Ends a measurement started with MeasureBegin, refer to MeasureBegin.
		/// </summary>
		/// <param name="o"></param>
		public static void MeasureEnd(object o) {
			((Action)o)();
		}

		/// <summary>
		/// rename this method for disabling measurment on runtime!
		/// </summary>
		/// <param name="name"></param>
		/// <param name="action"></param>
		public static void Measure(string name, Action action) {
			
			// Runs the action without recording any timing.
			action();
			
		}
		
		public static void MeasureReset() {
			// Later begins attach under the root again, and all collected entries are discarded.
			CurrentWatch = RootWatch;
			CurrentWatch.Watches.Clear();
		}

		private static void showWatch(string indent, WatchEntry we)
		{
			 
			string tsx = WatchEntry.toFormatedMillis(we.StartTimeStamp); 

			Console.WriteLine(tsx+indent+"- "+we.ToString());
			// Recurses depth-first, adding two spaces of indent at each level.
			we.Watches.ForEach(w=>showWatch(indent+"  ",w));
		}
		
		public static void MeasureReport() {
			showWatch("",RootWatch);
		}
		
		#endregion
	}
}
