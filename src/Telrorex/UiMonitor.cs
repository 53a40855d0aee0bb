/*
 * Exposes the framework's UiMonitor under the Telrorex namespace without adding members.
 */
namespace Telrorex
{
    public class UiMonitor : Framework.UiMonitor {}
}
