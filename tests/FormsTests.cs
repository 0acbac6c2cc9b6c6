/*
 * Drives the library's WinForms helpers in process. A timer plays the user's part while the modal
 * input box runs its own loop. The control flasher is watched through a hand-run message pump. The
 * button, check box, expander panel and tool tip helpers are checked by reading back the
 * properties and event handlers they set. The expander test empties the static PanelList before
 * and after, because panels added by any other code would otherwise stay in it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Raldator.LibUtils;
using Xunit;

namespace Raldator.ClientLibUtils.Tests
{
    public class FormsTests
    {
        /// <summary>
        ///   Runs _Step on a timer, as a user would act, while the modal dialog that _Show opens is up.
        /// </summary>
        private static DialogResult Drive(Func<DialogResult> _Show, Action<List<Form>> _Step)
        {
            // A Windows Forms timer ticks through the message loop on the UI thread, so it keeps
            // firing inside the modal loop that ShowDialog runs. 150 ms gives the dialog time to
            // appear before the step acts.
            var timer = new Timer { Interval = 150 };
            // The open forms are copied to a list on each tick, because the step may close a form
            // while the list is in use.
            timer.Tick += (s, e) => _Step(Application.OpenForms.Cast<Form>().ToList());
            timer.Start();
            try
            {
                return _Show();
            }
            finally
            {
                // Disposed in finally so that a failing dialog call does not leave the timer
                // ticking into later tests.
                timer.Dispose();
            }
        }

        [Fact]
        public void InputBoxGivesBackTheTypedValues()
        {
            string v1 = "", v2 = null;
            DialogResult result = Drive(() => FenveviaInputBox.Show("Two", "First", "Second", ref v1, ref v2), forms =>
            {
                // A tick can come before the dialog is shown or after it has closed, so the step
                // acts only while a form with the dialog's title is visible.
                Form dlg = forms.FirstOrDefault(f => f.Text == "Two");
                if (dlg != null && dlg.Visible)
                {
                    // Relies on the two text boxes sitting in Controls in prompt order, the first
                    // prompt's box first.
                    TextBox[] boxes = dlg.Controls.OfType<TextBox>().ToArray();
                    boxes[0].Text = "alpha";
                    boxes[1].Text = "beta";
                    ((Button)dlg.AcceptButton).PerformClick();
                }
            });
            Assert.Equal(DialogResult.OK, result);
            // v1 starts empty and v2 starts null. After OK, both ref arguments hold the typed
            // text.
            Assert.Equal(new[] { "alpha", "beta" }, new[] { v1, v2 });
        }

        [Fact]
        public void InputBoxRefusesOkUntilTheTextIsValid()
        {
            string value = "", none = null;
            var checkedTexts = new List<string>();
            var errorBoxes = new List<string>();
            int step = 0;
            // The validator records every text it is given and returns a message only for "bad".
            // An empty string means the text is valid.
            DialogResult result = Drive(() => FenveviaInputBox.Show("One", "Name", null, ref value, ref none,
                s => { checkedTexts.Add(s); return s == "bad" ? "Not allowed" : ""; }), forms =>
            {
                // The error box is handled first: while it is open the dialog is still visible
                // beneath it, and acting on the dialog would push another text.
                Form box = forms.FirstOrDefault(f => f.Text == "Validation Error");
                Form dlg = forms.FirstOrDefault(f => f.Text == "One");
                if (box != null)
                {
                    errorBoxes.Add(box.Text);
                    box.Close();
                }
                else if (dlg != null && dlg.Visible && step < 2)
                {
                    dlg.Controls.OfType<TextBox>().First().Text = step++ == 0 ? "bad" : "good";
                    // Clicked once this tick is over, so the timer goes on ticking under the message box.
                    dlg.BeginInvoke((Action)(() => ((Button)dlg.AcceptButton).PerformClick()));
                }
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("good", value);
            // One validator call per OK click, and a single error box, shown for the rejected
            // text.
            Assert.Equal(new[] { "bad", "good" }, checkedTexts);
            Assert.Single(errorBoxes);
        }

        [Fact]
        public void ControlFlasherFlashesAndRestoresTheColour()
        {
            using (var form = new Form())
            {
                var button = new Button { BackColor = Color.White };
                form.Controls.Add(button);
                form.Show();
                // The flasher is not kept, yet it is expected to go on running by itself once
                // constructed.
                new ControlFlasher(button, 2, Color.Red);
                int flashes = 0;
                Color last = button.BackColor;
                Assert.Equal(Color.Red, last);
                var sw = Stopwatch.StartNew();
                // DoEvents lets the flasher's timer run on this thread. With a count of 2, the
                // first flash is already red at this point, one more change into red is counted
                // here, and then white must be restored within 3.5 s.
                while (sw.ElapsedMilliseconds < 3500)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                    // A flash is counted once, on each change into red, not on every pass that
                    // finds the button red.
                    if (button.BackColor == Color.Red && last != Color.Red)
                        flashes++;
                    last = button.BackColor;
                }
                Assert.Equal(1, flashes);   // the first flash began in the constructor
                Assert.Equal(Color.White, button.BackColor);
            }
        }

        [Fact]
        public void ButtonStylesUseTheThemeAndSilverWhenDisabled()
        {
            var button = new Button();
            ClientUtils.StyleFlatFormButton(button);
            Assert.Equal(FlatStyle.Flat, button.FlatStyle);
            Assert.Equal(ProductSettings.ThemeColour, button.BackColor);
            Assert.Equal(ProductSettings.ControlTextColour, button.ForeColor);
            // Disabling replaces both theme colours, with a silver background and dark grey text.
            ClientUtils.EnableFormButton(button, false);
            Assert.False(button.Enabled);
            Assert.Equal(Color.Silver, button.BackColor);
            Assert.Equal(Color.DarkGray, button.ForeColor);

            var check = new CheckBox { Enabled = false };
            // The check box is disabled before it is styled, and the style is expected to honour
            // that by giving it the silver background.
            ClientUtils.StyleFlatFormCheckBoxButton(check);
            Assert.Equal(ProductSettings.ControlFocusColour, check.FlatAppearance.CheckedBackColor);
            Assert.Equal(Color.Silver, check.BackColor);
        }

        [Fact]
        public void ExpanderPanelsKeepOneOpenAndStackUp()
        {
            ExpanderPanel.PanelList.Clear();
            var container = new Panel { Size = new Size(300, 600) };
            var panels = new[] { "One", "Two", "Hidden" }.Select(s => new ExpanderPanel { Name = s, Width = 200 }).ToArray();
            container.Controls.AddRange(panels);
            panels[0].Init(container, "One", () => "x", "help", 100);
            panels[1].Init(container, "Two", null, "help", 150);
            // The final true argument marks the third panel as hidden, and it is then left out of
            // PanelList.
            panels[2].Init(container, "Hidden", null, "help", 80, true);
            Assert.Equal(new[] { panels[0], panels[1] }, ExpanderPanel.PanelList);
            // Collapsed panels show ▼ and "title = value". A null value function leaves nothing
            // after the "=".
            Assert.Equal("▼ One = x", panels[0].Header.Text);
            Assert.Equal("▼ Two = ", panels[1].Header.Text);

            // Toggling opens the first panel to its given height of 100. The next panel is then
            // placed 106 below its top, leaving a 6-pixel gap.
            panels[0].Toggle(container);
            Assert.Equal("▲ One", panels[0].Header.Text);
            Assert.Equal(100, panels[0].Height);
            Assert.Equal(panels[0].Top + 106, panels[1].Top);

            // Expanding the second panel collapses the first, so at most one panel is open at a
            // time.
            panels[1].Expand();
            Assert.Equal("▼ One = x", panels[0].Header.Text);
            Assert.Equal("▲ Two", panels[1].Header.Text);
            // ReDraw stacks the panels from the given point. The first panel, now collapsed, sits
            // at y 10, and the second follows 34 pixels lower at y 44, keeping x at 5.
            ExpanderPanel.ReDraw(new Point(5, 10));
            Assert.Equal(new Point(5, 44), panels[1].Location);
            ExpanderPanel.PanelList.Clear();
        }

        [Fact]
        public void ToolTipsFromTheTipsFileGoOnTheNamedControls()
        {
            string sDir = Path.GetDirectoryName(typeof(ClientUtils).Assembly.Location);
            // The tips file is written beside the library's assembly, where SetFormToolTips is
            // expected to find it by name. Each line is name=text, with a backslash standing for a
            // line break. The "nothing" line names no control and must not cause an error.
            File.WriteAllLines(Path.Combine(sDir, "test.tips"), new[] { "okButton=Press here\\to go on", "nothing=No such control" });
            var form = new Form();
            var inner = new Panel();
            var button = new Button { Name = "okButton" };
            // The button is nested in a panel, so the lookup has to search child controls and not
            // only the form's own.
            inner.Controls.Add(button);
            form.Controls.Add(inner);
            ClientUtils.SetFormToolTips(form, "test.tips");

            // The tool tip hooks the control's MouseEnter event; its handler's target is the ToolTip.
            var events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button);
            object key = typeof(Control).GetField("MouseEnterEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Single also checks that exactly one ToolTip is hooked to the button.
            ToolTip tip = events[key].GetInvocationList().Select(d => d.Target).OfType<ToolTip>().Single();
            Assert.Equal("Press here" + Environment.NewLine + "to go on", tip.GetToolTip(button));
        }
    }
}
