/*
 * Drives the World Browser window through xUnit, reaching its private controls and protected event
 * raisers by reflection. Each test gets a new form, which is shown in the constructor and disposed
 * after the test. Every wait goes through Pump, and Rows and LogIn build on it: they click, then
 * wait until the list or the console changes. The expected rows follow the users and rooms in
 * PlayerIO.xml, which the PlayerIO classes read beside the test program.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class WorldBrowserFormTests : IDisposable
{
    private readonly WorldBrowserForm form = new WorldBrowserForm();

    public WorldBrowserFormTests()
    {
        form.Show();
    }

    public void Dispose()
    {
        form.Dispose();
    }

    private T Field<T>(string name)
    {
        // Reads a private instance field by name. A misspelt name makes GetField give null, and
        // the test then fails with a NullReferenceException.
        return (T)typeof(WorldBrowserForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    private static void Raise(Control control, string method, object args)
    {
        // Calls a protected method such as OnColumnClick, which raises the event as a user action
        // would, so the form's handler runs.
        control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
    }

    /// <summary>
    /// Pumps the form's messages, so PlayerIO's answers reach it through Invoke.
    /// </summary>
    private static void Pump(Func<bool> done)
    {
        // The ten-second deadline ends a wait whose condition never holds, so the assertion after
        // it reports the failure instead of hanging.
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    private string Column(int column)
    {
        return string.Join(",", Field<ListView>("listView1").Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text));
    }

    private string Rows(Action click, int count)
    {
        ListView list = Field<ListView>("listView1");
        click();
        Pump(() => list.Items.Count >= count);
        // Waiting a further 300 ms after count is reached lets late rows arrive, so the next
        // assertion catches a list that grows past count.
        DateTime settled = DateTime.Now.AddMilliseconds(300);
        Pump(() => DateTime.Now > settled);
        Assert.Equal(count, list.Items.Count);
        // Sorting the joined rows makes the result independent of the order in which the rows were
        // added.
        return string.Join(" ", list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "/" + i.SubItems[2].Text + "/" + i.SubItems[3].Text).OrderBy(r => r));
    }

    private void LogIn(string password)
    {
        Field<TextBox>("txtEmail").Text = "player@example.com";
        Field<TextBox>("txtPassword").Text = password;
        Field<Button>("btnLogin").PerformClick();
        // Either the List button becoming enabled or any text in the console ends the wait, so a
        // refused login does not wait for the full deadline.
        Pump(() => Field<Button>("button1").Enabled || Field<RichTextBox>("console").Text != "");
    }

    private void List()
    {
        Field<Button>("button1").PerformClick();
    }

    [Fact]
    public void ColumnClicksSortNumbersAndReverse()
    {
        MethodInfo addRows = typeof(WorldBrowserForm).GetMethod("AddRows", BindingFlags.NonPublic | BindingFlags.Instance);
        addRows.Invoke(form, new object[] { "", "cid", "120", "1" });
        addRows.Invoke(form, new object[] { "", "ann", "9", "1" });
        addRows.Invoke(form, new object[] { "", "bob", "45", "1" });
        ListView list = Field<ListView>("listView1");
        Raise(list, "OnColumnClick", new ColumnClickEventArgs(2));
        // The values are in numeric order; plain text order would give 120,45,9.
        Assert.Equal("9,45,120", Column(2));
        // A second click on the same column reverses its order.
        Raise(list, "OnColumnClick", new ColumnClickEventArgs(2));
        Assert.Equal("120,45,9", Column(2));
        Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
        Assert.Equal("ann,bob,cid", Column(1));
    }

    [Fact]
    public void LogInAndListShowsEveryRoom()
    {
        LogIn("secret");
        Assert.Equal("ann/120/9 ann/45/230 bob/9/1500 cid/1000/74", Rows(List, 4));
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        LogIn("wrong");
        Assert.Contains("wrong password", Field<RichTextBox>("console").Text);
        Assert.False(Field<Button>("button1").Enabled);
    }

    [Fact]
    public void OptionsAndPagingNarrowTheList()
    {
        LogIn("secret");
        Field<RadioButton>("txtStaffRooms").Checked = true;
        Assert.Equal("bob/9/1500", Rows(List, 1));
        Field<RadioButton>("txtSearchRooms").Checked = true;
        Field<TextBox>("txtSearch").Text = "Maze";
        Assert.Equal("ann/45/230", Rows(List, 1));
        Field<RadioButton>("HostsRadioButton").Checked = true;
        Field<TextBox>("txtSearch").Text = "ann";
        Assert.Equal("ann/120/9 ann/45/230", Rows(List, 2));
        Field<RadioButton>("txtRandomRooms").Checked = true;
        // With two rooms a page, the first List shows two rows, and Next page shows the following
        // two.
        Field<NumericUpDown>("numRooms").Value = 2;
        Assert.Equal("ann/120/9 bob/9/1500", Rows(List, 2));
        LinkLabel next = Field<LinkLabel>("linkLabel2");
        Assert.Equal("ann/45/230 cid/1000/74", Rows(() => Raise(next, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(next.Links[0])), 2));
    }

    [Fact]
    public void ConnectJoinsTheSelectedWorldAndDisconnectsTheLast()
    {
        LogIn("secret");
        Rows(List, 4);
        Field<ListView>("listView1").Items[0].Selected = true;
        RichTextBox console = Field<RichTextBox>("console");
        Field<Button>("btnConnect").PerformClick();
        Pump(() => console.Text.Contains("Connected to "));
        Assert.Contains("Connected to ", console.Text);
        // A second Connect click must write text containing "Disconnected" to the console.
        Field<Button>("btnConnect").PerformClick();
        Pump(() => console.Text.Contains("Disconnected"));
        Assert.Contains("Disconnected", console.Text);
    }
}
