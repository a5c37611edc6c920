/*
 * Drives the tunnel window: pressing the button disables the inputs and starts a background worker
 * that validates the fields, probes the device and the SSH server over TCP, then opens an SSH
 * session and asks the server to forward a remote port back to the device. The worker's NetState
 * result reaches the completion handler on the UI thread, which either marks the tunnel active and
 * starts a watchdog thread or highlights the bad field and shows a message. The watchdog polls the
 * session every five seconds and resets the UI when it drops; FormClosing takes the same lock
 * before tearing the session down. The button's second press also tears the session down. UI
 * updates from other threads go through the three helpers at the end.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Tamir.SharpSsh;
using Tamir.SharpSsh.jsch;


namespace MTunnel
{
    /// <summary>
    /// Result codes passed from the worker to the completion handler; CheckConnections produces the
    /// values 0 to 6, the SSH step adds Unknown, BadPassword and PortBusy, and each non-AllOk value
    /// selects one message box.
    /// </summary>
    enum NetState
    {
        AllOk = 0, WrongIp = 1, WrongDraterelIP = 2, WrongPort = 3, NoDatalogerConnection = 4, 
        WrongDraterelPort = 5, NoDraterelConnection = 6, Unknown = 7, BadPassword = 8, PortBusy = 9
    }
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Fixed SSH user name; only the password comes from the form.
        /// </summary>
        const string TUNNEL_LOGIN = "tunnel";
        /// <summary>
        /// Remote port the server is asked to forward; CheckConnections overwrites it only after
        /// the second port field parses into 1..65535, so teardown calls use the last accepted
        /// value.
        /// </summary>
        int _forward_port = 5555;

        Host _datalogger;
        Host _draterel;
        /// <summary>
        /// Created on the first run and reused on later runs, like _ui; _session is replaced on
        /// every run.
        /// </summary>
        JSch _jsch;
        UserInfo _ui;
        Session _session;
        /// <summary>
        /// True only between a successful start and a stop, close or detected drop; it decides
        /// which branch the button takes.
        /// </summary>
        bool _tunnel_active;
        /// <summary>
        /// A Thread can be started only once, so the completion handler recreates this one when
        /// Start throws.
        /// </summary>
        Thread _connection_prober;
        /// <summary>
        /// Lock object shared by the watchdog loop and FormClosing, so a session check and a
        /// close-time teardown do not overlap.
        /// </summary>
        string _locker;

        public MainWindow()
        {
            InitializeComponent();
            _locker = "locker";
            _jsch = null;
            _session = null;
            _ui = null;
            _tunnel_active = false;

            // Created here but started only after the first successful connection.
            _connection_prober = new Thread(ConnectionProber);
        }

        /// <summary>
        /// Runs on its own thread. On a dropped session it removes the forwarding, disconnects,
        /// re-enables the inputs with an error label and a Start button, and ends the loop.
        /// Otherwise it ends only through Abort from the button or FormClosing.
        /// </summary>
        void ConnectionProber()
        {
            while (true)
            {
                lock (_locker)
                {
                    if (_session != null && !_session.isConnected())
                    {
                        _tunnel_active = false;
                        _session.delPortForwardingR(_forward_port);
                        _session.disconnect();
                        _session.disconnect();

                        // The helpers re-post to the UI thread because this code runs on the
                        // watchdog thread.
                        ChangePanelState(input_panel, true);
                        UpdateLabel(info_lb, true, "Połączenie przerwane!");
                        ChangeButtonState(tunnel_btn, true, "Start");

                        // Leaving the loop ends the thread, so the next successful start needs a
                        // new Thread, which the retry in the completion handler provides.
                        break;
                    }
                }
                //wait 5s
                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// Sprawdza poprawność danych i możliwość połączenia z serwerem
        /// </summary>
        /// <returns></returns>
        NetState CheckConnections()
        {
            // The defaults are always overwritten or unused, because every failure returns at
            // once. The checks run in order: device port, forward port, device IP, device TCP
            // probe, server name lookup, server TCP probe.
            int datalogger_port = 22;
            int forward_port = 5555;
            try
            {
                // Parse throws on empty or non-numeric text and on values beyond int, and the
                // catch turns these into WrongPort; "70000" parses but fails the range test.
                datalogger_port = Int32.Parse(port_tb.Text);
                if (datalogger_port < 1 || datalogger_port > 65535)
                {
                    return NetState.WrongPort;
                }
            }
            catch
            {
                return NetState.WrongPort;
            }
            try
            {
                forward_port = Int32.Parse(port2_tb.Text);
                if (forward_port < 1 || forward_port > 65535)
                {
                    return NetState.WrongDraterelPort;
                }
                // Stored only after the range test passes: "8080" sets it, while "0" returns early
                // and leaves the previous value.
                _forward_port = forward_port;
            }
            catch
            {
                return NetState.WrongDraterelPort;
            }
            System.Net.IPAddress datalogger_ip;
            try
            {
                // Only a literal address is accepted here, not a host name; unparsable text maps
                // to WrongIp.
                datalogger_ip = System.Net.IPAddress.Parse(ip_tb.Text);
            }
            catch
            {
                return NetState.WrongIp;
            }
            _datalogger = new Host(datalogger_ip, datalogger_port);
            // A real TCP connect to the device that blocks this worker thread until it succeeds or
            // fails.
            if(!_datalogger.IsAvailable())
            {
                return NetState.NoDatalogerConnection;
            }
            System.Net.IPAddress draterel_ip;
            //odpytuje DNS o adres serwera zamiast od razu łączyć
            try
            {
                // The server field may be a host name or a literal address, and the first resolved
                // address is used; a failed lookup lands in the catch.
                draterel_ip = System.Net.Dns.GetHostAddresses(ip2_tb.Text)[0];
            }
            catch
            {
                return NetState.WrongDraterelIP;
            }
            try
            {
                // The SSH server port is fixed at 22; the second port field is the forwarded
                // remote port, not the server's port.
                _draterel = new Host(draterel_ip, 22);
                if (_draterel.IsAvailable())
                {
                    return NetState.AllOk;
                }
                else
                {
                    return NetState.NoDraterelConnection;
                }
            }
            catch
            {
                return NetState.NoDraterelConnection;
            }
        }

        /// <summary>
        /// Runs on a background thread; each normal path sets e.Result to a NetState, which
        /// RunWorkerCompleted casts back.
        /// </summary>
        private void tunnel_bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            NetState state = CheckConnections();
            if(state != NetState.AllOk)
            {
                e.Result = state;
                return;
            }
            try
            {
                if (_jsch == null)
                {
                    _jsch = new JSch();
                }
                if (_ui == null)
                {
                    _ui = new TunnelUserInfo();
                }
                // A session left over from an earlier run is torn down before the new one replaces
                // it.
                if (_session != null)
                {
                    _session.delPortForwardingR(_forward_port);
                    _session.disconnect();
                    _session.disconnect();
                }
                // The session targets the resolved address string and the stored port 22, logging
                // in as the fixed user with the typed password.
                _session = _jsch.getSession(TUNNEL_LOGIN, _draterel.IP.ToString(), _draterel.PORT);
                _session.setHost(_draterel.IP.ToString());
                _session.setPassword(pass_tb.Text);
                _session.setUserInfo(_ui);
                _session.connect();
                // Remote forwarding: the server listens on _forward_port and relays each
                // connection through this client to the device. For example, server port 5555
                // leads to the device's port 22.
                _session.setPortForwardingR(_forward_port, _datalogger.IP.ToString(), _datalogger.PORT);
                e.Result = NetState.AllOk;
            }
            catch(Exception ex)
            {
                // Failures are classified by searching the exception text; text with neither
                // phrase becomes Unknown.
                if (ex.ToString().Contains("Auth cancel"))
                {
                    e.Result = NetState.BadPassword;
                }
                else if(ex.ToString().Contains("remote port forwarding failed"))
                {
                    e.Result = NetState.PortBusy;
                }
                else
                {
                    e.Result = NetState.Unknown;
                }
                _session.delPortForwardingR(_forward_port);
                _session.disconnect();
                _session.disconnect();

            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. AllOk starts the watchdog and switches the button to
        /// Stop. Any other code shows a message, first colouring the field pink for the four input
        /// errors, then restores the idle UI.
        /// </summary>
        private void tunnel_bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            NetState state;
            try
            {
                // If DoWork threw, reading Result rethrows, and the catch turns that into Unknown.
                state = (NetState)e.Result;
            }
            catch
            {
                state = NetState.Unknown;
            }
            if(state == NetState.AllOk)
            {//sukces
                try
                {
                    // Start throws on a thread that has already run, for example after a stop or a
                    // drop; the catch then starts a fresh Thread.
                    _connection_prober.Start();
                }
                catch
                {
                    try
                    {
                        _connection_prober = new Thread(ConnectionProber);
                        _connection_prober.Start();
                    }
                    catch
                    {
                        MessageBox.Show(this, "Wystąpił nieznany problem.", "Uruchamianie tunelu",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Application.Restart();
                    }
                }

                UpdateLabel(info_lb, true, "Tunel jest aktywny ...");
                ChangeButtonState(tunnel_btn, true, "Stop");
                _tunnel_active = true;
                return;
            }
            if(state == NetState.WrongPort)
            {
                // Pink marks the bad field; that field's TextChanged handler resets it to white on
                // the next edit.
                port_tb.BackColor = Color.Pink;
                MessageBox.Show(this, "nieprawidłowy numer portu", "port rejestratora",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if(state == NetState.WrongDraterelPort)
            {
                port2_tb.BackColor = Color.Pink;
                MessageBox.Show(this, "nieprawidłowy numer portu", "port serwera Draterel", 
                    MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
            else if(state == NetState.WrongIp)
            {
                ip_tb.BackColor = Color.Pink;
                MessageBox.Show(this, "Nieprawidłowy adres ip rejestratora", "Adres IP rejestratora", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if(state == NetState.WrongDraterelIP)
            {
                ip2_tb.BackColor = Color.Pink;
                MessageBox.Show(this, "Nieprawidłowy adres serwera draterel", "Adres serwera draterel",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if(state == NetState.NoDatalogerConnection)
            {
                MessageBox.Show(this, "Nie można ustanowić połączenia z rejestratorem na podanym porcie", 
                    "Łączenie z rejestratorem", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else if(state == NetState.NoDraterelConnection)
            {
                MessageBox.Show(this, "Nie można ustanowić połączenia z serwerem draterel.example", 
                    "Łączenie z draterel.example", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else if (state == NetState.BadPassword)
            {
                MessageBox.Show(this, "Nie można ustanowić połączenia z serwerem draterel.example: nieprawidłowe hasło.",
                    "Łączenie z draterel.example", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else if (state == NetState.PortBusy)
            {
                MessageBox.Show(this, "Nie można ustanowić połączenia z serwerem draterel.example: port na serwerze może być zajęty.",
                    "Łączenie z draterel.example", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else if (state == NetState.Unknown)
            {
                MessageBox.Show(this, "Nie można ustanowić połączenia z serwerem draterel.example z nieznanych przyczyn.",
                    "Łączenie z draterel.example", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            // Reached for every failure code.
            ChangePanelState(input_panel, true);
            UpdateLabel(info_lb, false, "");
            ChangeButtonState(tunnel_btn, true, "Start");
        }

        /// <summary>
        /// When idle it locks the inputs and starts the worker, leaving the button disabled so it
        /// cannot be pressed again while the worker is busy. When active it aborts the watchdog and
        /// tears down the session on the UI thread.
        /// </summary>
        private void tunnel_btn_Click(object sender, EventArgs e)
        {
            if (!_tunnel_active)
            {
                ChangePanelState(input_panel, false);
                UpdateLabel(info_lb, true, "Sprawdzanie połączenia...");
                ChangeButtonState(tunnel_btn, false, "Stop");
                tunnel_bgw.RunWorkerAsync();
            }
            else
            {
                _connection_prober.Abort();
                _tunnel_active = false;
                _session.delPortForwardingR(_forward_port);
                _session.disconnect();
                _session.disconnect();

                ChangePanelState(input_panel, true);
                UpdateLabel(info_lb, false, "Sprawdzanie połączenia...");
                ChangeButtonState(tunnel_btn, true, "Start");
            }
        }

        private void ip_tb_TextChanged(object sender, EventArgs e)
        {
            ip_tb.BackColor = Color.White;
        }

        private void port_tb_TextChanged(object sender, EventArgs e)
        {
            port_tb.BackColor = Color.White;
        }

        private void ip2_tb_TextChanged(object sender, EventArgs e)
        {
            ip2_tb.BackColor = Color.White;
        }

        private void port2_tb_TextChanged(object sender, EventArgs e)
        {
            port2_tb.BackColor = Color.White;
        }

        /// <summary>
        /// Takes the shared lock so the watchdog is not mid-check during teardown; the session
        /// check covers closing before any run.
        /// </summary>
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            lock (_locker)
            {
                _tunnel_active = false;
                if(_connection_prober != null)
                    _connection_prober.Abort();
                if (_session != null)
                {
                    _session.delPortForwardingR(_forward_port);
                    _session.disconnect();
                    _session.disconnect();
                }
            }
        }

        delegate void ChangePanelStateCallback(Panel panel, bool enabled);
        /// <summary>
        /// Delegat zmieniający status enabled konrolek w panelu panel
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="enabled"></param>
        private void ChangePanelState(Panel panel, bool enabled)
        {
            // Off the UI thread, it re-posts itself through BeginInvoke and returns at once. On
            // the UI thread, it sets Enabled on each direct child of the panel, not on the panel
            // itself.
            if (panel.InvokeRequired)
            {
                ChangePanelStateCallback d = new ChangePanelStateCallback(ChangePanelState);
                this.BeginInvoke(d, new object[] { panel, enabled });
                return;
            }
            foreach(Control c in panel.Controls)
            {
                c.Enabled = enabled;
            }
        }

        delegate void ChangeButtonStateCallback(Button button, bool enabled, string text);
        /// <summary>
        /// Delegat zmieniający enabled i tekst na przycisku button
        /// </summary>
        /// <param name="button"></param>
        /// <param name="enabled"></param>
        /// <param name="text"></param>
        private void ChangeButtonState(Button button, bool enabled, string text)
        {
            // Same re-posting pattern as ChangePanelState; the enabled state and the text are
            // applied together on the UI thread.
            if (button.InvokeRequired)
            {
                ChangeButtonStateCallback d = new ChangeButtonStateCallback(ChangeButtonState);
                this.BeginInvoke(d, new object[] { button, enabled, text });
                return;
            }
            button.Enabled = enabled;
            button.Text = text;
        }

        delegate void UpdateLabelCallback(Label label, bool visible, string text);
        /// <summary>
        /// Delegat, ustawia określony Lebel w formatce:
        /// - czy widoczna 
        /// - jaki tekst
        /// </summary>
        /// <param name="label"></param>
        /// <param name="visible"></param>
        /// <param name="text"></param>
        private void UpdateLabel(Label label, bool visible, string text)
        {
            // Same re-posting pattern; the text is set before the visibility.
            if (label.InvokeRequired)
            {
                UpdateLabelCallback d = new UpdateLabelCallback(UpdateLabel);
                this.BeginInvoke(d, new object[] { label, visible, text });
                return;
            }
            label.Text = text;
            label.Visible = visible;
        }
    }
}
