namespace TALVORA.Common
{
	/// <summary>
	/// Per-class switch for detailed logging: a class declares its own switch as
	/// "class Verbose : Verbose&lt;Verbose&gt; {}". Nothing in the game reads one, so it holds nothing.
	/// </summary>
	public class Verbose<T> where T : Verbose<T>
	{
	}
}
