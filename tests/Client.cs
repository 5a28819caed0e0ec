using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RockPaperScissors.ClientGUI;
using Xunit;

namespace RockPaperScissors.Tests
{
    /// <summary>
    /// The client's MainForm running on its own UI thread, as Program runs it, with what a test
    /// needs to look at it and work it.
    /// </summary>
    public sealed class Client : IDisposable
    {
        public MainForm Form;

        // One UI thread for every client of the run: Mono's X11 driver is not made for many.
        private static readonly Control s_UiThread = StartUiThread();

        private static Control StartUiThread()
        {
            Control lControl = null;
            ManualResetEvent lStarted = new ManualResetEvent(false);
            Thread lThread = new Thread(() =>
            {
                lControl = new Control();
                lControl.CreateControl();
                lStarted.Set();
                Application.Run();
            });
            lThread.IsBackground = true;
            lThread.SetApartmentState(ApartmentState.STA);
            lThread.Start();
            lStarted.WaitOne();
            return lControl;
        }

        /// <summary>
        /// Makes and shows the main window as Program does, without waiting for what its Load opens.
        /// </summary>
        public Client(params string[] aArgs)
        {
            ManualResetEvent lCreated = new ManualResetEvent(false);
            Post(() =>
            {
                Form = new MainForm(aArgs);
                Form.HandleCreated += (s, e) => lCreated.Set();
                Form.Show();
            });
            Assert.True(lCreated.WaitOne(20000));
        }

        /// <summary>
        /// A fresh working folder, so no ServerFavorites.xml or Buddies.xml of another test is read.
        /// </summary>
        public static void NewWorkingFolder()
        {
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        public T Ui<T>(Func<T> aFunc)
        {
            return (T)s_UiThread.Invoke(aFunc);
        }

        public void Ui(Action aAction)
        {
            s_UiThread.Invoke(aAction);
        }

        /// <summary>
        /// Runs on the UI thread without waiting, for what opens a modal dialog.
        /// </summary>
        public void Post(Action aAction)
        {
            s_UiThread.BeginInvoke(aAction);
        }

        /// <summary>
        /// A private field, by path: "hostAdress.labelRootStatus" is MainForm's hostAdress's label.
        /// </summary>
        public T Get<T>(string aPath, object aFrom = null)
        {
            object lObject = aFrom ?? Form;
            foreach (string lName in aPath.Split('.'))
            {
                lObject = lObject.GetType().GetField(lName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(lObject);
            }
            return (T)lObject;
        }

        public string Text(string aPath)
        {
            return Ui(() => Get<Control>(aPath).Text);
        }

        public void WaitFor(Func<bool> aCondition, int aMSec = 15000)
        {
            DateTime lEnd = DateTime.Now.AddMilliseconds(aMSec);
            while (!Ui(aCondition))
            {
                Assert.True(DateTime.Now < lEnd, "condition not met in time");
                Thread.Sleep(100);
            }
        }

        public Form WaitForm(Func<Form, bool> aMatch)
        {
            Form lFound = null;
            WaitFor(() => (lFound = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && !f.IsDisposed && f.Visible && aMatch(f))) != null);
            return lFound;
        }

        /// <summary>
        /// Waits for a message box, closes it and gives its caption.
        /// </summary>
        public string CloseMessageBox()
        {
            Form lBox = WaitForm(f => f.GetType().DeclaringType == typeof(MessageBox));
            return Ui(() => { string lCaption = lBox.Text; lBox.Close(); return lCaption; });
        }

        /// <summary>
        /// Answers the login dialog; a null user cancels it.
        /// </summary>
        public void AnswerLogin(string aUserName, string aPassword)
        {
            Form lLogin = WaitForm(f => f is LoginScreen);
            Post(() =>
            {
                if (aUserName == null)
                {
                    lLogin.Close();
                    return;
                }
                Get<TextBox>("textBoxUserName", lLogin).Text = aUserName;
                Get<TextBox>("textBoxPassword", lLogin).Text = aPassword;
                Get<Button>("buttonLogin", lLogin).PerformClick();
            });
            WaitFor(() => lLogin.IsDisposed || !lLogin.Visible);
        }

        /// <summary>
        /// Connects from the browser as aPlayerName and waits for the game screen.
        /// </summary>
        public GameUserControl Connect(string aAddress, string aPlayerName, string aPassword = "")
        {
            Ui(() =>
            {
                Get<TextBox>("hostAdress.textBoxPlayerName").Text = aPlayerName;
                Get<TextBox>("hostAdress.textBoxServerPassword").Text = aPassword;
                Get<HostAdress>("hostAdress").HostAddress = aAddress;
            });
            Post(() => Get<HostAdress>("hostAdress").OnConnect());
            return WaitGame();
        }

        public GameUserControl WaitGame()
        {
            WaitFor(() => Get<GameUserControl>("mGameUserControl") != null && Get<GCInterface.UniqueId>("m_MyID", Get<GameUserControl>("mGameUserControl")).UID != 0);
            return Ui(() => Get<GameUserControl>("mGameUserControl"));
        }

        public bool InBrowser()
        {
            return Ui(() => Get<GameUserControl>("mGameUserControl") == null && Form.Controls.Contains(Get<Control>("hostAdress")));
        }

        /// <summary>
        /// Leaves through Start, Exit, and waits for the window to be gone.
        /// </summary>
        public void Dispose()
        {
            Post(() => Get<MenuItem>("menuItemExit").PerformClick());
            WaitFor(() => Form.IsDisposed);
        }
    }
}
