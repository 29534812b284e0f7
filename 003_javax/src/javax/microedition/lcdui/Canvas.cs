/*
 * Supplies the abstract drawing surface type that screens derive from.
 * Subclasses must implement paint. Only the constructors, the constants and the Control
 * property work, and Control returns null, so no Windows Forms control backs the canvas. Every
 * size query, repaint, event callback and capability check throws NotImplementedException.
 */
using System;
using java.io;
using valderen;
using System.Windows.Forms;

namespace javax.microedition.lcdui
{
    public abstract class Canvas : Displayable
    {
        /// <summary>
        /// useOGL is ignored; this chains to the parameterless constructor, which does nothing.
        /// </summary>
        public Canvas(bool useOGL)
            : this()
        {
        }

        public Canvas()
        {
        }

        /// <summary>
        /// Game action codes. FIRE and UP share the values 1 and 2 with TOP and BOTTOM below, so
        /// values from the two groups must not be compared with each other.
        /// </summary>
        public const int FIRE = 1;

        public const int UP = 2;

        public const int DOWN = 3;

        /// <summary>
        /// Anchor bits: LEFT and RIGHT are the single bits 4 and 8, and they combine with TOP or
        /// BOTTOM, so TOP | LEFT is 5.
        /// </summary>
        public const int TOP = 1;

        public const int BOTTOM = 2;

        public const int LEFT = 4;

        public const int RIGHT = 8;

        public override int getWidth()
        {
            throw new NotImplementedException();
        }

        public override int getHeight()
        {
            throw new NotImplementedException();
        }
        public override System.Windows.Forms.Control Control
        {
            get
            {
                // Returning null means no control is created for this displayable.
                return null;
            }
        }
        public virtual bool isDoubleBuffered()
        {
            throw new NotImplementedException();
        }

        public virtual bool hasPointerEvents()
        {
            throw new NotImplementedException();
        }

        public virtual bool hasPointerMotionEvents()
        {
            throw new NotImplementedException();
        }

        public virtual bool hasRepeatEvents()
        {
            throw new NotImplementedException();
        }

        public virtual int getKeyCode(int gameAction)
        {
            throw new NotImplementedException();
        }

        public virtual string getKeyName(int keyCode)
        {
            throw new NotImplementedException();
        }

        public virtual int getGameAction(int keyCode)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Repaint requests throw, so screens that ask for a redraw fail at that call.
        /// </summary>
        public virtual void repaint(int x, int y, int width, int height)
        {
            throw new NotImplementedException();
        }

        public virtual void repaint()
        {
            throw new NotImplementedException();
        }

        public virtual void serviceRepaints()
        {
            throw new NotImplementedException();
        }

        public virtual void setFullScreenMode(bool mode)
        {
            throw new NotImplementedException();
        }

        public abstract void paint(Graphics g);

        public virtual void showNotify()
        {
            throw new NotImplementedException();
        }

        public virtual void hideNotify()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Key and pointer handlers throw unless overridden, including the four-argument pointer
        /// overloads.
        /// </summary>
        public virtual void keyPressed(int keyCode)
        {
            throw new NotImplementedException();
        }

        public virtual void keyReleased(int keyCode)
        {
            throw new NotImplementedException();
        }

        public virtual void keyRepeated(int keyCode)
        {
            throw new NotImplementedException();
        }

        public virtual void pointerPressed(int x, int y)
        {
            throw new NotImplementedException();
        }

        public virtual void pointerPressed(int x, int y, int x2, int y2)
        {
            throw new NotImplementedException();
        }

        public virtual void pointerReleased(int x, int y)
        {
            throw new NotImplementedException();
        }

        public virtual void pointerReleased(int x, int y, int x2, int y2)
        {
            throw new NotImplementedException();
        }

        public virtual void pointerDragged(int x, int y)
        {
            throw new NotImplementedException();
        }

        public virtual void pointerDragged(int x, int y, int x2, int y2)
        {
            throw new NotImplementedException();
        }
    }
}
