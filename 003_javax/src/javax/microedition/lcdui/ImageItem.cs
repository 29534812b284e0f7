using System;

using java.lang;
using java.util;

using javax.microedition.lcdui;
using javax.microedition.lcdui.game;

namespace javax.microedition.lcdui
{
  public class ImageItem : Item
{
    
    private System.Windows.Forms.PictureBox mPictureBox;

     /// <summary>
     /// The layout constant for placing the item at the bottom.
     /// </summary>
     public const int LAYOUT_BOTTOM= 0x8 ;

     /// <summary>
     /// Constructs a new image item with the plain appearance mode.
     /// </summary>
     /// <param name="label"> a string label, may be null or empty string  </param>
     /// <param name="img">  image </param>
     /// <param name="layout"> a combination of layout directives, see  <EM  class="code">LAYOUT_</EM>  constants </param>
     /// <param name="altText"> alternate text - may be null   </param>
    public ImageItem(String label, Image img, int layout, String altText) : this(label, img, layout, altText, 0)
  {}
    
    /// <summary>
    /// Constructs a new image item showing the image at its own size.
    /// </summary>
     /// <param name="label"> a string label, may be null or empty string  </param>
     /// <param name="image">  image </param>
     /// <param name="layout"> a combination of layout directives, see  <EM  class="code">LAYOUT_</EM>  constants </param>
     /// <param name="altText"> alternate text - may be null   </param>
     /// <param name="appearanceMode"> The custom appearance mode of the <code>ImageItem</code>. </param>
    public ImageItem(String label, Image image, int layout, String altText, int appearanceMode)
    {
        mPictureBox = new System.Windows.Forms.PictureBox();
        mPictureBox.Image = image.mBitmap;
        Control = mPictureBox;

        Control.Width = image.mBitmap.Width;
        Control.Height = image.mBitmap.Height;

    }
    
}
}
