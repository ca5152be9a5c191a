/*
 * Raises Clicked with the mouse position, in pixels from the bottom left, in each frame where the
 * left button goes down.
 */
using UnityEngine;

public class GestureHandler_Click_Script : MonoBehaviour {

	public delegate void ClickDelegate(Vector2 point);
	public event ClickDelegate Clicked;

	void Update()
	{
		if(Input.GetMouseButtonDown(0) && Clicked!=null) Clicked(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
	}

}
