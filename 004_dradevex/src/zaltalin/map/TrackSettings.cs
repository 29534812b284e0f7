/*
 * Describes how tracks are drawn: fill, point and line styles, grouped into a normal, an edit and
 * a height-profile style, all reached through the TrackSettings singleton. Properties carry
 * Configurable names and range constraints for a property editor. Styles that implement
 * IPropertyViewChanged cache a GDI+ brush or pen and drop it when a change is reported, so the
 * next access rebuilds it from the current values. TrackSettings passes its own change
 * notifications on as the Changed event, with the property name.
 */
using System;
using System.Drawing;
using zaltalin.Gui.property;


namespace zaltalin.map {
	public class FillStyle : IPropertyViewChanged {
		[Configurable(Name = "Farbe")]
		public Color Color { get; set; }
		public FillStyle(Color color) {
			this.Color = color;
		}
		/// <summary>
		/// Built lazily from Color on first access and reused until PropertyValueChanged clears it.
		/// </summary>
		private Brush brush;
		public Brush Brush {
			get {
				if (brush == null) brush = new SolidBrush(Color);
				return brush;
			}
		}

		public void PropertyValueChanged(object instance, System.Reflection.PropertyInfo pi) {
			brush = null;
		}
	}
	/// <summary>
	/// Style eines Track-Punktes
	/// </summary>
	public class TrackPointStyle : FillStyle , IPropertyViewChanged {
		[Configurable(Name = "Größe")]
		[ConfigurableConstraintRange(0, 20)]
		public int Size { get; set; }
		public TrackPointStyle(Color col, int size) : base(col) {
			this.Size = size;
		}
		/// <summary>
		/// Centers a circle of diameter Size on p, and integer division rounds the offset down:
		/// Size 5 at (10,10) fills a 5x5 box starting at (8,8). Size 0 draws nothing visible.
		/// </summary>
		public void draw(Graphics gr, Point p) {
			gr.FillEllipse(Brush, p.X - Size / 2, p.Y - Size / 2, Size, Size);
		}
	}

	public class TrackLineStyle : IPropertyViewChanged{
		[Configurable(Name = "Farbe")]
		public Color Color { get; set; }
		[Configurable(Name = "Strichstärke")]
		[ConfigurableConstraintRange(1, 20)]
		public int PenSize { get; set; }
		[Configurable(Name = "Strichliert")]
		public bool Dotted { get; set; }
		public TrackLineStyle(Color col, int size, bool dotted) {
			this.Color = col;
			this.PenSize = size;
			this.Dotted = dotted;
		}

		/// <summary>
		/// Cached pen: Color, PenSize and Dotted are read only when it is created, so a change
		/// takes effect only after PropertyValueChanged resets the pen.
		/// </summary>
		private Pen pen;
		public Pen Pen{
			get{
				if (pen == null) {
					pen = new Pen(Color, PenSize);
					pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
					pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
					pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
					if (Dotted) {
						pen.DashCap = System.Drawing.Drawing2D.DashCap.Round;
						// GDI+ scales dash pattern entries by the pen width, so each dash and each
						// gap is PenSize long.
						pen.DashPattern = new float[] { 1, 1 };
					}
				}
				return pen;
			}
		}
		public void PropertyValueChanged(object instance, System.Reflection.PropertyInfo pi) {
			pen = null;
		}
	}

	/// <summary>
	/// Track-Stil des Höhenprofils
	/// </summary>
	public class TrackHeithtModelStyle {
		[Configurable(Name = "Track Linie")]
		public TrackLineStyle Line { get; set; }
		[Configurable(Name = "Füllung unter der Linie")]
		public FillStyle FillStyle { get; set; }
		public TrackHeithtModelStyle(TrackLineStyle lineStyle, FillStyle fillStyle) {
			this.Line = lineStyle;
			this.FillStyle = fillStyle;
		}
	}

	/// <summary>
	/// Style einer Track-Darstellung
	/// </summary>
	public class TrackStyle{
		[Configurable(Name = "Track Linie")]
		public TrackLineStyle Line { get; set; }
		[Configurable(Name = "Track Linie zwischen Segmenten")]
		public TrackLineStyle LineBetweenSegment { get; set; }
		[Configurable(Name = "Punkte")]
		public TrackPointStyle Points { get; set; }
		[Configurable(Name = "Punkt markiert")]
		public TrackPointStyle PointsSelected { get; set; }
		public TrackStyle(TrackLineStyle lineStyle, TrackLineStyle lineStyleBetweenSegments, TrackPointStyle points, TrackPointStyle pointSelected) {
			this.Line = lineStyle;
			this.LineBetweenSegment = lineStyleBetweenSegments;
			this.Points = points;
			this.PointsSelected = pointSelected;
		}
	}

	/// <summary>
	/// Globale Einstellungen für Tracks
	/// </summary>
	public class TrackSettings : IPropertyViewChanged {
		[Configurable(Name = "Track-Stil (Normal)")]
		public TrackStyle TrackStyleNormal { get; set; }
		[Configurable(Name = "Track-Stil (Edit)")]
		public TrackStyle TrackStyleEdit { get; set; }

		[Configurable(Name = "Track-Stil Höhenprofil")]
		public TrackHeithtModelStyle TrackStyleHeightModel { get; set; }

		private static TrackSettings instance;
		/// <summary>
		/// Private, so instances come only from me(). Most defaults use alpha 128 for
		/// half-transparent drawing; normal points have size 0 and so draw nothing, unlike the
		/// size-5 selected points.
		/// </summary>
		private TrackSettings (){
			TrackStyleNormal = 
					new TrackStyle(
						new TrackLineStyle(Color.FromArgb(128, 0xf0, 0x20, 0xf0), 5, false),
						new TrackLineStyle(Color.FromArgb(128, 0xf0, 0x20, 0xf0), 2, true),
						new TrackPointStyle(Color.FromArgb(128, 0xf0, 0x20, 0xf0), 0),
						new TrackPointStyle(Color.FromArgb(160, 0xf0, 0x20, 0xf0), 5));
			TrackStyleEdit =
					new TrackStyle(
						new TrackLineStyle(Color.FromArgb(128, 0x00, 0xff, 0x00), 6, false),
						new TrackLineStyle(Color.FromArgb(128, 0x00, 0xff, 0x00), 2, true),
						new TrackPointStyle(Color.FromArgb(0xff, 0x00, 0x00, 0xff), 6),
						new TrackPointStyle(Color.FromArgb(0xff, 0xff, 0x00, 0x00), 6));
			TrackStyleHeightModel =
				new TrackHeithtModelStyle(new TrackLineStyle(Color.DarkBlue, 3, false),
					new FillStyle(Color.FromArgb(100, 0x00, 0x00, 0xff)));
        }

		#region changeable
		public event Action<String> Changed;
		private void changed(String propertyName, object prevValue, object newValue) {
		}
		
		/// <summary>
		/// Raises Changed with the name of the changed property; nothing happens when no handler is
		/// attached.
		/// </summary>
		public void PropertyValueChanged(object instance, System.Reflection.PropertyInfo pi) {
			if (Changed != null) Changed(pi.Name);
		}
		
		#endregion

		/// <summary>
		/// Double-checked lazy creation: the lock is taken only while instance is still null, and
		/// the second check keeps two threads that both passed the first check from each building
		/// an instance.
		/// </summary>
		public static TrackSettings me() {
			if (instance == null) {
				lock (typeof(TrackSettings)) {
					if (instance == null) {
						instance = new TrackSettings();
					}
				}
			}
			return instance;
		}
	}
}
