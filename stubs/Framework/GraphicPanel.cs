// Stand-in for the maker's framework (RaltaLia.Windows.Forms): the graphic panel and its
// controls, which no registry serves. Written from what the Phasor instrument calls;
// README.md names it.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// The areas of an LVGraphicPanel.
    /// </summary>
    public enum Orientation
    {
        MAIN,
        NORTH,
        SOUTH,
        EAST,
        WEST
    }

    /// <summary>
    /// Something drawn in one area of an LVGraphicPanel.
    /// </summary>
    public abstract class LVGraphicDrawable
    {
        public abstract void Draw(Graphics g, Rectangle area);
    }

    /// <summary>
    /// A label of the instrument's windows.
    /// </summary>
    public class LVLabel : Label
    {
    }

    /// <summary>
    /// Holds the translations of the controls of its container.
    /// </summary>
    public class LVLanguagePropertyProvider : Component
    {
        public LVLanguagePropertyProvider(IContainer container)
        {
            container.Add(this);
        }
    }

    /// <summary>
    /// A main area with four side areas (north, south, east, west) around it, each with its
    /// width and colour, and the drawables of each area. This stand-in draws at scale 1 and
    /// neither scrolls nor lets curves be selected.
    /// </summary>
    public class LVGraphicPanel : Control
    {
        private Hashtable mDrawables = new Hashtable();
        private Hashtable mColors = new Hashtable();
        private Hashtable mWidths = new Hashtable();

        public LVGraphicPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            foreach (Orientation area in Enum.GetValues(typeof(Orientation)))
            {
                mDrawables[area] = new ArrayList();
                mColors[area] = Color.White;
                mWidths[area] = 0;
            }
        }

        public int ScalePanel { get; set; }

        public bool ScrollablePanel { get; set; }

        public bool SelectableCurve { get; set; }

        public Color MainPanelcolor { get { return GetColor(Orientation.MAIN); } set { SetColor(Orientation.MAIN, value); } }

        public Color NorthPanelcolor { get { return GetColor(Orientation.NORTH); } set { SetColor(Orientation.NORTH, value); } }

        public Color SouthPanelcolor { get { return GetColor(Orientation.SOUTH); } set { SetColor(Orientation.SOUTH, value); } }

        public Color EastPanelcolor { get { return GetColor(Orientation.EAST); } set { SetColor(Orientation.EAST, value); } }

        public Color WestPanelcolor { get { return GetColor(Orientation.WEST); } set { SetColor(Orientation.WEST, value); } }

        public int NorthPanelWidth { get { return GetWidth(Orientation.NORTH); } set { SetWidth(Orientation.NORTH, value); } }

        public int SouthPanelWidth { get { return GetWidth(Orientation.SOUTH); } set { SetWidth(Orientation.SOUTH, value); } }

        public int EastPanelWidth { get { return GetWidth(Orientation.EAST); } set { SetWidth(Orientation.EAST, value); } }

        public int WestPanelWidth { get { return GetWidth(Orientation.WEST); } set { SetWidth(Orientation.WEST, value); } }

        public void AddDrawableToPanel(LVGraphicDrawable drawable, Orientation area)
        {
            ((ArrayList)mDrawables[area]).Add(drawable);
            Invalidate();
        }

        /// <summary>
        /// Removes the area's drawables of that type.
        /// </summary>
        public void RemoveDrawableFromPanel(Type type, Orientation area)
        {
            ArrayList drawables = (ArrayList)mDrawables[area];
            for (int i = drawables.Count - 1; i >= 0; i--)
            {
                if (type.IsInstanceOfType(drawables[i]))
                {
                    drawables.RemoveAt(i);
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Draws the panel as it shows on screen into the rectangle at offset of that size.
        /// </summary>
        public void Print(Graphics g, Point offset, Size size)
        {
            DrawAreas(g, new Rectangle(offset, size));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawAreas(e.Graphics, ClientRectangle);
        }

        private void DrawAreas(Graphics g, Rectangle bounds)
        {
            int north = NorthPanelWidth, south = SouthPanelWidth, east = EastPanelWidth, west = WestPanelWidth;
            int middle = bounds.Height - north - south;
            DrawArea(g, Orientation.NORTH, new Rectangle(bounds.Left, bounds.Top, bounds.Width, north));
            DrawArea(g, Orientation.SOUTH, new Rectangle(bounds.Left, bounds.Bottom - south, bounds.Width, south));
            DrawArea(g, Orientation.WEST, new Rectangle(bounds.Left, bounds.Top + north, west, middle));
            DrawArea(g, Orientation.EAST, new Rectangle(bounds.Right - east, bounds.Top + north, east, middle));
            DrawArea(g, Orientation.MAIN, new Rectangle(bounds.Left + west, bounds.Top + north, bounds.Width - west - east, middle));
        }

        private void DrawArea(Graphics g, Orientation area, Rectangle rectangle)
        {
            if (rectangle.Width <= 0 || rectangle.Height <= 0)
            {
                return;
            }
            GraphicsState state = g.Save();
            g.IntersectClip(rectangle);
            using (SolidBrush brush = new SolidBrush(GetColor(area)))
            {
                g.FillRectangle(brush, rectangle);
            }
            foreach (LVGraphicDrawable drawable in (ArrayList)mDrawables[area])
            {
                drawable.Draw(g, rectangle);
            }
            g.Restore(state);
        }

        private Color GetColor(Orientation area)
        {
            return (Color)mColors[area];
        }

        private void SetColor(Orientation area, Color color)
        {
            mColors[area] = color;
            Invalidate();
        }

        private int GetWidth(Orientation area)
        {
            return (int)mWidths[area];
        }

        private void SetWidth(Orientation area, int width)
        {
            mWidths[area] = width;
            Invalidate();
        }
    }
}
