// Stand-in for DOTween (Demigiant): the game only names the namespace DG.Tweening in a using line. A namespace
// with no type does not reach a referencing assembly, so this empty internal class holds it.
namespace DG.Tweening
{
	internal static class NamespaceAnchor
	{
	}
}
