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
        public const int IMPLICIT   = 1;
        public const int MULTIPLE   = 2;
        public const int EXCLUSIVE  = 3;
        public static Command SELECT_COMMAND = new Command( "Auswahl", 0, 0 );
        public virtual bool useItemCommands( int rowIndex )
        {
            return( true );
        }
        public J2meFrame Panel = new J2meFrame();
        private Command mSelectCommand;
        private int mType;
        public List( String p0, int p1 )
        {
            Title = p0;
            mType = p1;
            Panel.CmdKeyPressed = keyData => { 
                var selectedIndex = getSelectedIndex();
                if ( keyData == Keys.Return && mSelectCommand != null && mCommandListener != null )
                {
                    mCommandListener.commandAction( mSelectCommand, this );
                    return true;
                }
                else if ( keyData == Keys.Down && size() > 0 )
                {
                    selectedIndex++;
                    if ( selectedIndex >= size() )
                        selectedIndex = size() - 1;
                    setSelectedIndex( selectedIndex, true );
                    return true;
                }
                else if ( keyData == Keys.Up && size() > 0 )
                {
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
        public virtual int append( String p0, Image p1 )
        {
            return( append( new valderen.microedition.lcdui.ListItem( p0, p1 ) ) );
        }
        public virtual int size()
        {
            return( Panel.Container.Controls.Count );
        }
        public virtual void set( int p0, String p1, Image p2 )
        {
            var item = (IJ2meListItem)Panel.Container.Controls[p0];
            item.ListText.Text = p1;
        }
        public virtual void delete( int p0 )
        {
            Panel.Container.Controls.RemoveAt( p0 );
        }
        public virtual String getString( int p0 )
        {
            return ( ( IJ2meListItem )Panel.Container.Controls[p0] ).ListText.Text;
        }
        public override void addCommand( Command p0 )
        {
            base.addCommand( p0 );
            Panel.CommandBar.apply( this, Commands, cmd => { if ( mCommandListener != null ) mCommandListener.commandAction( cmd, this ); } );
        }
        public override void removeCommand( Command p0 )
        {
        }
        public virtual void deleteAll()
        {
            Panel.Container.Controls.Clear();
        }
        public virtual bool isSelected( int p0 )
        {
            var control = (IJ2meListItem)Panel.Container.Controls[p0];
            return control.Selected;
        }
        public virtual int getSelectedIndex()
        {
            var controls = Panel.Container.Controls.OfType<IJ2meListItem>().ToList();
            for ( int i = 0; i < controls.Count; i++ )
            {
                var item = controls[i];
                if ( item.Selected )
                    return i;
            }
            return 0;
        }
        public virtual int getSelectedFlags( bool[] p0 )
        {
            var items = Panel.Container.Controls.OfType<IJ2meListItem>().ToList();
            int count = 0;
            for ( int i = 0; i < items.Count; i++ )
            {
                p0[i] = items[i].Selected;
                if ( p0[i] ) count++;
            }
            return ( count );
        }
        public virtual void setSelectedFlags( bool[] p0 )
        {
            if ( mType != MULTIPLE )
            {
                if ( Array.IndexOf( p0, true ) >= 0 ) setSelectedIndex( Array.IndexOf( p0, true ), true );
                return;
            }
            for ( int i = 0; i < size(); i++ )
                ( (IJ2meListItem)Panel.Container.Controls[i] ).Selected = p0[i];
        }
        public virtual void insert( int p0, String p1, Image p2 )
        {
            append( p1, p2 );
            var con = Panel.Container;
            con.Controls.SetChildIndex( con.Controls[con.Controls.Count - 1], p0 );
            int top = 2;
            foreach ( Control c in con.Controls )
            {
                c.Top = top;
                top += c.Height + 3;
            }
        }
        public virtual Image getImage( int p0 )
        {
            var img = ( (IJ2meListItem)Panel.Container.Controls[p0] ).Image.Image;
            return img == null ? null : new Image( img );
        }
        public virtual void setFitPolicy( int p0 )
        {
        }
        public virtual int getFitPolicy()
        {
            return 0;
        }
        public virtual void setFont( int p0, Font p1 )
        {
        }
        public virtual Font getFont( int p0 )
        {
            return null;
        }
        public int getItemIdByItemName( string name )
        {
            for ( int i = 0; i < size(); i++ )
                if ( getString( i ) == name ) return i;
            return -1;
        }
        public bool isLayoutChanged()
        {
            return false;
        }
        public virtual void setSelectedIndex( int p0, bool p1 )
        {
            var curItem = (IJ2meListItem)Panel.Container.Controls[p0];
            if ( mType == MULTIPLE )
            {
                curItem.Selected = p1;
                return;
            }
            curItem.Selected = true;
            var forUnselection = Panel.Container.Controls.OfType<IJ2meListItem>().Where( ch => ch != curItem ).ToList();
            forUnselection.ForEach( ch => ch.Selected = false );
        }
        public virtual void setSelectCommand( Command p0 )
        {
            addCommand( p0 );
            mSelectCommand = p0;
        }
        public int append( ListItem item )
        {
            var ctrl = listItem2Control( item );
            if ( size() == 0 )
                ( (IJ2meListItem)ctrl ).Selected = true;
            var index = appendControl( Panel, ctrl );
            if ( Changed != null )
            {
                Changed();
            }
            return( index );
        }
        Control listItem2Control( ListItem item )
        {
            var fc = item as IListItemControlFactory;
            if ( fc != null )
            {
                var result = fc.createItemControl();
                if ( result != null )
                    return( result );
            }
            IJ2meListItem r;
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
            if ( mType == MULTIPLE )
                r.ClickedRecursive = it => r.Selected = !r.Selected;
            else
                r.ClickedRecursive += clickedRecursive;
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
