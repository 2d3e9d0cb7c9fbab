/// <summary>
/// Holds one world's id, owner, goals and plays, all as text.
/// </summary>
sealed class WorldEntry
{
    private string roomId;
    private string roomOwner;
    private string roomGoals;
    private string roomPlays;

    public WorldEntry()
    {
    }

    /// <summary>
    /// Each field has a pair of overloads: the parameterless one returns it, the one taking a
    /// string replaces it; fields stay null until set.
    /// </summary>
    public string roomid()
    {
        return roomId;
    }

    /// <summary>
    /// RowLoader calls this setter after a load to replace the id taken from the room listing.
    /// </summary>
    public void roomid(string value)
    {
        roomId = value;
    }

    public string owner()
    {
        return roomOwner;
    }

    public void owner(string value)
    {
        roomOwner = value;
    }

    public string goals()
    {
        return roomGoals;
    }

    public void goals(string value)
    {
        roomGoals = value;
    }

    public string plays()
    {
        return roomPlays;
    }

    public void plays(string value)
    {
        roomPlays = value;
    }
}
