using System;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class WorldBrowserForm
{
    private void InitializeComponent()
    {
        this.listView1 = new ListView();
        this.Name = new ColumnHeader();
        this.Goals = new ColumnHeader();
        this.joins = new ColumnHeader();
        this.Favorites = new ColumnHeader();
        this.btnConnect = new Button();
        this.txtEmail = new TextBox();
        this.txtPassword = new TextBox();
        this.btnLogin = new Button();
        this.button1 = new Button();
        this.txtStaffRooms = new RadioButton();
        this.txtRandomRooms = new RadioButton();
        this.txtSearchRooms = new RadioButton();
        this.txtSearch = new TextBox();
        this.label2 = new Label();
        this.console = new RichTextBox();
        this.label7 = new Label();
        this.label4 = new Label();
        this.label3 = new Label();
        this.numRooms = new NumericUpDown();
        this.label1 = new Label();
        this.HostsRadioButton = new RadioButton();
        this.linkLabel2 = new LinkLabel();
        this.label5 = new Label();
        ((System.ComponentModel.ISupportInitialize)(this.numRooms)).BeginInit();
        this.SuspendLayout();
        // label1
        this.label1.AutoSize = true;
        this.label1.Location = new Point(12, 15);
        this.label1.Text = "Email";
        // txtEmail
        this.txtEmail.Location = new Point(80, 12);
        this.txtEmail.Size = new Size(170, 20);
        // label2
        this.label2.AutoSize = true;
        this.label2.Location = new Point(265, 15);
        this.label2.Text = "Password";
        // txtPassword
        this.txtPassword.Location = new Point(330, 12);
        this.txtPassword.Size = new Size(150, 20);
        this.txtPassword.UseSystemPasswordChar = true;
        // btnLogin
        this.btnLogin.Location = new Point(495, 10);
        this.btnLogin.Text = "Login";
        this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
        // txtRandomRooms
        this.txtRandomRooms.AutoSize = true;
        this.txtRandomRooms.Checked = true;
        this.txtRandomRooms.Location = new Point(12, 45);
        this.txtRandomRooms.Text = "Random rooms";
        // txtStaffRooms
        this.txtStaffRooms.AutoSize = true;
        this.txtStaffRooms.Location = new Point(125, 45);
        this.txtStaffRooms.Text = "Staff rooms";
        // txtSearchRooms
        this.txtSearchRooms.AutoSize = true;
        this.txtSearchRooms.Location = new Point(225, 45);
        this.txtSearchRooms.Text = "Search rooms";
        // HostsRadioButton
        this.HostsRadioButton.AutoSize = true;
        this.HostsRadioButton.Location = new Point(335, 45);
        this.HostsRadioButton.Text = "Hosts";
        // label3
        this.label3.AutoSize = true;
        this.label3.Location = new Point(445, 48);
        this.label3.Text = "Search";
        // txtSearch
        this.txtSearch.Location = new Point(495, 45);
        this.txtSearch.Size = new Size(133, 20);
        // label4
        this.label4.AutoSize = true;
        this.label4.Location = new Point(12, 80);
        this.label4.Text = "Rooms a page";
        // numRooms
        this.numRooms.Location = new Point(100, 77);
        this.numRooms.Size = new Size(60, 20);
        this.numRooms.Minimum = 1;
        this.numRooms.Maximum = 1000;
        this.numRooms.Value = 20;
        // button1
        this.button1.Enabled = false;
        this.button1.Location = new Point(175, 75);
        this.button1.Text = "List";
        this.button1.Click += new EventHandler(this.button1_Click);
        // linkLabel2
        this.linkLabel2.AutoSize = true;
        this.linkLabel2.Enabled = false;
        this.linkLabel2.Location = new Point(260, 80);
        this.linkLabel2.Text = "Next page";
        this.linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
        // btnConnect
        this.btnConnect.Enabled = false;
        this.btnConnect.Location = new Point(495, 75);
        this.btnConnect.Text = "Connect";
        this.btnConnect.Click += new EventHandler(this.btnConnect_Click);
        // listView1
        this.listView1.Columns.AddRange(new ColumnHeader[] { this.Name, this.Goals, this.joins, this.Favorites });
        this.listView1.FullRowSelect = true;
        this.listView1.Location = new Point(12, 110);
        this.listView1.Size = new Size(616, 220);
        this.listView1.View = View.Details;
        this.listView1.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
        this.Name.Text = "Name";
        this.Name.Width = 250;
        this.Goals.Text = "Goals";
        this.Goals.Width = 120;
        this.joins.Text = "Joins";
        this.joins.Width = 120;
        this.Favorites.Text = "Favorites";
        this.Favorites.Width = 120;
        // label7
        this.label7.AutoSize = true;
        this.label7.Location = new Point(12, 338);
        this.label7.Text = "Console";
        // console
        this.console.Location = new Point(12, 355);
        this.console.ReadOnly = true;
        this.console.Size = new Size(616, 95);
        // label5
        this.label5.AutoSize = true;
        this.label5.Location = new Point(12, 457);
        // WorldBrowserForm
        this.ClientSize = new Size(640, 480);
        this.Controls.AddRange(new Control[] { this.label1, this.txtEmail, this.label2, this.txtPassword, this.btnLogin, this.txtRandomRooms, this.txtStaffRooms, this.txtSearchRooms, this.HostsRadioButton, this.label3, this.txtSearch, this.label4, this.numRooms, this.button1, this.linkLabel2, this.btnConnect, this.listView1, this.label7, this.console, this.label5 });
        this.Text = "World Browser";
        ((System.ComponentModel.ISupportInitialize)(this.numRooms)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
