/*
 * Runs the cloud login, label list and renewal forms without a user. Their private handlers are
 * called through reflection while a DialogAnswerer answers whatever modal dialog they open. The
 * tests set and then check static CommonClass fields, such as CloudLogin, the login try count and
 * the remaining days, so they share process-wide state. The label list test puts the user fields
 * back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using LannoVel;
using Xunit;

namespace LannoVel.Tests
{
    public class CloudTests
    {
        /// <summary>Answers the newest modal dialog the code opens: types into its first text box and presses its
        /// accept button once, else closes it.</summary>
        private sealed class DialogAnswerer : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer, so Tick runs on the UI thread and fires while the modal loop
            /// of a dialog opened by the code under test is running.
            /// </summary>
            private readonly Timer timer = new Timer { Interval = 200 };
            /// <summary>
            /// Forms already open when the answerer is made are never typed into or closed.
            /// </summary>
            private readonly HashSet<Form> known = new HashSet<Form>();
            /// <summary>
            /// Holds the type name of each form handled, one entry per tick; a dialog that is typed
            /// into and then closed on a later tick appears twice.
            /// </summary>
            public readonly List<string> Seen = new List<string>();

            public DialogAnswerer(string typed)
            {
                foreach (Form f in Application.OpenForms) known.Add(f);
                timer.Tick += (s, e) =>
                {
                    List<Form> open = new List<Form>(OpenForms());
                    // Reversed so that the form added last to Application.OpenForms, the newest
                    // dialog, is handled first.
                    open.Reverse();
                    foreach (Form f in open)
                    {
                        if (known.Contains(f) || !f.Visible) continue;
                        Seen.Add(f.GetType().Name);
                        TextBox box = FindTextBox(f);
                        Button ok = f.AcceptButton as Button;
                        // The first tick types the text and presses accept. A later tick that
                        // finds the text already typed closes the form instead, so it is not
                        // accepted again. With "" as the text, an empty box matches at once and
                        // the dialog is simply closed.
                        if (box != null && ok != null && box.Text != typed)
                        {
                            box.Text = typed;
                            // Pressed after this tick returns: a dialog it opens must not block the timer.
                            f.BeginInvoke((Action)ok.PerformClick);
                        }
                        else
                        {
                            f.Close();
                        }
                        // Only one new form is handled per tick; any other waits for the next
                        // tick, 200 ms later.
                        return;
                    }
                };
                timer.Start();
            }

            private static IEnumerable<Form> OpenForms()
            {
                foreach (Form f in Application.OpenForms) yield return f;
            }

            /// <summary>
            /// Searches depth first in Controls order, so a text box inside a panel is found, and
            /// the first one found is the one typed into.
            /// </summary>
            private static TextBox FindTextBox(Control c)
            {
                foreach (Control child in c.Controls)
                {
                    if (child is TextBox t) return t;
                    TextBox inner = FindTextBox(child);
                    if (inner != null) return inner;
                }
                return null;
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>
        /// Only non-public instance fields are searched; a public field or a wrong name gives null
        /// and a NullReferenceException.
        /// </summary>
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Only private instance methods are found; an exception thrown inside arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        private static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        [Fact]
        public void LoginWithoutServerRefusesAndSpendsATry()
        {
            // Three tries are left before the call. A refused login must leave two, keep
            // CloudLogin false and have shown at least one dialog.
            CommonClass.CloudLogin = false;
            CommonClass.CloudLogintrytimes = 3;
            using (Cloud_LoginForm form = new Cloud_LoginForm())
            using (DialogAnswerer answerer = new DialogAnswerer(""))
            {
                // Tab 1 is selected before the user name and password boxes are filled.
                Field<TabControl>(form, "loginTabControl").SelectedIndex = 1;
                Field<TextBox>(form, "userNameTextBox").Text = "user";
                Field<TextBox>(form, "passwordTextBox").Text = "secret";
                Call(form, "loginButton_Click", form, EventArgs.Empty);
                Assert.False(CommonClass.CloudLogin);
                Assert.Equal(2, CommonClass.CloudLogintrytimes);
                Assert.NotEmpty(answerer.Seen);
            }
        }

        [Fact]
        public void LabelListGridHeadingsFollowTheData()
        {
            // Marks a user as logged in so the list form opens; the finally restores empty names,
            // level -1 and logged out.
            CommonClass.CloudUserID = "1";
            CommonClass.CloudUsername = "user";
            CommonClass.CloudUserLevel = 0;
            CommonClass.CloudLogin = true;
            try
            {
                using (Cloud_LabelListForm form = new Cloud_LabelListForm(null))
                {
                    form.Show();
                    DataGridView grid = Field<DataGridView>(form, "dataGridView1");
                    DataTable table = (DataTable)grid.DataSource;
                    // The grid is bound to a DataTable whose first column holds strings and whose
                    // second holds DateTime values headed "Creation date"; linkLabelsize must read
                    // "0/50".
                    Assert.Equal(typeof(string), table.Columns[0].DataType);
                    Assert.Equal(typeof(DateTime), table.Columns[1].DataType);
                    Assert.Equal("Creation date", table.Columns[1].ColumnName);
                    Assert.Equal("0/50", Field<Label>(form, "linkLabelsize").Text);
                }
            }
            finally
            {
                CommonClass.CloudUserID = "";
                CommonClass.CloudUsername = "";
                CommonClass.CloudUserLevel = -1;
                CommonClass.CloudLogin = false;
            }
        }

        [Fact]
        public void RenewalOfflineEndsUnpaid()
        {
            // With computerOnline false the renewal must not succeed. The answerer types the
            // 16-character code into the jhForm dialog, and remaindaysPro and defaultysms must
            // still equal the values saved before the call.
            CommonClass.computerOnline = false;
            int days = CommonClass.remaindaysPro;
            int edition = CommonClass.defaultysms;
            using (AboutPayForm form = new AboutPayForm { softvalidatefalse = false })
            using (DialogAnswerer answerer = new DialogAnswerer("0123456789ABCDEF"))
            {
                form.Show();
                Call(form, "jhjjSoft", form, EventArgs.Empty);
                Assert.Contains("jhForm", string.Join(",", answerer.Seen));
                Assert.NotEqual(DialogResult.Yes, form.DialogResult);
                Assert.Equal(days, CommonClass.remaindaysPro);
                Assert.Equal(edition, CommonClass.defaultysms);
            }
        }
    }
}
