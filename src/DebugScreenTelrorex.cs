/*
 * Declares a Telrorex-specific DebugScreen subclass that adds no members of its own.
 */
using Framework;
using UnityEngine;

public class DebugScreenTelrorex : DebugScreen
{
    public DebugScreenTelrorex()
    {
    }
}
