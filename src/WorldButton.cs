using UnityEngine;

public class WorldButton {

	public string text="";

	GameObject gizmo;
	Rect rect;
	GUIStyle style;
	bool centered;

	// rect: the button's offset from its gizmo and its size, in world units; centered: the rect is centered on that place.
	public WorldButton(GameObject gizmo, Rect rect, GUIStyle style, bool centered)
	{
		this.gizmo=gizmo;
		this.rect=rect;
		this.style=style;
		this.centered=centered;
	}

	public void hide(bool hidden)
	{
		if(gizmo.renderer!=null) gizmo.renderer.enabled=!hidden;
	}

	public bool check()
	{
		Vector3 topLeft=gizmo.transform.position+new Vector3(rect.x, rect.y, 0);
		if(centered) topLeft=topLeft-new Vector3(rect.width/2, -rect.height/2, 0);
		Vector3 a=Camera.mainCamera.WorldToScreenPoint(topLeft);
		Vector3 b=Camera.mainCamera.WorldToScreenPoint(topLeft+new Vector3(rect.width, -rect.height, 0));
		return GUI.Button(new Rect(a.x, Screen.height-a.y, b.x-a.x, a.y-b.y), text, style);
	}

}
