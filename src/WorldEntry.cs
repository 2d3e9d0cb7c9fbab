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
}
