namespace SELDALIX
{
    /// <summary>
    /// Holds no members yet; it exists so that `using static SELDALIX.DataBase;` in
    /// FormMain.Tabs.cs resolves.
    /// </summary>
    static class DataBase
    {
    }
}
