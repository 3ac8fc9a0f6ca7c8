/*
 * Starts the Windows Forms application with MainForm after wiring two handlers, so that unhandled
 * exceptions are shown in a message box titled with the product name. Both handlers build their
 * text through GetExceptionMsg, which puts the current stack trace before the exception's message,
 * source, type, target method and full string form.
 */
namespace TTL2ETHTest
{
    using System;
    using System.Threading;
    using System.Windows.Forms;

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // Must run before any control is created; CatchException sends UI-thread exceptions to
            // the ThreadException event instead of the default error dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += new ThreadExceptionEventHandler(Program.Application_ThreadException);
            // Covers exceptions that escape on other threads, which the ThreadException event
            // never sees.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.CurrentDomain_UnhandledException);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            string message = "一个线程引发了自定义捕获异常!" + Environment.NewLine + "异常是:" + ex.Message + Environment.NewLine + GetExceptionMsg(ex, string.Empty);
            string cap = Application.ProductName;
            MessageBox.Show(message, cap, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            object ex = e.ExceptionObject;
            Exception exception = ex as Exception;
            // ExceptionObject need not derive from Exception, so a plain object falls back to its
            // string form.
            string text = exception != null ? exception.Message : Convert.ToString(ex);
            string message = "系统发生不可处理的错误!" + Environment.NewLine + "异常是:" + text + Environment.NewLine + GetExceptionMsg(ex, string.Empty);
            string cap = Application.ProductName;
            MessageBox.Show(message, cap, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private static string GetExceptionMsg(object ex, object backStr)
        {
            Exception exception = ex as Exception;
            if (exception == null)
            {
                return Convert.ToString(ex) + Environment.NewLine + backStr;
            }
            string text1 = exception.Message + Environment.NewLine + backStr + "\r\n异常源是: " + exception.Source;
            string text2 = text1 + "\r\n异常类型是: " + exception.GetType().ToString() + "\r\n异常方法是: " + exception.TargetSite + "\r\n" + ex + "\r\n";
            // Environment.StackTrace is the stack of this handler call, not of the place where the
            // exception was thrown; the exception's own trace comes in through ex in text2.
            string left = "[StackTrace]\r\n" + Environment.StackTrace;
            return left + text2;
        }
    }
}
