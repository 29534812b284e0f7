/*
 * Borderless black form that pops up topmost near the primary screen's bottom-right corner, 10
 * pixels from the right edge and 50 from the bottom.
 */
using System.Windows.Forms;
using System.Drawing;

namespace valderen.filesync{
public class PopupTopmostForm: System.Windows.Forms.Form{
  public bool IsCreated { get; private set; }
  
  public PopupTopmostForm() {
    
    StartPosition = FormStartPosition.Manual;
    
    FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
    
    BackColor = Color.Black;
    Shown += (obj,evt) => {
      TopMost = true;
      IsCreated = true;
    };
    

  }
  
  public new void Show() {
    Location =
      new Point(
        Screen.PrimaryScreen.Bounds.Width - Width - 10 ,
        Screen.PrimaryScreen.Bounds.Height - Height - 50
      );
      
    TopMost = true;
    
    Visible = true;
    
    // Until the Shown handler has run once, the base Show is still called; after that, setting
    // Visible is what shows the form again.
    if (!IsCreated)
      base.Show();
    
  }
}
}
