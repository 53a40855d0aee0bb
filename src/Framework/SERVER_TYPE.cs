namespace Framework
{
    /// <summary>
    /// The game servers that the web access objects talk to, one ServerWebAccessControl and one
    /// ServerWebAccessManager each. The game has one: SIM, the game server.
    /// </summary>
    public enum SERVER_TYPE
    {
        SIM,
    }
}
