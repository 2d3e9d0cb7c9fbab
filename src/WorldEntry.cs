/// <summary>
/// Holds one world's id, name, favorites and visits, all as text.
/// </summary>
sealed class WorldEntry
{
    private string roomId;
    private string pieName;
    private string pieFavorites;
    private string pieVisits;

    public WorldEntry()
    {
    }

    public string roomid()
    {
        return roomId;
    }

    public void roomid(string value)
    {
        roomId = value;
    }

    public string owner()
    {
        return pieName;
    }

    public void owner(string value)
    {
        pieName = value;
    }

    public string goals()
    {
        return pieFavorites;
    }

    public void goals(string value)
    {
        pieFavorites = value;
    }

    public string plays()
    {
        return pieVisits;
    }

    public void plays(string value)
    {
        pieVisits = value;
    }
}
