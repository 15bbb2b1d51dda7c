/*
 * Moves this object toward the active object named "Coaster7Target" at 1.5 units per second while
 * facing it. On arrival it copies the target's pose, becomes its child, and sets an Animator bool.
 */
using UnityEngine;

public class MoveTowardsCoaster7 : MonoBehaviour
{

	Transform target;
	bool ReachedAtStop;
	float speed = 1.5f;
	// Use this for initialization
	void Start ()
	{
		target = GameObject.Find ("Coaster7Target").transform;

	}

	// Update is called once per frame
	void Update ()
	{
		if (!ReachedAtStop) 
		{
			transform.LookAt (target);

			float step = speed * Time.deltaTime;

			transform.position = Vector3.MoveTowards (transform.position, target.position, step);

			if (transform.position == target.transform.position) 
			{
				Debug.Log ("Sit");
				Sit ();
			}
		}
	}

	void Sit()
	{
		ReachedAtStop = true;
		if (PlayerPrefs.GetInt ("Coaster") == 1) 
		{
			this.GetComponent<Animator>().SetBool ("ReachAtStop2", true);
		}
		else
		{
			this.GetComponent<Animator>().SetBool ("ReachAtStop", true);
		}
		transform.position = target.position;
		transform.rotation = target.rotation;
		// Parenting after the snap makes the seated object follow the target's later movement.
		transform.parent = target.gameObject.transform;
	}
}
