/*
 * Moves an object along the children of a path object, one child at a time. It turns toward the
 * current target child and drives at it, then picks the next target once it is within minDistance,
 * going forward, backward or at random.
 */
using UnityEngine;

public class MyWayPoint : MonoBehaviour {

	public bool go = true;
	public GameObject[] waypoints;
	public GameObject path;
	public int num;
	public float minDistance;
	public float speed;
	public bool rand;
	public bool reverse;


	// Use this for initialization
	void Start () {

		if (reverse)
		{
			// Reverse travel starts at the last child.
			num = path.transform.childCount - 1;
		}
		else
		{
			num = 0;
		}
	}

	// Update is called once per frame
	void Update () {

		float dist = Vector3.Distance (this.gameObject.transform.position, path.transform.GetChild (num).transform.position);

		if (go) {
			if (dist > minDistance) {
				Move ();
			} else {
				if (!rand) {

					// The index wraps at both ends: with four children, forward goes 0,1,2,3,0 and
					// reverse goes 3,2,1,0,3.
					if (reverse) {
						if (num == 0) {
							num = path.transform.childCount - 1;
						} else {
							num--;
						}
					} else {
						if (num + 1 == path.transform.childCount) {
							num = 0;
						} else {
							num++;
						}

					}
				} else {
					// The random index is used as a child index of path, so waypoints must not be
					// longer than the number of children path has.
					num = Random.Range (0, waypoints.Length);
				}
			}
		}

	}

	public void Move()

	{
		this.gameObject.transform.LookAt (path.transform.GetChild (num).transform.position);
		this.gameObject.transform.position += this.gameObject.transform.forward * speed * Time.deltaTime;
	}
}
