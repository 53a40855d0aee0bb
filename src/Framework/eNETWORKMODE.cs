namespace Framework
{
    /// <summary>
    /// How the game reaches its server, as NetworkContextObject keeps it.
    /// </summary>
    public enum eNETWORKMODE
    {
        TEST_SERVER,
    }
}
