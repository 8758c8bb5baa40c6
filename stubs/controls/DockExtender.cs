// Stand-in for the DockExtender component (docking/floating tool panels) used by the template
// designer's MainForm: only the members it calls. Attach registers a docked control with its
// handle and splitter; a floaty shows or hides that control (and its splitter) in place.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quavito.PropertyPaperDock
{
    public interface IFloaty
    {
        bool DockOnInside { get; set; }
        string Text { get; set; }
        event EventHandler Docking;
        void Show();
        void Hide();
    }

    public class DockExtender
    {
        private Form dockHost;
        private List<IFloaty> floaties = new List<IFloaty>();

        public DockExtender(Form dockHost)
        {
            this.dockHost = dockHost;
        }

        public List<IFloaty> Floaties
        {
            get { return floaties; }
        }

        public IFloaty Attach(ScrollableControl container, Control handle, Splitter splitter)
        {
            Floaty floaty = new Floaty(container, handle, splitter);
            floaties.Add(floaty);
            return floaty;
        }

        public void Hide(Control container)
        {
            foreach (Floaty floaty in floaties)
            {
                if (floaty.Container == container)
                {
                    floaty.Hide();
                }
            }
        }

        private class Floaty : IFloaty
        {
            private ScrollableControl container;
            private Control handle;
            private Splitter splitter;
            /// <summary>
            /// DockOnInside is only stored in this stub, unlike the library, where it chooses
            /// whether a panel docks inside or outside its host.
            /// </summary>
            private bool dockOnInside = true;

            public event EventHandler Docking;

            public Floaty(ScrollableControl container, Control handle, Splitter splitter)
            {
                this.container = container;
                this.handle = handle;
                this.splitter = splitter;
            }

            public ScrollableControl Container
            {
                get { return container; }
            }

            public bool DockOnInside
            {
                get { return dockOnInside; }
                set { dockOnInside = value; }
            }

            public string Text
            {
                get { return handle.Text; }
                set { handle.Text = value; }
            }

            /// <summary>
            /// Nothing ever floats here: Show only makes the panel visible again and raises Docking
            /// every time, whereas the library raises Docking when a floating panel docks back.
            /// </summary>
            public void Show()
            {
                container.Visible = true;
                if (splitter != null)
                {
                    splitter.Visible = true;
                }
                if (Docking != null)
                {
                    Docking(this, EventArgs.Empty);
                }
            }

            public void Hide()
            {
                container.Visible = false;
                if (splitter != null)
                {
                    splitter.Visible = false;
                }
            }
        }
    }
}
