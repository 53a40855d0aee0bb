/*
 * Shows a label reading "ACT" plus a number by activating this object, or hides it.
 */
using UnityEngine;

public class PuzzleHooAct : MonoBehaviour {

	public UILabel actText;

	// 초기화
	void Start () {
	}
	
	void Update () {
	}

	public void Show(int id)
	{
		// For id 3 the label reads "ACT 3"; the text is set before the object is activated.
		actText.text = "ACT " + id;

		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

}
