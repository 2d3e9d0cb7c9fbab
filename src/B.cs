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
    int code = 112;
    private string roomid;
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
    /// Pairs a world id with the form, so a callback can reach both.
    /// </summary>
    private sealed class FormContext
    {
        public WorldBrowserForm owner;
        public string worldId;
    }

    /// <summary>
    /// Carries a connection together with the form it reports to.
    /// </summary>
    private sealed class ConnectionContext
    {
        public Connection connection;
        public WorldBrowserForm form;
    }

    /// <summary>
    /// Carries a fetched database object together with the form it belongs to.
    /// </summary>
    private sealed class DatabaseContext
    {
        public DatabaseObject dbObject;
        public WorldBrowserForm form;
    }

    /// <summary>
    /// Each loader captures one row index, so every asynchronous load writes to its own entry.
    /// ListEntries must still hold that index when the callback runs.
    /// </summary>
    private sealed class RowLoader
    {
        public WorldBrowserForm form;
        public int rowIndex;

        public void OnRowLoaded(DatabaseObject world)
        {
            // A world without this field still gets a row, with a fixed placeholder from the
            // string table in place of its id.
            if (world[IntegrityChecker.GetString(-315405207)] != null)
            {
                // The id is stored on the entry first, so the row shows the same id the entry
                // holds.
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

    /// <summary>
    /// A new comparer starts at SortOrder.None. That compares like ascending, because only
    /// Descending inverts the result.
    /// </summary>
    public ListViewItemComparer(int column)
    {
        SortColumn = column;
        Order = SortOrder.None;
    }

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
        if ((object)listviewX == (object)listviewY)
        {
            returnVal = 0;
        }

        int iX;
        // Text that is not an integer maps to int.MinValue. For example, "12" against "9" compares
        // as the numbers 12 and 9, but "abc" against "9" compares as text.
        if (!int.TryParse(listviewX.SubItems[SortColumn].Text, out iX)) iX = int.MinValue;
        int iY;
        if (!int.TryParse(listviewY.SubItems[SortColumn].Text, out iY)) iY = int.MinValue;

        returnVal = iX.CompareTo(iY);

        // If either side fails to parse, the whole pair is compared as culture-sensitive text. A
        // cell reading exactly "-2147483648" also takes this path.
        if (iX == int.MinValue || iY == int.MinValue)
            returnVal = string.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);

        // Determine whether the sort order is descending.
        if (Order == SortOrder.Descending)
            // Invert the comparison result.
            returnVal *= -1;

        return returnVal;
    }
}
