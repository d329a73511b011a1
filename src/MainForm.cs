/*
 * Binds a fixed-size window to the shared Program.StateModel. Each keystroke in the two text boxes
 * is written into the model, which recomputes the site password. The model's PropertyChanged
 * events then enable the button and show or hide the password area. Pasted site addresses are cut
 * down to a domain before they reach the model, and the button copies the password to the
 * clipboard.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System;
using System.Reflection;
using PasswordChameleon.Model;

namespace PasswordChameleon
{
    public class MainForm : Form
    {
        private IContainer components;
        private Label SecretPasswordLabel;
        private TextBox SecretPasswordTextBox;
        private Label SiteNameLabel;
        private TextBox SiteNameTextBox;
        private Button GeneratePasswordButton;
        private Label PasswordLabel;
        private Label CopiedToClipboardLabel;
        private Label PasswordForLabel;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel WebsiteLabel;
        private ToolStripStatusLabel versionLabel;
        private ToolStripStatusLabel toolStripStatusLabel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.SecretPasswordLabel = new System.Windows.Forms.Label();
            this.SecretPasswordTextBox = new System.Windows.Forms.TextBox();
            this.SiteNameLabel = new System.Windows.Forms.Label();
            this.SiteNameTextBox = new System.Windows.Forms.TextBox();
            this.GeneratePasswordButton = new System.Windows.Forms.Button();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.CopiedToClipboardLabel = new System.Windows.Forms.Label();
            this.PasswordForLabel = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.WebsiteLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.versionLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SecretPasswordLabel
            // 
            this.SecretPasswordLabel.AutoSize = true;
            this.SecretPasswordLabel.Location = new System.Drawing.Point(12, 9);
            this.SecretPasswordLabel.Name = "SecretPasswordLabel";
            this.SecretPasswordLabel.Size = new System.Drawing.Size(86, 13);
            this.SecretPasswordLabel.TabIndex = 0;
            this.SecretPasswordLabel.Text = "Secret password";
            // 
            // SecretPasswordTextBox
            // 
            this.SecretPasswordTextBox.Location = new System.Drawing.Point(15, 25);
            this.SecretPasswordTextBox.Name = "SecretPasswordTextBox";
            this.SecretPasswordTextBox.PasswordChar = '•';
            this.SecretPasswordTextBox.Size = new System.Drawing.Size(257, 20);
            this.SecretPasswordTextBox.TabIndex = 1;
            this.SecretPasswordTextBox.TextChanged += new System.EventHandler(this.SecretPasswordTextBox_TextChanged);
            // 
            // SiteNameLabel
            // 
            this.SiteNameLabel.AutoSize = true;
            this.SiteNameLabel.Location = new System.Drawing.Point(12, 61);
            this.SiteNameLabel.Name = "SiteNameLabel";
            this.SiteNameLabel.Size = new System.Drawing.Size(54, 13);
            this.SiteNameLabel.TabIndex = 2;
            this.SiteNameLabel.Text = "Site name";
            // 
            // SiteNameTextBox
            // 
            this.SiteNameTextBox.Location = new System.Drawing.Point(15, 77);
            this.SiteNameTextBox.Name = "SiteNameTextBox";
            this.SiteNameTextBox.Size = new System.Drawing.Size(257, 20);
            this.SiteNameTextBox.TabIndex = 3;
            this.SiteNameTextBox.TextChanged += new System.EventHandler(this.SiteNameTextBox_TextChanged);
            // 
            // GeneratePasswordButton
            // 
            this.GeneratePasswordButton.Location = new System.Drawing.Point(65, 116);
            this.GeneratePasswordButton.Name = "GeneratePasswordButton";
            this.GeneratePasswordButton.Size = new System.Drawing.Size(157, 23);
            this.GeneratePasswordButton.TabIndex = 4;
            this.GeneratePasswordButton.Text = "Generate Password";
            this.GeneratePasswordButton.UseVisualStyleBackColor = true;
            this.GeneratePasswordButton.Click += new System.EventHandler(this.GeneratePasswordButton_Click);
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.BackColor = System.Drawing.SystemColors.Highlight;
            this.PasswordLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PasswordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.PasswordLabel.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.PasswordLabel.Location = new System.Drawing.Point(15, 178);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Padding = new System.Windows.Forms.Padding(5);
            this.PasswordLabel.Size = new System.Drawing.Size(257, 32);
            this.PasswordLabel.TabIndex = 5;
            this.PasswordLabel.Text = "password";
            this.PasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PasswordLabel.UseMnemonic = false;
            // 
            // CopiedToClipboardLabel
            // 
            this.CopiedToClipboardLabel.AutoSize = true;
            this.CopiedToClipboardLabel.Location = new System.Drawing.Point(174, 220);
            this.CopiedToClipboardLabel.Name = "CopiedToClipboardLabel";
            this.CopiedToClipboardLabel.Size = new System.Drawing.Size(98, 13);
            this.CopiedToClipboardLabel.TabIndex = 6;
            this.CopiedToClipboardLabel.Text = "Copied to clipboard";
            // 
            // PasswordForLabel
            // 
            this.PasswordForLabel.AutoSize = true;
            this.PasswordForLabel.Location = new System.Drawing.Point(16, 156);
            this.PasswordForLabel.Name = "PasswordForLabel";
            this.PasswordForLabel.Size = new System.Drawing.Size(68, 13);
            this.PasswordForLabel.TabIndex = 7;
            this.PasswordForLabel.Text = "Password for";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.WebsiteLabel,
            this.toolStripStatusLabel1,
            this.versionLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 253);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(284, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // WebsiteLabel
            // 
            this.WebsiteLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Underline);
            this.WebsiteLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.WebsiteLabel.Name = "WebsiteLabel";
            this.WebsiteLabel.Size = new System.Drawing.Size(143, 17);
            this.WebsiteLabel.Text = "generator-home.example";
            this.WebsiteLabel.Click += new System.EventHandler(this.WebsiteLabel_Click);
            this.WebsiteLabel.MouseEnter += new System.EventHandler(this.WebsiteLabel_MouseEnter);
            this.WebsiteLabel.MouseLeave += new System.EventHandler(this.WebsiteLabel_MouseLeave);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(81, 17);
            this.toolStripStatusLabel1.Spring = true;
            // 
            // versionLabel
            // 
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(45, 17);
            this.versionLabel.Text = "version";
            // 
            // MainForm
            // 
            this.AcceptButton = this.GeneratePasswordButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 275);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.PasswordForLabel);
            this.Controls.Add(this.CopiedToClipboardLabel);
            this.Controls.Add(this.PasswordLabel);
            this.Controls.Add(this.GeneratePasswordButton);
            this.Controls.Add(this.SiteNameTextBox);
            this.Controls.Add(this.SiteNameLabel);
            this.Controls.Add(this.SecretPasswordTextBox);
            this.Controls.Add(this.SecretPasswordLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "Password Chameleon";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Subscribes to the model, then runs both Update methods once so the window starts in step
        /// with it: with empty inputs the button is disabled and the password area is hidden.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            versionLabel.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            Program.StateModel.PropertyChanged += StateModel_PropertyChanged;
            UpdateGeneratePasswordButton();
            UpdatePasswordLabel();
        }

        private void SecretPasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            Program.StateModel.SecretPassword = SecretPasswordTextBox.Text;
        }

        private void SiteNameTextBox_TextChanged(object sender, EventArgs e)
        {
            string siteName = SiteNameTextBox.Text;
            // A length jump of more than one character means pasted text rather than typing, and
            // only then is the address shortened, so a slash typed by hand is left alone.
            if (Math.Abs(siteName.Length - Program.StateModel.SiteName.Length) > 1)
            {
                string shortenedSiteName = UrlShortener.ShortenUrl(siteName);
                if (shortenedSiteName != siteName)
                {
                    SiteNameTextBox.Text = shortenedSiteName;
                    SiteNameTextBox.SelectionStart = shortenedSiteName.Length;
                    return;
                }
            }
            Program.StateModel.SiteName = siteName;
        }

        private void GeneratePasswordButton_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText rejects an empty string, so nothing is copied while either input
            // is blank.
            if (string.IsNullOrEmpty(Program.StateModel.Password))
            {
                return;
            }

            Program.StateModel.CopyPasswordToClipboard();
        }

        private void StateModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName) 
            {
                case "Password":
                    UpdateGeneratePasswordButton();
                    break;
                case "IsPasswordOnClipboard":
                    UpdatePasswordLabel();
                    break;
            }
        }

        private void UpdateGeneratePasswordButton()
        {
            GeneratePasswordButton.Enabled = !string.IsNullOrEmpty(Program.StateModel.Password);
        }

        private void UpdatePasswordLabel()
        {
            if (Program.StateModel.IsPasswordOnClipboard)
            {
                PasswordForLabel.Text = "Password for " + Program.StateModel.SiteName;
                PasswordForLabel.Visible = true;
                // UseMnemonic is off on this label, so an '&' in the password is shown as it is.
                PasswordLabel.Text = Program.StateModel.Password;
                PasswordLabel.Visible = true;
                CopiedToClipboardLabel.Visible = true;
            }
            else
            {
                PasswordForLabel.Visible = false;
                PasswordLabel.Visible = false;
                CopiedToClipboardLabel.Visible = false;
            }
        }

        private void WebsiteLabel_Click(object sender, EventArgs e)
        {
            Process.Start("http://generator-home.example/");
        }

        private void WebsiteLabel_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void WebsiteLabel_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }
    }
}
