/*
 * A collapsible panel whose header button switches it between a full-height expanded state and a
 * header-only collapsed state, as one member of an accordion. Every panel that Init sets up
 * visibly joins the static PanelList. Expanding one panel collapses all the others, and the static
 * ReDraw then stacks the list from top to bottom. Toggle, wired to the header click, runs that
 * sequence and scrolls the clicked panel into view. m_ScaleRatio must be set before panels are
 * built, and Name and Width must be set before Init, because each is read once at that point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
    public class ExpanderPanel : Panel
    {
        public delegate string ExpanderPanelExtraTitle();

        /// <summary>
        /// Vertical slot, before scaling, that ReDraw gives a collapsed panel: the 28-pixel header
        /// plus a 6-pixel gap.
        /// </summary>
        static int m_yInc = 34;
        public static float m_ScaleRatio = 1f;

        /// <summary>
        /// Shared by all instances in the process. Entries are added by Init and nothing in this
        /// class removes them, so their order is the stacking order ReDraw uses.
        /// </summary>
        public static List<ExpanderPanel> PanelList = new List<ExpanderPanel>();

        /// <summary>
        /// Starts true so that the Collapse call at the end of Init passes its guard and really
        /// shrinks the panel and sets its title.
        /// </summary>
        private bool m_bExpanded = true;
        private Label m_Helper;
        private string m_sBaseTitle = "";
        private ExpanderPanelExtraTitle m_ExtraTitle;
        private int m_Height = 100;

        public ExpanderPanel()
        {
            //-- Set this panel attributes
            this.BorderStyle = BorderStyle.None;
            this.BackColor = Color.Gainsboro;

            //-- Create Header
            this.Header = new Button();
            this.Header.Location = new Point(this.Location.X - 1, this.Location.Y - 1);  //-- set 1 px to the north west to cover the panel border
            // Read once here, so changing m_ScaleRatio later does not resize existing headers.
            this.Header.Height = (int)(28 * m_ScaleRatio);
            this.Header.TextAlign = ContentAlignment.MiddleLeft;
            this.Header.AutoSize = false;
            this.Controls.Add(Header);
            this.Controls.SetChildIndex(Header, 0);

            //-- Create Helper text
            this.m_Helper = new Label();
            this.m_Helper.Location = new Point(this.Location.X, this.Location.Y + Header.Height + 4);
            this.m_Helper.BorderStyle = BorderStyle.None;
            this.m_Helper.AutoSize = true;
            this.Controls.Add(m_Helper);
        }
        public Button Header { get; protected set; }

        public string HelperText
        {
            get { return this.m_Helper.Text; }
            set { this.m_Helper.Text = value; }
        }

        /// <summary>
        /// With _bHide true the panel is only made invisible: it is not styled, wired or listed, so
        /// ReDraw never places it. Each visible call adds the panel to PanelList and attaches its
        /// handlers again.
        /// </summary>
        public void Init(Panel _ContainingPanel, string _sTitle, ExpanderPanelExtraTitle _ExtraTitle, string _sHelp, int _Height, bool _bHide=false)
        {
            // For example, _Height 200 with a ratio of 1.5 gives an expanded height of 300.
            this.m_Height = (int)(_Height * m_ScaleRatio);
            this.m_ExtraTitle = _ExtraTitle;
            if (!_bHide)
            {
                foreach (var _ctrl in this.Controls)
                {
                    if (_ctrl is Label)
                    {
                        (_ctrl as Label).BackColor = ProductSettings.ThemeWashColour;
                    }
                    else if (_ctrl is Button)
                    {
                        ClientUtils.StyleFlatFormButton(_ctrl as Button);
                    }
                }

                //-- Header Style
                this.Header.Name = this.Name + "_Header";
                this.Header.Size = new System.Drawing.Size(this.Width, this.Header.Height);

                //-- Header Text
                this.m_sBaseTitle = _sTitle;
                this.Header.BringToFront();

                //-- Header Event
                this.Header.Click += (o, e) => { this.Toggle(_ContainingPanel); };
                ClientUtils.StyleFlatFormButton(this.Header);

                //-- Helper text
                this.m_Helper.Name = this.Name + "_Helper";
                // Limits the helper to the panel width and three header heights, so longer help
                // text wraps inside that box.
                this.m_Helper.MaximumSize = new Size(this.Width, this.Header.Height * 3);
                this.m_Helper.Text = _sHelp;

                //-- Set Title on state change
                this.StateChanged += (o, e) => 
                {
                    // This handler is attached before the Collapse below, so that first collapse
                    // already writes the collapsed title.
                    this.SetTitle();
                };

                //-- Add to list
                ExpanderPanel.PanelList.Add(this);

                //-- Collapse
                this.Collapse();
            }
            else
            {
                this.Visible = false;
            }
        }

        /// <summary>
        /// Places every listed panel in list order, starting at _ptStart. With a ratio of 1 and a
        /// start of (0,0), a collapsed first panel sits at y 0 and puts the next at y 34; if that
        /// one is expanded with m_Height 300, the one after it lands at y 340.
        /// </summary>
        public static void ReDraw(Point _ptStart)
        {
            // Point is a struct, so the Offset calls below change only this local copy.
            Point _topleft = _ptStart;
            foreach (var _expander in ExpanderPanel.PanelList)
            {
                _expander.Shift(_topleft);
                if (!_expander.IsExpanded)
                {
                    _topleft.Offset(0, (int)(ExpanderPanel.m_yInc*m_ScaleRatio));
                }
                else
                {
                    // Unlike the collapsed slot, this 6-pixel gap is not scaled.
                    _topleft.Offset(0, _expander.m_Height+6);
                }
            }
        }

        public void SetTitle()
        {
            if (m_bExpanded)
            {
                this.Header.Text = "▲ " + this.m_sBaseTitle;
            }
            else
            {
                // A collapsed title appends the text from the extra-title delegate, or nothing
                // after " = " when no delegate was given.
                this.Header.Text = "▼ " + this.m_sBaseTitle + " = " + (m_ExtraTitle!=null ? m_ExtraTitle() : "");
            }
        }

        public event EventHandler StateChanged;

        public string BaseTitle
        {
            get { return this.m_sBaseTitle; }
        }

        /// <summary>
        /// Does nothing when the panel is already expanded. Otherwise it grows to m_Height,
        /// collapses every other listed panel (each raising its own StateChanged), and raises its
        /// own StateChanged last with null event data.
        /// </summary>
        public void Expand()
        {
            if (!m_bExpanded)
            {
                this.BackColor = ProductSettings.ThemeWashColour;
                this.Header.FlatAppearance.BorderColor = Color.Black;
                this.m_bExpanded = true;
                this.Size = new Size(this.Width, this.m_Height);
                this.BringToFront();
                foreach (var _expander in ExpanderPanel.PanelList)
	            {
		            if (_expander!=this)
                    {
                        _expander.Collapse();
                    }
	            }
                if (this.StateChanged != null)
                {
                    this.StateChanged(this, null);
                }
            }
        }

        public void Collapse()
        {
            if (m_bExpanded)
            {
                this.BackColor = Color.Gainsboro;
                this.Header.FlatAppearance.BorderColor = Color.DarkGray;
                this.m_bExpanded = false;
                this.Size = new Size(this.Width, this.Header.Height);
                if (this.StateChanged != null)
                {
                    this.StateChanged(this, null);
                }
            }
        }

        /// <summary>
        /// PanelList must hold at least one panel. The first panel's current location is the start
        /// of the new layout, so it keeps its place while the others restack below it.
        /// </summary>
        public void Toggle(Panel _ContainingPanel)
        {
            if (m_bExpanded)
            {
                Collapse();
            }
            else
            {
                Expand();
            }
            var _topleft = ExpanderPanel.PanelList[0].Location;
            ReDraw(new Point(_topleft.X, ExpanderPanel.PanelList[0].Location.Y));
            _ContainingPanel.ScrollControlIntoView(this);
        }

        private bool IsExpanded
        {
            get { return m_bExpanded; }
        }

        public void Shift(Point _pt)
        {
            this.Location = _pt;
        }

    }
}
