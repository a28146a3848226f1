/*
 * Drives an enemy sideways at a set speed while keeping its current vertical velocity, so falling
 * is unaffected.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	Rigidbody2D body;
	[HideInInspector]
	public float speed;

	void Awake(){
		body = GetComponent<Rigidbody2D> ();
		speed = 7f;
	}

	void FixedUpdate () {
		body.velocity = new Vector2 (speed, body.velocity.y);
	}
}
