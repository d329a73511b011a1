/*
 * Runs the real application on its own UI thread and drives the main form by control name. It
 * pastes a full URL, enters a secret, clicks generate, and checks the shown password, its caption
 * and the clipboard. Every read or write of a control is marshalled onto that thread through the
 * onUi helper, and closing the form at the end lets the thread finish.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PasswordChameleon.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void PastedUrlGivesPasswordOnClipboard()
        {
            // Windows Forms and the clipboard need a single-threaded apartment, so the entry point
            // runs on a new STA thread and not on the test thread.
            var ui = new Thread(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Poll every 100 ms until the first form has a window handle, because Invoke fails
            // before the handle exists.
            while (ui.IsAlive && (Application.OpenForms.Count == 0 || !Application.OpenForms[0].IsHandleCreated))
            {
                Thread.Sleep(100);
            }
            Form form = Application.OpenForms[0];
            // Invoke runs the delegate on the form's owning thread and returns its result, which
            // the assertions then compare.
            Func<Func<object>, object> onUi = action => form.Invoke(action);
            // Only direct children of the form are found by name.
            Func<string, Control> control = name => form.Controls[name];

            Assert.Equal("Password Chameleon", onUi(() => form.Text));
            onUi(() => control("SiteNameTextBox").Text = "https://mail.google.com:443/path?x=1");
            // The pasted URL is expected to be rewritten in place to its bare domain.
            Assert.Equal("google.com", onUi(() => control("SiteNameTextBox").Text));
            Assert.Equal(false, onUi(() => control("GeneratePasswordButton").Enabled));
            onUi(() => control("SecretPasswordTextBox").Text = "hunter2");
            Assert.Equal(false, onUi(() => control("PasswordLabel").Visible));

            // PerformClick returns nothing, so the lambda returns null to fit Func<object>.
            onUi(() => { ((Button)control("GeneratePasswordButton")).PerformClick(); return null; });

            Assert.Equal(true, onUi(() => control("PasswordLabel").Visible));
            Assert.Equal("1U@tjmfSgL", onUi(() => control("PasswordLabel").Text));
            Assert.Equal("Password for google.com", onUi(() => control("PasswordForLabel").Text));
            Assert.Equal("1U@tjmfSgL", onUi(() => Clipboard.GetText()));
            // Closing the main form ends its message loop, so the entry point returns and Join
            // completes.
            onUi(() => { form.Close(); return null; });
            ui.Join();
        }
    }
}
