namespace Telrorex
{
	/// <summary>
	/// Marks one piece that a magnet has pulled all the way in; PuzzlePiece.MagnetMove keeps one
	/// per arrived piece in the magnet's set, so equal data means the same piece.
	/// </summary>
	public class MagnetReactData
	{
		public readonly PuzzlePiece m_piece;

		public MagnetReactData( PuzzlePiece in_piece )
		{
			m_piece = in_piece;
		}

		public override bool Equals( object in_obj )
		{
			MagnetReactData other = in_obj as MagnetReactData;
			return other != null && ReferenceEquals( other.m_piece, m_piece );
		}

		public override int GetHashCode()
		{
			return m_piece == null ? 0 : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode( m_piece );
		}
	}
}
