/*
 * Toggles the ball's scale between 1 and 1.5 and switches gravity between two settings, with both
 * features gated by the shared chenge flag and each feature's own flag. Start seeds the gravity
 * toggle from the ball's current value.
 */
using UnityEngine;

public class RigidBodyChenge : MonoBehaviour {

	[SerializeField] bool chenge;

	[SerializeField] bool ballSizeChenge;
	bool ballChenge;

	[SerializeField] bool gravityScaleChenge;
	bool gravityChenge;
	[SerializeField]
	BallMove ball;
	float gravityScale_A = -9.81f;
	[SerializeField]
	float gravityScale_B = -5.0f;
	// Use this for initialization
	void Start ()
	{
		// If the ball starts at gravityScale_A, gravityChenge is false, so the first GravityChenge
		// call moves it to gravityScale_B.
		if(ball.grabity == gravityScale_A)
		{
			gravityChenge = false;
		}
		else
		{
			gravityChenge = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void BallSizeChenge ()
	{
		if (!ballSizeChenge || !chenge) {
			return;
		}
		if (ballChenge) 
		{
			ball.transform.localScale = new Vector3 (1f ,1f, 1f);
		} 
		else 
		{
			ball.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		}
		ballChenge = !ballChenge;
	}

	public void GravityChenge ()
	{
		if (!gravityScaleChenge || !chenge) {
			return;
		}
		float grabiVal = 10.0f;
		if (gravityChenge) 
		{
			grabiVal = gravityScale_A;
		} 
		else 
		{
			grabiVal = gravityScale_B;
		}
		gravityChenge = !gravityChenge;
		ball.grabity = grabiVal;
		// The same value goes to the ball and to the global gravity on the Y axis, so the two stay
		// matched.
		Physics.gravity = new Vector3 (0, grabiVal,0);
	}
}
