/*
 * Splits a packed 0xAARRGGBB int into its channels, each scaled to a float from 0 to 1.
 */
using java.lang;
using java.util;

using javax.microedition.lcdui;
using javax.microedition.lcdui.game;

namespace javax.microedition.lcdui
{
  public class Color 
  {
    // Methods -------------------------------------------------------
   public static float getRed(int color)
    {
        // Masking with 0xFF discards the sign bits left by the arithmetic shift; for 0x80FF8000
        // this gives red 255/255 = 1.0.
        color=((color >> 16) & 0xFF);
        return   color / 255f;
    }
    public static float getBlue(int color)
    {
        color = ((color >> 0) & 0xFF); 
        return   color / 255f;
    }
    public static float getGreen(int color)
    {
        color = ((color >> 8) & 0xFF);
        return color / 255f;
    } 
    public static float getAlpha(int color)
    {
        // An alpha byte of 0 is read as fully opaque, so 0x00FF0000 gives alpha 1.0, while
        // 0x80FF0000 gives 128/255, about 0.502.
        if (((color >> 24) & 0xFF)==0)
        {
            return 1.0f;
        }
        color = ((color >> 24) & 0xFF);
        return color / 255f;
    }
  }
}
