/*
 * Holds a height and a root transform that are set in the inspector and exposes them read-only.
 * The lifecycle methods are empty, so the component only carries data for other code to read.
 */
namespace Telrorex
{
	using UnityEngine;
	
	public class HomeGachaCellSize : MonoBehaviour
	{
		//****************************************
		//
		//****************************************
		#region パブリック
		
		public float height
		{
			get { return m_height; }
		}
		
		public Transform root
		{
			get { return m_root; }
		}
		
		#endregion
		#region プライベート・プロテクト
		
		/// <summary>
		/// Nothing in the class writes either field, so unless the inspector sets them they stay 0
		/// and null.
		/// </summary>
		[SerializeField]
		private float		m_height;
		[SerializeField]
		private Transform	m_root;
		
		#endregion
		//****************************************
		//
		//****************************************
		#region 初期化関連
		
		private void Awake()
		{
		}
		
		private void Start()
		{
		}

		#endregion
		//****************************************
		//
		//****************************************
		#region 更新関連
		
		private void Update()
		{
		}

		#endregion
		#region 破棄関連
		
		private void OnDestroy()
		{
		}

		#endregion
	}
}
