/// <summary>
/// Adds .On() shorthand to each switch group, reading the flag from the DipSwitchTelrorex instance
/// indexer.
/// </summary>
public static class DipSwitchTelrorexExtensions
{
    public static bool On(this DipSwitchTelrorex.eDIP_MYPAGE in_dip)
    {
        return DipSwitchTelrorex.Instance[in_dip];
    }

    public static bool On(this DipSwitchTelrorex.eDIP_PUZZLE in_dip)
    {
        return DipSwitchTelrorex.Instance[in_dip];
    }

    public static bool On(this DipSwitchTelrorex.eDIP_TUTORIAL in_dip)
    {
        return DipSwitchTelrorex.Instance[in_dip];
    }

    public static bool On(this DipSwitchTelrorex.eDIP_NETWORK in_dip)
    {
        return DipSwitchTelrorex.Instance[in_dip];
    }
}
