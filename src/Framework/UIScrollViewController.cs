using UnityEngine;

namespace Framework
{
	/// <summary>
	/// A scrolling list: the scroll view and the grid that holds its items.
	/// </summary>
	public class UIScrollViewController : MonoBehaviour
	{
		[SerializeField]
		private UIScrollView _scrollView;

		[SerializeField]
		private UIGrid _grid;

		public UIScrollView ScrollView
		{
			get { return _scrollView; }
		}

		public UIGrid Grid
		{
			get { return _grid; }
		}
	}
}
