// Stand-in for CriManaPlayer (the CRIWARE Mana movie player): nothing is decoded or drawn, so a movie
// has ended as soon as anyone asks.
using UnityEngine;

public class CriManaPlayer : MonoBehaviour
{
	public enum Status
	{
		PlayEnd,
	}

	public Status GetStatus()
	{
		return Status.PlayEnd;
	}
}
