/*
 * Drives MainWindow as a user would: it fills the window's text boxes by control name, clicks
 * tunnel_btn and runs the message loop until the info label, the button text or the number of
 * answered dialogs reaches the expected state. A timer closes every dialog that opens with the
 * current _answer and appends its caption to _captions, so a test steers the prompts through
 * _answer and counts them. Tunnel success is checked from outside by reading the first bytes at
 * port PF: an SSH identification means the forward works, and an empty string means nothing
 * listens there. Failure states are checked by calling the private DoWork handler directly through
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using Xunit;

namespace MTunnel.Tests
{
    /// <summary>
    /// Okno programu przeciw lokalnemu serwerowi OpenSSH z .ci/setup: 127.0.0.1:22 jest serwerem
    /// i rejestratorem, 127.0.0.3:22 zrywa po 3 s połączenie bez kanałów.
    /// </summary>
    public class MainWindowTests
    {
        const string PASSWORD = "tunnel-test";
        const int PF = 5555;

        /// <summary>
        /// The answering timer reads this at each tick, so a test may change it between clicks;
        /// _captions only grows, so counts taken later in a test include earlier dialogs.
        /// </summary>
        DialogResult _answer = DialogResult.Yes;
        List<string> _captions = new List<string>();

        /// <summary>
        /// Okno z danymi testowymi; na każdy komunikat (też pytanie o klucz serwera) odpowiada _answer i zapisuje jego tytuł
        /// </summary>
        MainWindow Open(string port = "22", string server = "127.0.0.1")
        {
            // Installed before the window is created, so work posted through the synchronization
            // context from background threads runs on this test thread when Pump calls DoEvents.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            MainWindow window = new MainWindow();
            window.Show();
            List<Form> answered = new List<Form>();
            System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 200 };
            answerer.Tick += (sender, e) =>
            {
                // The snapshot list is needed because closing boxes changes OpenForms, and
                // answered keeps a box that is still on screen from being counted again on the
                // next 200 ms tick.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != window && !answered.Contains(f)).ToList())
                {
                    // Copied at tick time, so the value in force when the dialog appears decides
                    // the answer; setting DialogResult through BeginInvoke closes the modal box
                    // from its own message loop.
                    DialogResult answer = _answer;
                    answered.Add(box);
                    _captions.Add(box.Text);
                    box.BeginInvoke((Action)(() => box.DialogResult = answer));
                }
            };
            // Stops the timer together with its window, so it does not answer dialogs of a second
            // window opened in the same test.
            window.FormClosed += (sender, e) => answerer.Dispose();
            answerer.Start();
            Find<TextBox>(window, "ip_tb").Text = "127.0.0.1";
            Find<TextBox>(window, "port_tb").Text = port;
            Find<TextBox>(window, "ip2_tb").Text = server;
            Find<TextBox>(window, "port2_tb").Text = PF.ToString();
            Find<TextBox>(window, "pass_tb").Text = PASSWORD;
            return window;
        }

        static T Find<T>(Form window, string name) where T : Control
        {
            return (T)window.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Between checks it runs the message loop, so the window, the answering timer and posted
        /// callbacks can progress; the final call reports the condition as it stands at the
        /// deadline.
        /// </summary>
        static bool Pump(Func<bool> until, int seconds = 20)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until() && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return until();
        }

        static void Press(MainWindow window, string info)
        {
            Find<Button>(window, "tunnel_btn").PerformClick();
            // On a timeout the assertion message shows the label text that was actually reached.
            Assert.True(Pump(() => Find<Label>(window, "info_lb").Text == info), Find<Label>(window, "info_lb").Text);
        }

        /// <summary>
        /// Łączy się z portem i zwraca początek tego, co przyszło ("" gdy port nie odpowiada)
        /// </summary>
        static string Banner(int port)
        {
            try
            {
                using (TcpClient client = new TcpClient("127.0.0.1", port))
                {
                    client.ReceiveTimeout = 5000;
                    // Seven bytes hold exactly "SSH-2.0", the start of an SSH server's
                    // identification line, though one Read may return fewer; a refused connection
                    // raises SocketException and gives "".
                    byte[] buffer = new byte[7];
                    int read = client.GetStream().Read(buffer, 0, buffer.Length);
                    return System.Text.Encoding.ASCII.GetString(buffer, 0, read);
                }
            }
            catch (SocketException)
            {
                return "";
            }
        }

        [Fact]
        public void StartOpensTunnelToDataloggerAndStopEndsIt()
        {
            MainWindow window = Open();
            _answer = DialogResult.No;
            Find<Button>(window, "tunnel_btn").PerformClick();
            // _answer is set after Open but before the click, so both dialogs are answered No; the
            // button then comes back enabled with the text Start and nothing listens on PF.
            Assert.True(Pump(() => _captions.Count == 2 && Find<Button>(window, "tunnel_btn").Enabled));
            Assert.Equal("Start", Find<Button>(window, "tunnel_btn").Text);
            Assert.Equal("", Banner(PF));

            _answer = DialogResult.Yes;
            Press(window, "Tunel jest aktywny ...");
            // Only one more dialog is answered, now with Yes, before the tunnel reports active.
            Assert.Equal(3, _captions.Count);
            Assert.Equal("SSH-2.0", Banner(PF));
            Assert.Equal("Stop", Find<Button>(window, "tunnel_btn").Text);

            // Stop acts at once: the button text, the enabled fields and the closed port are
            // checked right after the click, with no pumping.
            Find<Button>(window, "tunnel_btn").PerformClick();
            Assert.Equal("Start", Find<Button>(window, "tunnel_btn").Text);
            Assert.True(Find<TextBox>(window, "ip_tb").Enabled);
            Assert.Equal("", Banner(PF));

            Press(window, "Tunel jest aktywny ...");
            // Still three captions, so restarting the tunnel raises no new dialog.
            Assert.Equal(3, _captions.Count);
            Assert.Equal("SSH-2.0", Banner(PF));
            Find<Button>(window, "tunnel_btn").PerformClick();
            window.Close();
        }

        [Theory]
        [InlineData("port_tb", "abc", "WrongPort")]
        [InlineData("port_tb", "65536", "WrongPort")]
        [InlineData("port2_tb", "", "WrongDraterelPort")]
        [InlineData("port2_tb", "0", "WrongDraterelPort")]
        [InlineData("ip_tb", "rejestrator", "WrongIp")]
        [InlineData("port_tb", "free", "NoDatalogerConnection")]
        [InlineData("ip2_tb", "no-such-host.invalid", "WrongDraterelIP")]
        [InlineData("ip2_tb", "127.0.0.2", "NoDraterelConnection")]
        [InlineData("pass_tb", "wrong", "BadPassword")]
        [InlineData("port2_tb", "22", "PortBusy")]
        public void EachWrongInputOrFailureHasItsOwnState(string field, string value, string expected)
        {
            MainWindow window = Open();
            if (value == "free")
            {
                // Port 0 lets the system pick a free port, and stopping the listener right away
                // leaves a port where nothing listens, which gives the NoDatalogerConnection case.
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                value = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
                listener.Stop();
            }
            Find<TextBox>(window, field).Text = value;
            // The private handler runs on its own thread with a null sender while this thread
            // pumps, so dialogs it opens get answered and work posted to the window runs; the
            // outcome is read from e.Result.
            DoWorkEventArgs e = new DoWorkEventArgs(null);
            MethodInfo do_work = typeof(MainWindow).GetMethod("tunnel_bgw_DoWork", BindingFlags.NonPublic | BindingFlags.Instance);
            Thread worker = new Thread(() => do_work.Invoke(window, new object[] { null, e }));
            worker.Start();
            Assert.True(Pump(() => !worker.IsAlive));
            Assert.Equal(expected, e.Result.ToString());
            window.Close();
        }

        [Fact]
        public void WrongInputShowsMessageAndPinkFieldTurnsWhiteOnEdit()
        {
            MainWindow window = Open(port: "abc");
            Find<Button>(window, "tunnel_btn").PerformClick();
            // Exactly one dialog, the validation message, whose caption names the wrong field.
            Assert.True(Pump(() => _captions.Count == 1 && Find<Button>(window, "tunnel_btn").Enabled));

            Assert.Equal("port rejestratora", _captions[0]);
            Assert.Equal(Color.Pink, Find<TextBox>(window, "port_tb").BackColor);
            Assert.Equal("Start", Find<Button>(window, "tunnel_btn").Text);
            Assert.False(Find<Label>(window, "info_lb").Visible);
            Assert.True(Find<TextBox>(window, "port_tb").Enabled);
            Find<TextBox>(window, "port_tb").Text = "22";
            Assert.Equal(Color.White, Find<TextBox>(window, "port_tb").BackColor);
            window.Close();
        }

        [Fact]
        public void DroppedConnectionIsShownAndStartWorksAgain()
        {
            MainWindow window = Open(server: "127.0.0.3");
            Press(window, "Tunel jest aktywny ...");
            Assert.True(Pump(() => Find<Label>(window, "info_lb").Text == "Połączenie przerwane!"));
            Assert.Equal("Start", Find<Button>(window, "tunnel_btn").Text);
            Assert.True(Find<TextBox>(window, "ip2_tb").Enabled);

            Find<TextBox>(window, "ip2_tb").Text = "127.0.0.1";
            Press(window, "Tunel jest aktywny ...");
            Assert.Equal("SSH-2.0", Banner(PF));
            Find<Button>(window, "tunnel_btn").PerformClick();
            window.Close();
        }

        [Fact]
        public void ClosingTheWindowEndsTheTunnel()
        {
            // A window with no tunnel must close and be disposed without error.
            MainWindow idle = Open();
            idle.Close();
            Assert.True(idle.IsDisposed);

            MainWindow window = Open();
            Press(window, "Tunel jest aktywny ...");
            // The private prober thread is read before closing so that it can still be joined
            // afterwards.
            Thread prober = (Thread)typeof(MainWindow).GetField("_connection_prober", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(window);
            window.Close();
            Assert.Equal("", Banner(PF));
            // The prober thread has to end within 5 s of the window closing.
            Assert.True(prober.Join(5000));
        }
    }
}
