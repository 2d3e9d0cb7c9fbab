/*
 * Windows Forms window that signs in to a PlayerIO game, lists rooms of one room type page by
 * page, fills its list view from each room's BigDB object and joins the selected room. Sign-in
 * must finish before listing or connecting, since both use the client that OnLoggedIn stores.
 * PlayerIO callbacks may arrive off the UI thread, so callback-driven control updates go through
 * AddRows, SetStatus, WriteMessage or ToggleButtons, which re-invoke themselves on the UI thread.
 * ListWorlds, OnRoomsListed and RowLoader share ListEntries, which RowLoader reads by row index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using PlayerIOClient;
using EEownWorlds.Properties;

public sealed partial class WorldBrowserForm : Form
{
    string statusText;
    List<WorldEntry> ListEntries = new List<WorldEntry>();
    private Client client;
    private bool PieSharedRooms = false;
    /// <summary>
    /// The room type used for listing and joining is "World" followed by this number, so 112 gives
    /// "World112".
    /// </summary>
    int code = 112;
    private string roomid;
    /// <summary>
    /// One-based page number; ListWorlds turns it into a skip count.
    /// </summary>
    int currentPage = 1;
    Connection pgcon;
    private IContainer components;
    private ListView listView1;
    private ColumnHeader Name;
    private ColumnHeader Goals;
    private ColumnHeader joins;
    private ColumnHeader Favorites;
    private Button btnConnect;
    private TextBox txtEmail;
    private TextBox txtPassword;
    private Button btnLogin;
    private Button button1;
    private RadioButton txtStaffRooms;
    private RadioButton txtRandomRooms;
    private RadioButton txtSearchRooms;
    private TextBox txtSearch;
    private Label label2;
    private RichTextBox console;
    private Label label7;
    private Label label4;
    private Label label3;
    private NumericUpDown numRooms;
    private Label label1;
    private RadioButton HostsRadioButton;
    private LinkLabel linkLabel2;
    private Label label5;
    private const string gameId = "worldbrowser";

    public WorldBrowserForm()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private delegate void RowUpdateHandler(string roomid, string owner, string goals, string plays);
    private delegate void StatusHandler(string message);
    private delegate void MessageHandler(string message);
    private delegate void ToggleHandler(bool enabled);

    /// <summary>
    /// When called off the UI thread it re-calls itself through Invoke, which blocks until the UI
    /// thread has added the row.
    /// </summary>
    private void AddRows(string roomid, string owner, string goals, string plays)
    {
        if (InvokeRequired)
        {
            Invoke(new RowUpdateHandler(AddRows), roomid, owner, goals, plays);
            return;
        }
        listView1.Items.Add(new ListViewItem(new string[] { roomid, owner, goals, plays }));
    }

    private void SetStatus(string message)
    {
        if (InvokeRequired)
        {
            Invoke(new StatusHandler(SetStatus), message);
            return;
        }
        statusText = message;
        label5.Text = statusText;
    }

    private void WriteMessage(string message)
    {
        if (InvokeRequired)
        {
            Invoke(new MessageHandler(WriteMessage), message);
            return;
        }
        console.AppendText(message + Environment.NewLine);
    }

    /// <summary>
    /// Enables the list, next-page and connect controls once a client exists.
    /// </summary>
    private void ToggleButtons(bool enabled)
    {
        if (InvokeRequired)
        {
            Invoke(new ToggleHandler(ToggleButtons), enabled);
            return;
        }
        button1.Enabled = enabled;
        linkLabel2.Enabled = enabled;
        btnConnect.Enabled = enabled;
    }

    private void OnError(PlayerIOError error)
    {
        WriteMessage(error.Message);
    }

    private void btnLogin_Click(object sender, EventArgs e)
    {
        PlayerIO.QuickConnect.SimpleConnect(gameId, txtEmail.Text, txtPassword.Text, null, OnLoggedIn, OnError);
    }

    private void OnLoggedIn(Client client)
    {
        this.client = client;
        SetStatus("Logged in");
        ToggleButtons(true);
    }

    /// <summary>
    /// Starts a fresh listing from page 1, while the link below only moves forward one page with no
    /// upper limit.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
        currentPage = 1;
        ListWorlds();
    }

    private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        currentPage++;
        ListWorlds();
    }

    private void ListWorlds()
    {
        listView1.Items.Clear();
        // Stays null, meaning no filter, when the random option or none of the other three is
        // checked; the name and owner searches both read txtSearch.
        Dictionary<string, string> criteria = null;
        if (txtStaffRooms.Checked)
        {
            criteria = new Dictionary<string, string> { { "staff", "true" } };
        }
        else if (txtSearchRooms.Checked)
        {
            criteria = new Dictionary<string, string> { { "name", txtSearch.Text } };
        }
        else if (HostsRadioButton.Checked)
        {
            criteria = new Dictionary<string, string> { { "owner", txtSearch.Text } };
        }
        // Page size comes from numRooms and the skip count from the page: 20 rooms on page 3 skip
        // 40.
        client.Multiplayer.ListRooms("World" + code, criteria, (int)numRooms.Value, (currentPage - 1) * (int)numRooms.Value, OnRoomsListed, OnError);
    }

    private void OnRoomsListed(RoomInfo[] rooms)
    {
        // Rows are not added here; each appears when its BigDB object loads, so rows show in
        // completion order and the status line can appear before them.
        List<WorldEntry> entries = new List<WorldEntry>();
        foreach (RoomInfo room in rooms)
        {
            WorldEntry entry = new WorldEntry();
            entry.roomid(room.Id);
            entry.owner(room.RoomData["owner"]);
            entry.goals(room.RoomData["goals"]);
            entry.plays(room.RoomData["plays"]);
            entries.Add(entry);
        }
        // The new list replaces the old one before any load starts, because each RowLoader finds
        // its entry by index in ListEntries.
        ListEntries = entries;
        for (int i = 0; i < ListEntries.Count; i++)
        {
            // Each load gets its own RowLoader carrying the index, so the callback can tell which
            // entry it completes.
            client.BigDB.Load("Worlds", ListEntries[i].roomid(), new RowLoader { form = this, rowIndex = i }.OnRowLoaded, OnError);
        }
        SetStatus(rooms.Length + " rooms on page " + currentPage);
    }

    private void btnConnect_Click(object sender, EventArgs e)
    {
        // Disconnects the connection stored by the last join before starting another.
        if (pgcon != null)
        {
            pgcon.Disconnect();
        }
        // The first column text of the first selected row is the room id; with no selection the id
        // is null.
        roomid = listView1.SelectedItems.Count > 0 ? listView1.SelectedItems[0].Text : null;
        client.Multiplayer.CreateJoinRoom(roomid, "World" + code, true, null, null, new FormContext { owner = this, worldId = roomid }.OnJoined, OnError);
    }

    private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
    {
        ListViewItemComparer sorter = listView1.ListViewItemSorter as ListViewItemComparer;
        // A different column gets a new comparer whose order is None, which sorts ascending since
        // only Descending inverts; clicking the same column toggles, so clicks go ascending,
        // descending, ascending.
        if (sorter == null || sorter.SortColumn != e.Column)
        {
            listView1.ListViewItemSorter = new ListViewItemComparer(e.Column);
        }
        else
        {
            sorter.Order = sorter.Order == SortOrder.Descending ? SortOrder.Ascending : SortOrder.Descending;
        }
        listView1.Sort();
    }

    private sealed class FormContext
    {
        public WorldBrowserForm owner;
        public string worldId;

        public void OnJoined(Connection connection)
        {
            // Stored so the next connect click can disconnect it.
            owner.pgcon = connection;
            connection.OnDisconnect += new ConnectionContext { connection = connection, form = owner }.OnDisconnect;
            owner.WriteMessage("Connected to " + worldId);
        }
    }

    private sealed class ConnectionContext
    {
        public Connection connection;
        public WorldBrowserForm form;

        public void OnDisconnect(object sender, string message)
        {
            form.WriteMessage(message);
        }
    }

    private sealed class DatabaseContext
    {
        public DatabaseObject dbObject;
        public WorldBrowserForm form;
    }

    /// <summary>
    /// Completes one row: it reads a field of the loaded world object under a key taken from
    /// GetString, uses it as the entry's room id when present and another GetString text when
    /// absent, then adds the row with the owner, goals and plays from the listing.
    /// </summary>
    private sealed class RowLoader
    {
        public WorldBrowserForm form;
        public int rowIndex;

        public void OnRowLoaded(DatabaseObject world)
        {
            if (world[IntegrityChecker.GetString(-315405207)] != null)
            {
                form.ListEntries[rowIndex].roomid(world[IntegrityChecker.GetString(-315405207)].ToString());
                form.AddRows(form.ListEntries[rowIndex].roomid(), form.ListEntries[rowIndex].owner(), form.ListEntries[rowIndex].goals(), form.ListEntries[rowIndex].plays());
            }
            else
            {
                form.ListEntries[rowIndex].roomid(IntegrityChecker.GetString(-315404795));
                form.AddRows(IntegrityChecker.GetString(-315404795), form.ListEntries[rowIndex].owner(), form.ListEntries[rowIndex].goals(), form.ListEntries[rowIndex].plays());
            }
        }
    }
}

public sealed partial class ListViewItemComparer : System.Collections.IComparer
{
    private int _columnNumber;
    private SortOrder _orderOfSort;

    public int SortColumn
    {
        get { return _columnNumber; }
        set { _columnNumber = value; }
    }

    public SortOrder Order
    {
        get { return _orderOfSort; }
        set { _orderOfSort = value; }
    }

    public ListViewItemComparer(int column)
    {
        SortColumn = column;
        Order = SortOrder.None;
    }

    /// <summary>
    /// Compares column SortColumn of two items numerically when both texts parse as integers, so
    /// "12" comes after "9"; if either fails to parse, both texts are compared as strings, where
    /// "12" sorts before "9".
    /// </summary>
    public int Compare(object x, object y)
    {
        int returnVal;
        ListViewItem listviewX = x as ListViewItem;
        ListViewItem listviewY = y as ListViewItem;
        if (listviewX == null && listviewY == null)
        {
            returnVal = 0;
        }
        else if (listviewX == null)
        {
            returnVal = -1;
        }
        else if (listviewY == null)
        {
            returnVal = 1;
        }
        if (listviewX == listviewY)
        {
            returnVal = 0;
        }

        int iX;
        if (!int.TryParse(listviewX.SubItems[SortColumn].Text, out iX)) iX = int.MinValue;
        int iY;
        if (!int.TryParse(listviewY.SubItems[SortColumn].Text, out iY)) iY = int.MinValue;

        returnVal = iX.CompareTo(iY);

        if (iX == int.MinValue || iY == int.MinValue)
            returnVal = string.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);

        // Determine whether the sort order is descending.
        if (Order == SortOrder.Descending)
            // Invert the comparison result.
            returnVal *= -1;

        return returnVal;
    }
}
