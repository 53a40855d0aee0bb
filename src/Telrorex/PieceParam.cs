using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// What a piece is: its kind and its size. Kinds 1 and up are the characters of the round
	/// (kind 1 is the main character, kind n the n-th entry of PuzzleStatics.playData's piece
	/// info); kinds from 10000 are the special pieces, whose ids the server sends in the start
	/// reply's sp_list.
	/// </summary>
	[System.Serializable]
	public class PieceParam
	{
		/// <summary>The size of a piece; RuleDefinition.piece.m_radiusArray holds a radius for each.</summary>
		public enum eSize
		{
			Small,
			Middle,
			Large,
		}

		/// <summary>Special pieces: a tap sets them off instead of starting a chain.</summary>
		public enum eSpecialKindID
		{
			TimePlus	= 10001,	// adds time to the game timer
			MagnetBomb	= 10002,	// pulls the pieces around it together and erases them
			Pinball		= 10003,	// a ball that bounces over the board erasing what it hits
		}

		/// <summary>Kind ids from this value on are special pieces.</summary>
		public const int c_specialKindIdMin = 10000;

		public int		m_kindId = 1;
		public eSize	m_size = eSize.Middle;

		public PieceParam( int in_kindId, eSize in_size )
		{
			m_kindId = in_kindId;
			m_size = in_size;
		}

		public bool isSpecial
		{
			get { return m_kindId >= c_specialKindIdMin; }
		}

		public float radius
		{
			get
			{
				float[] radius_array = RuleDefinition.piece.m_radiusArray;
				return radius_array[ Mathf.Clamp( (int)m_size, 0, radius_array.Length - 1 ) ];
			}
		}
	}
}
