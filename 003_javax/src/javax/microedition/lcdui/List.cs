/*
 * Implements a selectable list screen on Windows Forms by keeping each entry as a child control of
 * Panel.Container. That control collection is the only item store, so list indices map straight
 * onto it. Entries come from ListItem objects, which listItem2Control turns into a factory-made
 * control or into a simple or complex built-in control. Selection lives on each control's Selected
 * flag: MULTIPLE lists toggle items independently, while every other type clears the other items
 * whenever one is selected. Arrow keys, clicks and double clicks either update that state or fire
 * the select command through the registered command listener.
 */
using valderen.microedition.lcdui;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using javax.microedition.lcdui.impl;

namespace javax.microedition.lcdui
{
    public partial class List
        : Screen, Choice, ListEx
    {
        /// <summary>
        /// Only MULTIPLE changes behaviour in this class; IMPLICIT and EXCLUSIVE both take the
        /// single-selection paths.
        /// </summary>
        public const int IMPLICIT   = 1;
        public const int MULTIPLE   = 2;
        public const int EXCLUSIVE  = 3;
        public static Command SELECT_COMMAND = new Command( "Auswahl", 0, 0 );
        public virtual bool useItemCommands( int rowIndex )
        {
            return( true );
        }
        /// <summary>
        /// Hosts the list: its Container holds one child control per entry, its CommandBar shows
        /// the commands, and its CmdKeyPressed hook receives key presses.
        /// </summary>
        public J2meFrame Panel = new J2meFrame();
        /// <summary>
        /// Command fired on Return and on double-click; it stays null until setSelectCommand runs,
        /// and until then those inputs do nothing.
        /// </summary>
        private Command mSelectCommand;
        /// <summary>
        /// List type passed to the constructor; it is only ever compared against MULTIPLE.
        /// </summary>
        private int mType;
        public List( String title, int type )
        {
            Title = title;
            mType = type;
            // The key hook returns true for keys it consumed and false for all others.
            Panel.CmdKeyPressed = keyData => { 
                // The starting index comes from getSelectedIndex, which yields 0 when nothing is
                // selected, so pressing Down with no selection lands on index 1.
                var selectedIndex = getSelectedIndex();
                // Return needs both a select command and a listener; if either is missing, the key
                // falls through to return false.
                if ( keyData == Keys.Return && mSelectCommand != null && mCommandListener != null )
                {
                    mCommandListener.commandAction( mSelectCommand, this );
                    return true;
                }
                else if ( keyData == Keys.Down && size() > 0 )
                {
                    // Down moves one row and clamps at the last index: with 3 items and row 2
                    // selected, the selection stays at row 2.
                    selectedIndex++;
                    if ( selectedIndex >= size() )
                        selectedIndex = size() - 1;
                    setSelectedIndex( selectedIndex, true );
                    return true;
                }
                else if ( keyData == Keys.Up && size() > 0 )
                {
                    // Up clamps at 0, so the first row stays selected.
                    selectedIndex--;
                    if ( selectedIndex < 0 )
                        selectedIndex = 0;
                    setSelectedIndex( selectedIndex, true );
                    return true;
                }
                return false;
            };
            Panel.Width         = 800;
            Panel.SizeChanged   += Panel_SizeChanged;
        }
        public void showTopAnimated( Displayable disp, int yoffset )
        {
        }
        public bool isVisibleAsOverlay()
        {
            return( false );
        }
        public void hideAnimated()
        {
            throw new Exception("Not implemented!");
        }
        void Panel_SizeChanged( object sender, EventArgs e )
        {
        }
        public override Control Control
        {
            get
            {
                return( this.Panel );
            }
        }
        /// <summary>
        /// Wraps the text and image in a ListItem and delegates to append(ListItem), so first-entry
        /// selection and the Changed notification apply here too.
        /// </summary>
        public virtual int append( String text, Image image )
        {
            return( append( new valderen.microedition.lcdui.ListItem( text, image ) ) );
        }
        /// <summary>
        /// Counts every child control of the container, whether or not it implements IJ2meListItem.
        /// </summary>
        public virtual int size()
        {
            return( Panel.Container.Controls.Count );
        }
        public virtual void set( int index, String text, Image image )
        {
            // The index addresses the raw control collection; the cast throws if that child is not
            // an IJ2meListItem.
            var item = (IJ2meListItem)Panel.Container.Controls[index];
            item.ListText.Text = text;
        }
        public virtual void delete( int index )
        {
            Panel.Container.Controls.RemoveAt( index );
        }
        public virtual String getString( int index )
        {
            return ( ( IJ2meListItem )Panel.Container.Controls[index] ).ListText.Text;
        }
        public override void addCommand( Command command )
        {
            base.addCommand( command );
            // Rebuilds the command bar from all Commands after each addition. The callback reads
            // mCommandListener at click time, so a listener set later still receives commands, and
            // clicks made before any listener exists are ignored.
            Panel.CommandBar.apply( this, Commands, cmd => { if ( mCommandListener != null ) mCommandListener.commandAction( cmd, this ); } );
        }
        public override void removeCommand( Command command )
        {
        }
        public virtual void deleteAll()
        {
            Panel.Container.Controls.Clear();
        }
        public virtual bool isSelected( int index )
        {
            var control = (IJ2meListItem)Panel.Container.Controls[index];
            return control.Selected;
        }
        public virtual int getSelectedIndex()
        {
            // Scans only the controls that implement IJ2meListItem, so the returned position
            // matches Controls indices only when every child implements it. The first selected
            // item wins, and 0 is returned when none is selected, including on an empty list.
            var controls = Panel.Container.Controls.OfType<IJ2meListItem>().ToList();
            for ( int i = 0; i < controls.Count; i++ )
            {
                var item = controls[i];
                if ( item.Selected )
                    return i;
            }
            return 0;
        }
        public virtual int getSelectedFlags( bool[] selectedFlags )
        {
            // The caller's array must hold at least as many entries as there are IJ2meListItem
            // children, or the write throws. The result is the number of selected items; for
            // example, flags {true, false, true} give 2.
            var items = Panel.Container.Controls.OfType<IJ2meListItem>().ToList();
            int count = 0;
            for ( int i = 0; i < items.Count; i++ )
            {
                selectedFlags[i] = items[i].Selected;
                if ( selectedFlags[i] ) count++;
            }
            return ( count );
        }
        public virtual void setSelectedFlags( bool[] selectedFlags )
        {
            // Non-MULTIPLE lists honour only the first true flag, which is selected while the
            // others are cleared through setSelectedIndex; an all-false array leaves the selection
            // unchanged.
            if ( mType != MULTIPLE )
            {
                if ( Array.IndexOf( selectedFlags, true ) >= 0 ) setSelectedIndex( Array.IndexOf( selectedFlags, true ), true );
                return;
            }
            // MULTIPLE copies one flag per item, so the array must be at least size() entries
            // long.
            for ( int i = 0; i < size(); i++ )
                ( (IJ2meListItem)Panel.Container.Controls[i] ).Selected = selectedFlags[i];
        }
        public virtual void insert( int index, String text, Image image )
        {
            // Appends first and then moves the new last control to index, so every side effect of
            // append still happens, such as selecting the first entry of an empty list.
            append( text, image );
            var con = Panel.Container;
            con.Controls.SetChildIndex( con.Controls[con.Controls.Count - 1], index );
            // Re-stacks every control vertically, starting 2 pixels down with 3-pixel gaps:
            // heights 20, 30 and 20 give tops of 2, 25 and 58.
            int top = 2;
            foreach ( Control c in con.Controls )
            {
                c.Top = top;
                top += c.Height + 3;
            }
        }
        public virtual Image getImage( int index )
        {
            // Returns a new Image that wraps the control's bitmap on each call, or null when the
            // item has no picture.
            var img = ( (IJ2meListItem)Panel.Container.Controls[index] ).Image.Image;
            return img == null ? null : new Image( img );
        }
        public virtual void setFitPolicy( int fitPolicy )
        {
        }
        public virtual int getFitPolicy()
        {
            return 0;
        }
        public virtual void setFont( int index, Font font )
        {
        }
        public virtual Font getFont( int index )
        {
            return null;
        }
        public int getItemIdByItemName( string name )
        {
            // The first exact, case-sensitive text match found through getString wins; -1 is
            // returned when no entry has that text.
            for ( int i = 0; i < size(); i++ )
                if ( getString( i ) == name ) return i;
            return -1;
        }
        public bool isLayoutChanged()
        {
            return false;
        }
        public virtual void setSelectedIndex( int index, bool selected )
        {
            // In MULTIPLE mode, only this item's flag changes, and it takes the requested value.
            var curItem = (IJ2meListItem)Panel.Container.Controls[index];
            if ( mType == MULTIPLE )
            {
                curItem.Selected = selected;
                return;
            }
            // Other list types do not consult the selected argument: this item is always selected
            // and every other IJ2meListItem is cleared.
            curItem.Selected = true;
            var forUnselection = Panel.Container.Controls.OfType<IJ2meListItem>().Where( ch => ch != curItem ).ToList();
            forUnselection.ForEach( ch => ch.Selected = false );
        }
        public virtual void setSelectCommand( Command command )
        {
            // Adds the command to the bar and then records it as the command fired by Return and
            // by double-click.
            addCommand( command );
            mSelectCommand = command;
        }
        public int append( ListItem item )
        {
            var ctrl = listItem2Control( item );
            // The first entry of an empty list starts selected; the cast requires every produced
            // control, factory-made ones included, to implement IJ2meListItem.
            if ( size() == 0 )
                ( (IJ2meListItem)ctrl ).Selected = true;
            // appendControl supplies the index that is returned to the caller; Changed is invoked
            // afterwards, and only when it is not null.
            var index = appendControl( Panel, ctrl );
            if ( Changed != null )
            {
                Changed();
            }
            return( index );
        }
        Control listItem2Control( ListItem item )
        {
            // A ListItem that is also a control factory supplies its own control; a null result
            // falls back to the built-in controls, as does a plain ListItem.
            var fc = item as IListItemControlFactory;
            if ( fc != null )
            {
                var result = fc.createItemControl();
                if ( result != null )
                    return( result );
            }
            IJ2meListItem r;
            // A non-empty description selects the complex control, which gets a description label;
            // otherwise the simple control is used.
            if ( !string.IsNullOrEmpty( item.mDescriptionText ) )
            {
                r = new J2meListItemComplex();
                r.Description.Text = item.mDescriptionText;
            }
            else
            {
                r = new J2meListItemSimple();
            }
            r.ListText.Text = item.mText;
            if ( item.mIcon != null )
            {
                r.Image.Image = item.mIcon.mBitmap;
            }
            // MULTIPLE assigns a toggle handler that flips only this item, replacing any earlier
            // handler; other types add clickedRecursive, which clears every other item.
            if ( mType == MULTIPLE )
                r.ClickedRecursive = it => r.Selected = !r.Selected;
            else
                r.ClickedRecursive += clickedRecursive;
            // Double-click is wired for every list type and fires the select command.
            r.DoubleClickedRecursive += doubleClickedRecursive;
            return (Control)r;
        }

        void doubleClickedRecursive( Object curItem )
        {
            if ( mCommandListener != null && mSelectCommand != null )
            {
                mCommandListener.commandAction( mSelectCommand, this );
            }
        }
        void clickedRecursive( Object curItem )
        {
            // Clears Selected on every item except the clicked one, compared by reference; the
            // clicked item's own flag is not set here.
            var forUnselection = Panel.Container.Controls.OfType<IJ2meListItem>().Where( ch => ch != curItem ).ToList();
            forUnselection.ForEach( ch => ch.Selected = false );
        }
        public void setVisualisationMode( VisualisationMode mode )
        {
        }
        public IWidget getWidget()
        {
            return( null );
        }
        public VisualisationMode getVisualisationMode()
        {
            return( VisualisationMode.Default );
        }
    }
}
