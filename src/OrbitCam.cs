/*
 * Orbits the camera around target: a one-finger drag changes yaw x and pitch y, and pitch is
 * clamped to the min–max limits. Each LateUpdate places the camera distance units behind the
 * target along that rotation.
 */
using UnityEngine;
using UnityEngine.EventSystems;		public class OrbitCam : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float xSpeed = 250f;
	public float ySpeed = 120f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;

	private float x;
	private float y;

	void Start()
	{
		// Starting from the current angles keeps the first frame from jumping.
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
	}

	void LateUpdate()
	{
		
		if (target)
		{
			if(Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Moved)
			{
				Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
				int id = Input.GetTouch(0).fingerId;
				if(!EventSystem.current.IsPointerOverGameObject(id))
				{
					// Only make the camera orbit if the touch isn't over the UI
					x += deltaPos.x * xSpeed * 0.02f;
					// A 10-pixel upward drag lowers y by 10 × 120 × 0.02 = 24 degrees.
					y -= deltaPos.y * ySpeed * 0.02f;
				}
			}
			y = ClampAngle (y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler (y, x, 0);
			Vector3 position = rotation * new Vector3 (0.0f, 0.0f, -distance) + target.position;
			transform.rotation = rotation;
			transform.position = position;
		}
	}

	private static float ClampAngle(float angle,float min,float max)
	{
		// This wraps the angle once past ±360 and then clamps it, e.g. -370 becomes -10, which
		// lies within the -20 to 80 range.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
	}
