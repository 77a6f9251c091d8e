/*
 * Fades a building's renderers toward MinAlpha while its collider lies inside a custom frustum
 * built from the camera, and back toward MaxtAlpha once it leaves. Update tests that frustum each
 * frame and drives a four-phase state. It hands the countdown to FadeOut or Resume, which both
 * decrement the shared _timer and write the lerped value to each material's _EndValue.
 */
using UnityEngine;

public class BuildingFadeOut : MonoBehaviour {

	public Vector2 FadeoutZoom;
	public float MaxtAlpha = 1;
	public float MinAlpha = 0.2f;

	public GameObject Target;
	public Collider collider;
	public Camera cam;

	private Renderer[] _mats;

	public enum FadeOutPhase
	{
		Normal,
		StartFadeOut,
		Invisible,
		StartFadeIn,
	}

	
	private FadeOutPhase _phase;

	public float fadeouttime;

	public float resumetime;

	private float _timer;

	private float Near = 0.1f;
	public float Far = 25;

	private Plane[] planes;

	void Awake () {

		_phase = FadeOutPhase.Normal;

		if (cam == null) {
			cam = Camera.main;
		}

		if (_mats == null) {
			_mats = Target.GetComponentsInChildren<Renderer>();
		}

		for (int i = 0; i != _mats.Length; ++i) {
			for (int j = 0; j != _mats[i].sharedMaterials.Length; ++j) {
				_mats[i].sharedMaterials[j].renderQueue = 3200;
			}
		}
	}

	void Update()
	{
		if (cam == null) {
			return;
		}

		Matrix4x4 projectionMatrix = cam.projectionMatrix;
		// Dividing the scale terms by FadeoutZoom widens the test frustum for values above one.
		// For example, 2 halves m00, which doubles the tangent of the half-angle. Both components
		// must be nonzero.
		projectionMatrix.m00 /= FadeoutZoom.x;
		projectionMatrix.m11 /= FadeoutZoom.y;
		// These two terms replace the camera's clip range with Near to Far, so only bounds within
		// Far units of the camera count.
		projectionMatrix.m22 = -(Near + Far) / (Far - Near);
		projectionMatrix.m23 = -(2 * Far * Near) / (Far - Near);
		planes = GeometryUtility.CalculateFrustumPlanes(projectionMatrix * cam.worldToCameraMatrix);

		if (GeometryUtility.TestPlanesAABB(planes, collider.bounds)) {
						
			if(_phase == FadeOutPhase.Normal  || _phase == FadeOutPhase.StartFadeIn)
			{				
				StartFadeOut();
				_timer = fadeouttime;
				_phase = FadeOutPhase.StartFadeOut;
			}
		}
		else{
			// Leaving the frustum restarts the timer at resumetime, so the fade-in starts from
			// MinAlpha whatever value the fade-out had reached.
			if(_phase == FadeOutPhase.StartFadeOut || _phase == FadeOutPhase.Invisible){
				_timer = resumetime;
				_phase = FadeOutPhase.StartFadeIn;
			}
		}

		switch(_phase){
		case FadeOutPhase.StartFadeOut:
			if(_timer <= 0)
			{
				_phase = FadeOutPhase.Invisible;
			}
			else{
				FadeOut();
			}			
			break;
		case FadeOutPhase.StartFadeIn:
			if(_timer <= 0)
			{
				EndFadeOut();
				_phase = FadeOutPhase.Normal;
			}
			else{
				Resume();
			}						
			break;
		}
	}
	
	public void StartFadeOut()
	{
		if (_mats == null) {
			_mats = Target.GetComponentsInChildren<Renderer>();
		}

		for(int i = 0; i != _mats.Length; ++i)
		{
			for(int j = 0; j != _mats[i].materials.Length; ++j)
			{
			}
		}
	}

	public void FadeOut()
	{
		_timer -= Time.deltaTime;

		for (int i = 0; i != _mats.Length; ++i) {
			for (int j = 0; j != _mats[i].materials.Length; ++j) {
				// Example: fadeouttime 2 and _timer 1.5 give change 0.75, and with the default
				// alphas the value is 0.2 + 0.8 × 0.75 = 0.8.
				float change = Mathf.Clamp01(_timer/fadeouttime);
				float lerpValue = Mathf.Lerp(MinAlpha,MaxtAlpha,change);
				_mats[i].materials[j].SetFloat("_EndValue",lerpValue);
			}
		}
	}
	
	public void EndFadeOut()
	{
		if (_mats == null) {
			_mats = Target.GetComponentsInChildren<Renderer>();
		}

		for(int i = 0; i != _mats.Length; ++i)
		{
			for(int j = 0; j != _mats[i].materials.Length; ++j)
			{
			}
		}
	}

	public void Resume()
	{
		_timer -= Time.deltaTime;

		for (int i = 0; i != _mats.Length; ++i) {
			for (int j = 0; j != _mats[i].materials.Length; ++j) {
				float change = Mathf.Clamp01(1- _timer/resumetime);
				float lerpValue = Mathf.Lerp(MinAlpha,MaxtAlpha,change);
				_mats[i].materials[j].SetFloat("_EndValue",lerpValue);
			}
		}
	}
}
