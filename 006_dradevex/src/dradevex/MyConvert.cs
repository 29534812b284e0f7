/*
 * Converts points, sizes, rectangles, fonts and colours to and from bracketed key=value text such
 * as "(X=3,Y=4)", as used by IniFile, and reads a text file into one string. The parsers strip the
 * outer characters and hand the rest to ParameterHash with ',' as the separator.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace dradevex
{
	class MyConvert
	{
		static string removeBrackets(string s)
		{
			// Drops the first and last characters whatever they are: "(X=3,Y=4)" becomes
			// "X=3,Y=4", and trimmed input shorter than 2 characters gives an empty string.
			s = s.Trim();
			
			if (s.Length < 2) return "";
			
			return s.Substring(1, s.Length -2);
		}
		
		// Point
		// -----
		public static string ToString(Point pt)
		{
			return "(X=" + pt.X + ",Y=" + pt.Y + ")";
		}
		
		public static Point ToPoint(string str)
		{
			ParameterHash parasH = new ParameterHash(removeBrackets(str),',');
			
			return new Point(parasH.GetInteger("X"), parasH.GetInteger("Y"));
		}
		
		
		// Size
		// ----
		public static string  ToString(Size sz)
		{
			return "(Width=" + sz.Width + ",Height=" + sz.Height + ")";
		}
		
		public static Size ToSize(string str)
		{
			ParameterHash parasH = new ParameterHash(removeBrackets(str),',');
			
			return new Size(parasH.GetInteger("Width"), parasH.GetInteger("Height"));
		}
		
		public static string ToString(Rectangle rect)
		{
			return "(X=" + rect.X + ",Y=" + rect.Y + ",Width=" + rect.Width + ",Height=" + rect.Height + ")";
		}
		
		public static Rectangle ToRectangle(string str)
		{
			ParameterHash parasH = new ParameterHash(removeBrackets(str),',');
			
			return new Rectangle(parasH.GetInteger("X"),
			                     parasH.GetInteger("Y"), 
			                     parasH.GetInteger("Width"), 
			                     parasH.GetInteger("Height"));
		}

		public static Font ToFont(string str)
		{
			ParameterHash parasH = new ParameterHash(removeBrackets(str),',');

			FontStyle fs = FontStyle.Regular;
			
			// A style flag is set only for the exact lowercase text "true"; name defaults to Arial
			// and size to 12.
			string bold = parasH.GetString("bold");
			
			if (bold != null && bold == "true")
				fs |= FontStyle.Bold;
			
			string italic = parasH.GetString("italic");
			if (italic != null && italic == "true")
				fs |= FontStyle.Italic;

			string underline = parasH.GetString("underline");
			if (underline != null && underline == "true")
				fs |= FontStyle.Underline;
			
			string name = parasH.GetString("name", "Arial");
			int size = parasH.GetInteger("size", 12);
			
			return new Font(name, size, fs);
		}

		
		public static Color ToColor(string str)
		{
			ParameterHash parasH = new ParameterHash(removeBrackets(str),',');
			
			// Without an alpha key the colour is fully opaque, and each missing colour component
			// defaults to 192.
			if (parasH.GetString("alpha") == null)
			{
				return Color.FromArgb(parasH.GetInteger("red",192),
				                      parasH.GetInteger("green",192),
				                      parasH.GetInteger("blue",192));
			}
			else
			{
				return Color.FromArgb(parasH.GetInteger("alpha",255),
				                      parasH.GetInteger("red",192),
				                      parasH.GetInteger("green",192),
				                      parasH.GetInteger("blue",192));
			}
		}
		

		public static string convertFile2String(string file)
		{
			string sRet = "";
			
			using( var sr = new StreamReader( file ) ) 
			{
				string line;
				while( ( line = sr.ReadLine() ) != null ) 
				{
					// Each line ends in "\n" whatever the file used, so a non-empty file always
					// ends with "\n" and an empty one gives "".
					sRet += line + "\n";
				}
			}
			
			return sRet;
		}
		
	}
}
