/*
 * Holds up to two start buttons (plain and login) and lays them out in a shared grid. A caller
 * hands each button's GameObject to SetStartButton or SetStartLoginButton, which caches its
 * UIButton and moves it under the grid, then calls Reposition to lay the grid out again. SetEnable
 * and SetActive then apply to whichever buttons were registered, and destroying this component
 * also destroys those buttons' GameObjects.
 */
using UnityEngine;

public class StartButtonGroup : MonoBehaviour
{
	///////////////////////////////
	// Private Variable
	///////////////////////////////
	UIButton	startButton;
	UIButton	startLoginButton;

	///////////////////////////////
	// Public Variable
	///////////////////////////////
	public UIGrid grid;

	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void SetStartButton(GameObject go)
	{
		// Caches the first UIButton found on go or its children, so the cached button can sit on a
		// child rather than on go itself.
		this.startButton = go.GetComponentInChildren<UIButton>();
		// Reparenting alone does not re-lay the grid; call Reposition after registering buttons.
		go.transform.SetParent(grid.transform);
	}

	public void SetStartLoginButton(GameObject go)
	{
		this.startLoginButton = go.GetComponentInChildren<UIButton>();
		go.transform.SetParent(grid.transform);
	}

	public void Reposition()
	{
		grid.repositionNow = true;
		grid.Reposition();
	}

	public void SetEnable(bool value)
	{
		// Each button is null-checked because either one may never have been registered.
		if (this.startButton != null)
		{
			this.startButton.isEnabled = value;
		}
		if (this.startLoginButton != null)
		{
			this.startLoginButton.isEnabled = value;
		}
	}

	public void SetActive(bool value)
	{
		if (this.startButton != null)
		{
			this.startButton.gameObject.SetActive(value);
		}
		if (this.startLoginButton != null)
		{
			this.startLoginButton.gameObject.SetActive(value);
		}
	}

	public void OnDestroy()
	{
		if (this.startButton != null)
		{
			// Destroys the GameObject that holds the UIButton, which is go itself only when the
			// button sits on go, and clears the reference.
			GameObject.Destroy(this.startButton.gameObject);
			this.startButton = null;
		}
		if (this.startLoginButton != null)
		{
			GameObject.Destroy(this.startLoginButton.gameObject);
			this.startLoginButton = null;
		}
	}
}
