/*
 * Stand-in for the docking library's theme packages (DockPanelSuite's themes), which the registry
 * does not serve: the theme of the viewer's dock panel. The docking library (3.x) shows no pane
 * without a theme and ships none; this one draws plain tabs and captions with the system colours
 * and uses the library's own windows, splitters and drag indicator for the rest.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace ADD.DocsViewer
{
    public class DocsViewerTheme : ThemeBase
    {
        public DocsViewerTheme()
        {
            Fabrica fabrica = new Fabrica();
            Extender.AutoHideStripFactory = fabrica;
            Extender.AutoHideWindowFactory = fabrica;
            Extender.DockIndicatorFactory = fabrica;
            Extender.DockOutlineFactory = fabrica;
            Extender.DockPaneCaptionFactory = fabrica;
            Extender.DockPaneSplitterControlFactory = fabrica;
            Extender.DockPaneStripFactory = fabrica;
            Extender.DockWindowFactory = fabrica;
            Extender.PaneIndicatorFactory = fabrica;
            Extender.PanelIndicatorFactory = fabrica;
            Extender.WindowSplitterControlFactory = fabrica;
        }

        private class Fabrica : DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
            DockPanelExtender.IDockIndicatorFactory, DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IDockPaneSplitterControlFactory, DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockWindowFactory,
            DockPanelExtender.IPaneIndicatorFactory, DockPanelExtender.IPanelIndicatorFactory, DockPanelExtender.IWindowSplitterControlFactory
        {
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new TiraOculta(panel); }
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) { return new DockPanel.AutoHideWindowControl(panel); }
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) { return new DockPanel.DockDragHandler.DockIndicator(dockDragHandler); }
            public DockOutlineBase CreateDockOutline() { return new Contorno(); }
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new Titulo(pane); }
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) { return new DockPane.SplitterControlBase(pane); }
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new Pestanas(pane); }
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) { return new Ventana(dockPanel, dockState); }
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) { return new Indicador(DockStyle.Fill); }
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) { return new Indicador(style); }
            public SplitterBase CreateSplitterControl(ISplitterHost host) { return new SplitterBase(); }
        }

        private class Ventana : DockWindow
        {
            public Ventana(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }

        /// <summary>Tabs of a pane, side by side; the active one is highlighted.</summary>
        private class Pestanas : DockPaneStripBase
        {
            public Pestanas(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight() { return Font.Height + 8; }

            protected override void EnsureTabVisible(IDockContent content) { }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (Rectangulo(i).Contains(point)) return i;
                }
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath contorno = new GraphicsPath();
                contorno.AddRectangle(RectangleToScreen(Rectangulo(index)));
                return contorno;
            }

            protected override Rectangle GetTabBounds(Tab tab) { return Rectangulo(Tabs.IndexOf(tab)); }

            private Rectangle Rectangulo(int index)
            {
                int x = 0;
                for (int i = 0; i < index; i++) x += Ancho(i);
                return new Rectangle(x, 0, Ancho(index), Height);
            }

            private int Ancho(int index)
            {
                return TextRenderer.MeasureText(Tabs[index].Content.DockHandler.TabText ?? string.Empty, Font).Width + 16;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Rectangle r = Rectangulo(i);
                    bool activa = Tabs[i].Content == DockPane.ActiveContent;
                    e.Graphics.FillRectangle(activa ? SystemBrushes.Window : SystemBrushes.ControlLight, r);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                    TextRenderer.DrawText(e.Graphics, Tabs[i].Content.DockHandler.TabText, Font, r, SystemColors.ControlText);
                }
            }
        }

        /// <summary>Caption of a tool window pane: the active content's text.</summary>
        private class Titulo : DockPaneCaptionBase
        {
            public Titulo(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight() { return Font.Height + 6; }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(DockPane.IsActivated ? SystemBrushes.ActiveCaption : SystemBrushes.InactiveCaption, ClientRectangle);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, ClientRectangle, SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter);
            }
        }

        /// <summary>Strip of auto-hidden panes; the viewer hides none, so it takes no room.</summary>
        private class TiraOculta : AutoHideStripBase
        {
            public TiraOculta(DockPanel panel) : base(panel) { }
            protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) { base.SetBoundsCore(0, 0, 0, 0, specified); }
            protected override int MeasureHeight() { return 0; }
            protected override IDockContent HitTest(Point point) { return null; }
            protected override Rectangle GetTabBounds(Tab tab) { return Rectangle.Empty; }
        }

        /// <summary>Dragging shows no outline of the drop place.</summary>
        private class Contorno : DockOutlineBase
        {
            protected override void OnShow() { }
            protected override void OnClose() { }
        }

        /// <summary>Drop target square shown while a pane is dragged.</summary>
        private class Indicador : Control, DockPanel.IPaneIndicator, DockPanel.IPanelIndicator
        {
            private readonly DockStyle _dockStyle;

            public Indicador(DockStyle dockStyle)
            {
                _dockStyle = dockStyle;
                Size = new Size(24, 24);
                BackColor = SystemColors.Highlight;
            }

            public DockStyle Status { get; set; }

            public DockStyle HitTest(Point pt)
            {
                return Visible && ClientRectangle.Contains(PointToClient(pt)) ? _dockStyle : DockStyle.None;
            }

            public GraphicsPath DisplayingGraphicsPath
            {
                get
                {
                    GraphicsPath path = new GraphicsPath();
                    path.AddRectangle(Bounds);
                    return path;
                }
            }
        }
    }
}
