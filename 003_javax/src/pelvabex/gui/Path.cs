/*
 * A drawing path whose methods have no effect: draw and fill produce no output, isClean and
 * hasLine return false, addArc returns its end angle, and getScaledPath returns the same unscaled
 * instance. setEffect ignores the effect constants.
 */
using java.lang;

using javax.microedition.lcdui;

namespace pelvabex.gui {
	public class Path
	{
		public const  int NO_EFFECT = 0;
		public const  int CORNER_EFFECT = 1;
		public const  int DASH_EFFECT = 2;
		public const  int DOTLINE_EFFECT = 3;
		
		public void clean() {
			
		}

		public bool isClean() {
			return false;
		}

		public void initTo(int x, int y) {

		}

		public void moveTo(int x, int y) {

		}

		public void lineTo(int x, int y) {

		}


		public void draw(Graphics g, int x, int y) {

		}

		public void draw(Graphics g) {

		}

		public void setEffect(int effect, Graphics g) {

		}

		public float addArc(int x, int y, int r, float start, float end) {
			return end;
		}

		public void closePath() {

		}

		public void fill(Graphics gr) {

		}
		public void fill(Graphics gr, int x, int y) {

		}
		
		public Path getScaledPath(float scale) {
			return this;
		}

		public bool hasLine() {
			return false;
		}
		
		public Path()
		{
		}
	}
}
