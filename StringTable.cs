/// <summary>
/// The code hides some of its strings behind numeric ids. They stay hidden: there is no table and
/// no decoder here, so each id comes back as its own text.
/// </summary>
public static class StringTable
{
    public static string Get(int id)
    {
        return id.ToString();
    }
}
