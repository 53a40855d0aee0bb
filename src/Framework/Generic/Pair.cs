/*
 * Keeps two values of any types together in public, writable fields.
 */
namespace Framework.Generic
{
	/// <summary>Two values kept together.</summary>
	public class Pair<T1, T2>
	{
		public T1 first;
		public T2 second;

		/// <summary>
		/// Both fields start at their types' default values.
		/// </summary>
		public Pair()
		{
		}

		public Pair(T1 in_first, T2 in_second)
		{
			first = in_first;
			second = in_second;
		}
	}
}
