using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SNSHelper.Tests
{
    /// <summary>
    /// Finds forms that the library opens while a test waits in Login, and works their controls on
    /// the form's own thread.
    /// </summary>
    static class OpenDialogs
    {
        public static Form WaitFor(Func<Form, bool> match)
        {
            for (int i = 0; i < 200; i++)
            {
                Form form = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                    return form;
                Thread.Sleep(50);
            }
            throw new TimeoutException("no such form opened");
        }

        /// <summary>
        /// Works the captcha dialog once it is open; if a step fails, the dialog is closed so
        /// that Login returns and the failure shows.
        /// </summary>
        public static Task Drive(Action<Form> steps)
        {
            return Task.Run(() =>
            {
                // The title gets the login e-mail at the end of the dialog's Load.
                Form dialog = WaitFor(f => f is SNSHelper.Kaixin001.frmVerifyCodeInput && f.Text.Contains("正在登录"));
                try
                {
                    steps(dialog);
                }
                catch (Exception)
                {
                    dialog.BeginInvoke((MethodInvoker)dialog.Close);
                    throw;
                }
            });
        }

        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void On(Form form, Action action)
        {
            form.Invoke(action);
        }

        /// <summary>
        /// Raises a control's protected On... event method, as a click or key would.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }
    }
}
