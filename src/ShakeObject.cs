/*
 * Shakes the object around where it stood when StartShake was called, on a sine and cosine path
 * scaled by amplitude, until PauseShake puts it back there.
 */
using UnityEngine;

public class ShakeObject : MonoBehaviour {

	public float amplitude=0.1f;
	public float frequency=20.0f;

	Vector3 place;
	bool shaking=false;

	public void StartShake()
	{
		// Calling it again while shaking keeps the first resting place.
		if(!shaking) place=transform.position;
		shaking=true;
	}

	public void PauseShake()
	{
		if(shaking) transform.position=place;
		shaking=false;
	}

	void Update()
	{
		if(!shaking) return;
		float t=Time.time*frequency;
		transform.position=place+new Vector3((float)System.Math.Sin(t), (float)System.Math.Cos(t*1.3f), 0)*amplitude;
	}

}
