// Stand-in for the UI.Selvelix library: the game only names the namespace UI.Selvelix in a using line. A namespace
// with no type does not reach a referencing assembly, so this empty internal class holds it.
namespace UI.Selvelix
{
	internal static class NamespaceAnchor
	{
	}
}
