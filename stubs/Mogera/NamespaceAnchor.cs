// Stand-in for the Mogera library: the game only names the namespace Mogera in a using line. A namespace
// with no type does not reach a referencing assembly, so this empty internal class holds it.
namespace Mogera
{
	internal static class NamespaceAnchor
	{
	}
}
