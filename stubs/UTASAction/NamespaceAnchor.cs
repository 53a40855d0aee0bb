// Stand-in for the UTASAction library: the game only names the namespace UTASAction in a using line. A namespace
// with no type does not reach a referencing assembly, so this empty internal class holds it.
namespace UTASAction
{
	internal static class NamespaceAnchor
	{
	}
}
