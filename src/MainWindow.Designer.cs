namespace MTunnel
{
    partial class MainWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.copyright_lb = new System.Windows.Forms.Label();
            this.title_lb = new System.Windows.Forms.Label();
            this.ip_lb = new System.Windows.Forms.Label();
            this.pass_lb = new System.Windows.Forms.Label();
            this.port_lb = new System.Windows.Forms.Label();
            this.ip_tb = new System.Windows.Forms.TextBox();
            this.pass_tb = new System.Windows.Forms.TextBox();
            this.port_tb = new System.Windows.Forms.TextBox();
            this.help_tt = new System.Windows.Forms.ToolTip(this.components);
            this.help_pb = new System.Windows.Forms.PictureBox();
            this.input_panel = new System.Windows.Forms.Panel();
            this.ip2_lb = new System.Windows.Forms.Label();
            this.ip2_tb = new System.Windows.Forms.TextBox();
            this.port2_tb = new System.Windows.Forms.TextBox();
            this.port2_lb = new System.Windows.Forms.Label();
            this.tunnel_btn = new System.Windows.Forms.Button();
            this.info_lb = new System.Windows.Forms.Label();
            this.tunnel_bgw = new System.ComponentModel.BackgroundWorker();
            this.pf_help_tt = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.help_pb)).BeginInit();
            this.input_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // copyright_lb
            // 
            this.copyright_lb.AutoSize = true;
            this.copyright_lb.Location = new System.Drawing.Point(219, 204);
            this.copyright_lb.Name = "copyright_lb";
            this.copyright_lb.Size = new System.Drawing.Size(216, 13);
            this.copyright_lb.TabIndex = 0;
            this.copyright_lb.Text = "Copyright DrateRel 2011 www.draterel.example";
            // 
            // title_lb
            // 
            this.title_lb.AutoSize = true;
            this.title_lb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.title_lb.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.title_lb.Location = new System.Drawing.Point(135, 8);
            this.title_lb.Name = "title_lb";
            this.title_lb.Size = new System.Drawing.Size(192, 20);
            this.title_lb.TabIndex = 1;
            this.title_lb.Text = "Tunel serwisowy Draterel";
            // 
            // ip_lb
            // 
            this.ip_lb.AutoSize = true;
            this.ip_lb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ip_lb.Location = new System.Drawing.Point(35, 46);
            this.ip_lb.Name = "ip_lb";
            this.ip_lb.Size = new System.Drawing.Size(113, 20);
            this.ip_lb.TabIndex = 2;
            this.ip_lb.Text = "IP rejestratora:";
            // 
            // pass_lb
            // 
            this.pass_lb.AutoSize = true;
            this.pass_lb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pass_lb.Location = new System.Drawing.Point(93, 128);
            this.pass_lb.Name = "pass_lb";
            this.pass_lb.Size = new System.Drawing.Size(55, 20);
            this.pass_lb.TabIndex = 3;
            this.pass_lb.Text = "Hasło:";
            // 
            // port_lb
            // 
            this.port_lb.AutoSize = true;
            this.port_lb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.port_lb.Location = new System.Drawing.Point(322, 46);
            this.port_lb.Name = "port_lb";
            this.port_lb.Size = new System.Drawing.Size(42, 20);
            this.port_lb.TabIndex = 4;
            this.port_lb.Text = "Port:";
            // 
            // ip_tb
            // 
            this.ip_tb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ip_tb.Location = new System.Drawing.Point(154, 43);
            this.ip_tb.Name = "ip_tb";
            this.ip_tb.Size = new System.Drawing.Size(162, 26);
            this.ip_tb.TabIndex = 1;
            this.ip_tb.TextChanged += new System.EventHandler(this.ip_tb_TextChanged);
            // 
            // pass_tb
            // 
            this.pass_tb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pass_tb.Location = new System.Drawing.Point(154, 125);
            this.pass_tb.MaxLength = 64;
            this.pass_tb.Name = "pass_tb";
            this.pass_tb.Size = new System.Drawing.Size(162, 26);
            this.pass_tb.TabIndex = 3;
            this.pass_tb.UseSystemPasswordChar = true;
            // 
            // port_tb
            // 
            this.port_tb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.port_tb.Location = new System.Drawing.Point(364, 43);
            this.port_tb.MaxLength = 5;
            this.port_tb.Name = "port_tb";
            this.port_tb.Size = new System.Drawing.Size(57, 26);
            this.port_tb.TabIndex = 2;
            this.port_tb.Text = "22";
            this.port_tb.TextChanged += new System.EventHandler(this.port_tb_TextChanged);
            // 
            // help_tt
            // 
            this.help_tt.ToolTipTitle = "Hasło";
            // 
            // help_pb
            // 
            this.help_pb.Image = ((System.Drawing.Image)(resources.GetObject("help_pb.Image")));
            this.help_pb.InitialImage = ((System.Drawing.Image)(resources.GetObject("help_pb.InitialImage")));
            this.help_pb.Location = new System.Drawing.Point(326, 128);
            this.help_pb.Name = "help_pb";
            this.help_pb.Size = new System.Drawing.Size(20, 20);
            this.help_pb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.help_pb.TabIndex = 8;
            this.help_pb.TabStop = false;
            this.help_tt.SetToolTip(this.help_pb, "Jednorazowe hasło uzyskasz od pracownika firmy Draterel");
            // 
            // input_panel
            // 
            this.input_panel.Controls.Add(this.ip2_lb);
            this.input_panel.Controls.Add(this.ip2_tb);
            this.input_panel.Controls.Add(this.port2_tb);
            this.input_panel.Controls.Add(this.port2_lb);
            this.input_panel.Controls.Add(this.title_lb);
            this.input_panel.Controls.Add(this.help_pb);
            this.input_panel.Controls.Add(this.ip_lb);
            this.input_panel.Controls.Add(this.port_tb);
            this.input_panel.Controls.Add(this.pass_lb);
            this.input_panel.Controls.Add(this.pass_tb);
            this.input_panel.Controls.Add(this.port_lb);
            this.input_panel.Controls.Add(this.ip_tb);
            this.input_panel.Location = new System.Drawing.Point(2, 1);
            this.input_panel.Name = "input_panel";
            this.input_panel.Size = new System.Drawing.Size(435, 156);
            this.input_panel.TabIndex = 9;
            // 
            // ip2_lb
            // 
            this.ip2_lb.AutoSize = true;
            this.ip2_lb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ip2_lb.Location = new System.Drawing.Point(16, 88);
            this.ip2_lb.Name = "ip2_lb";
            this.ip2_lb.Size = new System.Drawing.Size(132, 20);
            this.ip2_lb.TabIndex = 12;
            this.ip2_lb.Text = "Serwer Draterel:";
            // 
            // ip2_tb
            // 
            this.ip2_tb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ip2_tb.Location = new System.Drawing.Point(154, 85);
            this.ip2_tb.Name = "ip2_tb";
            this.ip2_tb.Size = new System.Drawing.Size(162, 26);
            this.ip2_tb.TabIndex = 11;
            this.ip2_tb.Text = "draterel.example";
            this.ip2_tb.TextChanged += new System.EventHandler(this.ip2_tb_TextChanged);
            // 
            // port2_tb
            // 
            this.port2_tb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.port2_tb.Location = new System.Drawing.Point(364, 85);
            this.port2_tb.MaxLength = 5;
            this.port2_tb.Name = "port2_tb";
            this.port2_tb.Size = new System.Drawing.Size(57, 26);
            this.port2_tb.TabIndex = 9;
            this.port2_tb.Text = "5555";
            this.pf_help_tt.SetToolTip(this.port2_tb, "Port, który ma być forwardowany");
            this.port2_tb.TextChanged += new System.EventHandler(this.port2_tb_TextChanged);
            // 
            // port2_lb
            // 
            this.port2_lb.AutoSize = true;
            this.port2_lb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.port2_lb.Location = new System.Drawing.Point(331, 88);
            this.port2_lb.Name = "port2_lb";
            this.port2_lb.Size = new System.Drawing.Size(28, 20);
            this.port2_lb.TabIndex = 10;
            this.port2_lb.Text = "Pf:";
            // 
            // tunnel_btn
            // 
            this.tunnel_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tunnel_btn.Location = new System.Drawing.Point(314, 163);
            this.tunnel_btn.Name = "tunnel_btn";
            this.tunnel_btn.Size = new System.Drawing.Size(111, 31);
            this.tunnel_btn.TabIndex = 4;
            this.tunnel_btn.Text = "Start";
            this.tunnel_btn.UseVisualStyleBackColor = true;
            this.tunnel_btn.Click += new System.EventHandler(this.tunnel_btn_Click);
            // 
            // info_lb
            // 
            this.info_lb.AutoSize = true;
            this.info_lb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.info_lb.ForeColor = System.Drawing.Color.ForestGreen;
            this.info_lb.Location = new System.Drawing.Point(11, 168);
            this.info_lb.Name = "info_lb";
            this.info_lb.Size = new System.Drawing.Size(153, 20);
            this.info_lb.TabIndex = 11;
            this.info_lb.Text = "Tunel jest aktywny ...";
            this.info_lb.Visible = false;
            // 
            // tunnel_bgw
            // 
            this.tunnel_bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.tunnel_bgw_DoWork);
            this.tunnel_bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.tunnel_bgw_RunWorkerCompleted);
            // 
            // pf_help_tt
            // 
            this.pf_help_tt.ToolTipTitle = "Port forwarding";
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(437, 219);
            this.Controls.Add(this.info_lb);
            this.Controls.Add(this.tunnel_btn);
            this.Controls.Add(this.input_panel);
            this.Controls.Add(this.copyright_lb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainWindow";
            this.Text = "MTunnel";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.help_pb)).EndInit();
            this.input_panel.ResumeLayout(false);
            this.input_panel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label copyright_lb;
        private System.Windows.Forms.Label title_lb;
        private System.Windows.Forms.Label ip_lb;
        private System.Windows.Forms.Label pass_lb;
        private System.Windows.Forms.Label port_lb;
        private System.Windows.Forms.TextBox ip_tb;
        private System.Windows.Forms.TextBox pass_tb;
        private System.Windows.Forms.TextBox port_tb;
        private System.Windows.Forms.ToolTip help_tt;
        private System.Windows.Forms.PictureBox help_pb;
        private System.Windows.Forms.Panel input_panel;
        private System.Windows.Forms.Button tunnel_btn;
        private System.Windows.Forms.Label info_lb;
        private System.ComponentModel.BackgroundWorker tunnel_bgw;
        private System.Windows.Forms.Label ip2_lb;
        private System.Windows.Forms.TextBox ip2_tb;
        private System.Windows.Forms.TextBox port2_tb;
        private System.Windows.Forms.Label port2_lb;
        private System.Windows.Forms.ToolTip pf_help_tt;
    }
}
