/*
 * Modal captcha prompt used during login: on load it reads the countdown length from the global
 * settings, fetches a captcha image through the shared _utility, and puts the account's login
 * email in the title. The user either submits a four-character code, which closes the dialog with
 * OK so the caller can read VerifyCode, or lets the countdown run out, which closes it with Abort.
 * Clicking the refresh link, typing, or pressing login switches the timer off, and nothing
 * switches it back on. After any interaction the dialog stays open until the user submits or
 * closes it.
 */
namespace SNSHelper.Kaixin001
{
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class frmVerifyCodeInput : Office2007Form
    {
        /// <summary>
        /// Seconds left before the dialog closes itself. The Load handler always overwrites the 300
        /// with the configured value, so the 300 only holds before Load runs.
        /// </summary>
        private int countDownTime = 300;
        private IContainer components;
        private ButtonX btnLogin;
        private System.Windows.Forms.Timer countDownTimer;
        private LinkLabel linkLabel1;
        private LabelX labelX1;
        private LabelX labelX2;
        private LabelX labelXCountDown;
        private PictureBox pictureBox1;
        /// <summary>
        /// Supplies the captcha image and the login email shown in the title.
        /// </summary>
        private SNSHelper.Kaixin001.Utility _utility;
        private DevComponents.DotNetBar.Controls.TextBoxX txtVerifyCode;

        public frmVerifyCodeInput(SNSHelper.Kaixin001.Utility utility)
        {
            this._utility = utility;
            this.InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // Stops the countdown before validation, so a rejected code leaves the dialog waiting
            // with no auto-close.
            this.countDownTimer.Enabled = false;
            // Only the trimmed length is checked, so surrounding spaces are ignored and any four
            // characters pass, e.g. " ab12 " passes while "ab1" shows the message and keeps the
            // dialog open.
            if (this.txtVerifyCode.Text.Trim().Length != 4)
            {
                MessageBoxEx.Show(this, "请输入正确的验证码");
                this.txtVerifyCode.Focus();
            }
            else
            {
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        /// <summary>
        /// Runs once per 1000 ms interval while the timer is enabled. With a setting of 60, the
        /// label shows 59 after the first second and the dialog closes on the sixtieth tick. The
        /// label stays blank until the first tick.
        /// </summary>
        private void countDownTimer_Tick(object sender, EventArgs e)
        {
            this.countDownTime--;
            if (this.countDownTime <= 0)
            {
                base.DialogResult = DialogResult.Abort;
                base.Close();
            }
            else
            {
                this.labelXCountDown.Text = this.countDownTime.ToString();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmVerifyCodeInput_Load(object sender, EventArgs e)
        {
            // A value of zero or less leaves the timer disabled, so the dialog then waits
            // indefinitely.
            this.countDownTime = SNSHelper.Setting.Provider.AppSettingProvider.AppSetting.GlobalSetting.VerifyCodeInputCountDown;
            if (this.countDownTime > 0)
            {
                this.countDownTimer.Enabled = true;
            }
            // A failed image fetch is swallowed: the picture box stays empty and the user can
            // still retry through the refresh link.
            try
            {
                this.pictureBox1.Image = this._utility.GetVerifyCode();
            }
            catch (Exception)
            {
            }
            base.Text = base.Text + string.Format("  {0}  正在登录...", this._utility.LoginEmail);
            this.txtVerifyCode.Focus();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmVerifyCodeInput));
            this.pictureBox1 = new PictureBox();
            this.labelX1 = new LabelX();
            this.txtVerifyCode = new TextBoxX();
            this.btnLogin = new ButtonX();
            this.linkLabel1 = new LinkLabel();
            this.countDownTimer = new System.Windows.Forms.Timer(this.components);
            this.labelX2 = new LabelX();
            this.labelXCountDown = new LabelX();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.pictureBox1.Location = new Point(25, 11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(140, 46);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.labelX1.BackColor = Color.Transparent;
            this.labelX1.Location = new Point(19, 90);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new Size(100, 21);
            this.labelX1.TabIndex = 1;
            this.labelX1.Text = "请输入验证码：";
            this.txtVerifyCode.Border.Class = "TextBoxBorder";
            this.txtVerifyCode.ImeMode = ImeMode.Disable;
            this.txtVerifyCode.Location = new Point(109, 90);
            this.txtVerifyCode.Name = "txtVerifyCode";
            this.txtVerifyCode.Size = new Size(50, 21);
            this.txtVerifyCode.TabIndex = 2;
            this.txtVerifyCode.KeyDown += new KeyEventHandler(this.txtVerifyCode_KeyDown);
            this.btnLogin.AccessibleRole = AccessibleRole.PushButton;
            this.btnLogin.ColorTable = eButtonColor.BlueWithBackground;
            this.btnLogin.Location = new Point(165, 90);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(53, 21);
            this.btnLogin.TabIndex = 3;
            this.btnLogin.Text = "登录";
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.BackColor = Color.Transparent;
            this.linkLabel1.Location = new Point(22, 66);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(89, 12);
            this.linkLabel1.TabIndex = 5;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "看不清？换一张";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.countDownTimer.Interval = 1000;
            this.countDownTimer.Tick += new EventHandler(this.countDownTimer_Tick);
            this.labelX2.BackColor = Color.Transparent;
            this.labelX2.Location = new Point(19, 120);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new Size(124, 21);
            this.labelX2.TabIndex = 6;
            this.labelX2.Text = "验证码输入倒计秒：";
            this.labelXCountDown.BackColor = Color.Transparent;
            this.labelXCountDown.Font = new Font("SimSun", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.labelXCountDown.ForeColor = Color.Red;
            this.labelXCountDown.Location = new Point(133, 120);
            this.labelXCountDown.Name = "labelXCountDown";
            this.labelXCountDown.Size = new Size(67, 21);
            this.labelXCountDown.TabIndex = 7;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(237, 153);
            base.Controls.Add(this.labelXCountDown);
            base.Controls.Add(this.labelX2);
            base.Controls.Add(this.linkLabel1);
            base.Controls.Add(this.btnLogin);
            base.Controls.Add(this.txtVerifyCode);
            base.Controls.Add(this.labelX1);
            base.Controls.Add(this.pictureBox1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmVerifyCodeInput";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "验证码";
            base.Load += new EventHandler(this.frmVerifyCodeInput_Load);
            ((ISupportInitialize) this.pictureBox1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Fetches a fresh captcha into the same picture box. On failure the previous image stays.
        /// The countdown is cancelled either way.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.countDownTimer.Enabled = false;
            try
            {
                this.pictureBox1.Image = this._utility.GetVerifyCode();
            }
            catch (Exception)
            {
            }
            this.txtVerifyCode.Focus();
        }

        /// <summary>
        /// Any key, not just Enter, cancels the countdown. Enter is routed through PerformClick so
        /// the same length check in btnLogin_Click applies.
        /// </summary>
        private void txtVerifyCode_KeyDown(object sender, KeyEventArgs e)
        {
            this.countDownTimer.Enabled = false;
            if (e.KeyCode == Keys.Return)
            {
                this.btnLogin.Focus();
                this.btnLogin.PerformClick();
            }
        }

        /// <summary>
        /// Read by the caller after an OK result. The value is trimmed text and is not re-validated
        /// here.
        /// </summary>
        public string VerifyCode
        {
            get
            {
                return this.txtVerifyCode.Text.Trim();
            }
        }
    }
}
