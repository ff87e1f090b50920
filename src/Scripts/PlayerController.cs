/*
 * Drives a touch-controlled runner that moves right at a rising speed, jumps and double-jumps from
 * a left-half touch, and boosts while a right-half touch is held. Update reads touches and sets
 * flags (jumping, jumpCancel, boosting) that FixedUpdate consumes to build the Rigidbody velocity,
 * while raycast probes decide ground and wall contact. On a wall the controller switches to
 * climbing (goingUp), where the velocity axes are swapped so forward speed becomes vertical.
 * Delayed calls through Invoke (EndBoost, SlowDown, CancelUp) and a repeating SafetyCheck end
 * boosts and clear stale contact states.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class PlayerController : Entity {
	/// <summary>
	/// Static, so it is shared by all instances and readable without a reference; EndBoost and Die
	/// clear it.
	/// </summary>
	public static bool boosting;
	[Header("")]
	public float boostMax = 4;
	/// <summary>
	/// Seconds of boost left, drained by held time while boosting and clamped to 0..boostMax.
	/// </summary>
	public float curBoost = 4;
	/// <summary>
	/// moveSpeed is the base run speed that grows 10% every 10 seconds; movement is the speed
	/// actually applied, moveSpeed plus 20 while boosting.
	/// </summary>
	public float moveSpeed = 8;
	public float movement;
	/// <summary>
	/// Vertical speed in normal running but horizontal speed while climbing, because FixedUpdate
	/// swaps the axes.
	/// </summary>
	float verticalVelocity;

	bool dJumped = false;

	Rigidbody rB;
	public float jumpHeight = 10;
	public float distToGround;
	public float distToWall;
	public bool goingUp;
	public bool grounded;
	public LayerMask groundMask;
	public LayerMask wallMask;
	bool jumping = false;
	bool jumpCancel = false;
	public bool attacking;
	public Coroutine co;
	public GameObject superSpeedObj;
	public float timeSpentAlive;
	public bool startBoost = false;
	/// <summary>
	/// 20 is used as the "no finger" marker for both finger ids and is restored on release.
	/// </summary>
	int jumpFinger = 20;
	int runFinger = 20;
	/// <summary>
	/// Alive time in seconds at which moveSpeed next grows; it advances by 10 each time.
	/// </summary>
	float nextSpeedUpTime = 10;

	// Use this for initialization
	void Awake() {

		rB = GetComponent<Rigidbody>();
		// Collider half extents, used with an extra 0.1 as the ray lengths of the ground and wall
		// probes.
		distToGround = GetComponent<Collider>().bounds.extents.y;
		distToWall = GetComponent<Collider>().bounds.extents.x;
		movement = moveSpeed;
	}
	void Start() {
		// Every 0.25 s, clears goingUp and grounded when the probes no longer find a wall or
		// ground.
		InvokeRepeating("SafetyCheck", 0, 0.25f);

	}
	// Update is called once per frame
	void Update() {
		if (dead) {
			return;
		}
		timeSpentAlive += Time.smoothDeltaTime;
		// Example: at 10 s moveSpeed 8 becomes 8.8 and the next step is at 20 s; an animator speed
		// of 4 marks an active boost, which keeps the extra 20.
		if (timeSpentAlive >= nextSpeedUpTime) {
			nextSpeedUpTime += 10;
			moveSpeed *= 1.1f;
			if (GetComponentInChildren<Animator>().speed == 4f) {
				movement = moveSpeed + 20;
			}
			else {
				movement = moveSpeed;
			}
		}
		// The speed effect shows only while boosting with no EndBoost pending, so it hides during
		// the one-second wind-down.
		if (boosting && !superSpeedObj.activeInHierarchy && !IsInvoking("EndBoost")) {
			superSpeedObj.SetActive(true);
		}
		else if (!boosting && superSpeedObj.activeInHierarchy || IsInvoking("EndBoost")) {
			superSpeedObj.SetActive(false);
		}
		for (int i = 0; i < Input.touchCount; i++) {
			if (Input.touches[i].phase == TouchPhase.Began) {

				// The left half of the screen jumps: from ground or a wall, or once in midair
				// while dJumped is false, which then marks the double jump as used.
				if (Input.touches[i].position.x < Screen.width / 2) {
					if (isGrounded() || isClimbingLeft() || isClimbingRight() || !dJumped) {
						jumpFinger = Input.touches[i].fingerId;
						jumping = true;
						if (!dJumped && !isGrounded() && !isClimbingLeft() && !isClimbingRight()) {
							jumping = true;
							dJumped = true;
						}
					}
				}

			}
			// Releasing the jump finger sets jumpCancel, which FixedUpdate uses to cut the rise
			// short.
			if (Input.touches[i].phase == TouchPhase.Ended && Input.touches[i].fingerId == jumpFinger) {
				jumpCancel = true;
				jumpFinger = 20;
			}
			// Boost input is ignored while startBoost is true; EndStartBoost clears it.
			if (!startBoost) {
				if (Input.touches[i].phase == TouchPhase.Began) {

					// A right-half touch starts a boost if any is left, cancelling a pending
					// EndBoost so the boost carries on.
					if (Input.touches[i].position.x > Screen.width / 2 && curBoost > 0) {
						if (IsInvoking("EndBoost")) {
							CancelInvoke("EndBoost");
						}
						runFinger = Input.touches[i].fingerId;
						FindObjectOfType<SoundMaker>().PlaySound(3);
						FindObjectOfType<MusicManager>().GetComponent<AudioSource>().pitch = 1.2f;
						attacking = true;
						boosting = true;
						GetComponentInChildren<Animator>().speed = 4;
						movement = moveSpeed + 20;

					}
				}

				if (Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Moved) {
					if (Input.touches[i].fingerId == runFinger) {

						attacking = true;
						boosting = true;
						// Holding drains one boost second per second; at 0 the speed drops at once
						// and EndBoost follows after 1 s unless a SlowDown is pending.
						curBoost -= Time.smoothDeltaTime;
						curBoost = Mathf.Clamp(curBoost, 0, boostMax);

						if (curBoost <= 0 && !IsInvoking("SlowDown")) {
							if (movement > moveSpeed) {
								movement = moveSpeed;
							}
							GetComponentInChildren<Animator>().speed = 1;
							runFinger = 20;
							if (!IsInvoking("SlowDown")) {
								Invoke("EndBoost", 1);
								FindObjectOfType<MusicManager>().GetComponent<AudioSource>().pitch = 1;
							}
						}
					}
				}
				// Releasing the boost finger ends the boost the same way as running out.
				if (Input.touches[i].phase == TouchPhase.Ended && Input.touches[i].fingerId == runFinger) {

					if (movement > moveSpeed) {
						movement = moveSpeed;
					}
					GetComponentInChildren<Animator>().speed = 1;
					runFinger = 20;
					if (!IsInvoking("SlowDown")) {
						FindObjectOfType<MusicManager>().GetComponent<AudioSource>().pitch = 1;
						Invoke("EndBoost", 1);

					}

				}
			}
		}


	}
	/// <summary>
	/// Schedules SlowDown after time seconds, replacing any earlier pending one, so the latest call
	/// wins.
	/// </summary>
	public void StopBoost(float time) {
		if (IsInvoking("SlowDown")) {
			CancelInvoke("SlowDown");
		}
		Invoke("SlowDown", time);
	}
	/// <summary>
	/// Drops speed and music pitch to normal, then keeps boosting and attacking on for one more
	/// second until EndBoost.
	/// </summary>
	void SlowDown() {

		movement = moveSpeed;
		FindObjectOfType<MusicManager>().GetComponent<AudioSource>().pitch = 1;
		Invoke("EndBoost", 1);
	}
	void EndStartBoost() {
		startBoost = false;
	}
	void EndBoost() {
		FindObjectOfType<MusicManager>().GetComponent<AudioSource>().pitch = 1;
		attacking = false;
		boosting = false;
	}
	void FixedUpdate() {
		if (dead) {
			return;
		}
		// In the air gravity is applied by hand, six times Physics.gravity normally and twice
		// while boosting, with Rigidbody gravity off until grounded. Example: gravity -9.81 and
		// 0.02 s steps lower verticalVelocity by about 1.18 per step unboosted.
		if (!grounded && !goingUp) {
			if (!boosting) {
				verticalVelocity += Physics.gravity.y * 6 * Time.deltaTime;
			}
			else {
				verticalVelocity += Physics.gravity.y * 2 * Time.deltaTime;
			}
			if (GetComponent<Rigidbody>().useGravity) {
				GetComponent<Rigidbody>().useGravity = false;
			}

		}
		else if (grounded && !GetComponent<Rigidbody>().useGravity) {
			GetComponent<Rigidbody>().useGravity = true;
		}
		// A jump sets verticalVelocity to jumpHeight; while climbing it pushes sideways off the
		// wall at twice jumpHeight, signed by wall side, and CancelUp leaves climbing after 0.3 s.
		if (jumping) {
			if (!goingUp) {
				verticalVelocity = jumpHeight;
			}
			else if (isClimbingLeft()) {
				verticalVelocity = jumpHeight * 2;
				Invoke("CancelUp", 0.3f);
			}
			else if (isClimbingRight()) {
				verticalVelocity = -jumpHeight * 2;
				Invoke("CancelUp", 0.3f);
			}
			jumping = false;
		}

		// Example: with jumpHeight 10, a release while rising faster than 3.33 clamps the rise to
		// 3.33.
		if (jumpCancel) {
			if (verticalVelocity > jumpHeight / 3 && !goingUp) {
				verticalVelocity = jumpHeight / 3;
			}
			jumpCancel = false;
		}
		// While climbing x and y swap, so movement drives upward speed and verticalVelocity moves
		// toward or away from the wall.
		if (!goingUp) {

			rB.velocity = new Vector2(movement, verticalVelocity);
		}
		else if (goingUp) {
			rB.velocity = new Vector2(verticalVelocity, movement);
		}
	}
	/// <summary>
	/// Casts three downward rays, from the center and both side edges, slightly longer than the
	/// half height against groundMask; any hit counts.
	/// </summary>
	bool isGrounded() {
		bool holder = false;
		Debug.DrawRay(transform.position, -Vector2.up * (distToGround + 0.1f), Color.red);
		Debug.DrawRay(transform.position + new Vector3(distToWall, 0, 0), -Vector3.up * (distToGround + 0.1f), Color.red);
		Debug.DrawRay(transform.position + new Vector3(-distToWall, 0, 0), -Vector3.up * (distToGround + 0.1f), Color.red);
		if (Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.1f, groundMask)) {
			holder = true;
		}
		else if (Physics.Raycast(transform.position + new Vector3(distToWall, 0, 0), -Vector3.up, distToGround + 0.1f, groundMask)) {
			holder = true;
		}
		else if (Physics.Raycast(transform.position + new Vector3(-distToWall, 0, 0), -Vector3.up, distToGround + 0.1f, groundMask)) {
			holder = true;
		}
		return holder;
	}
	/// <summary>
	/// Casts three rightward rays from center height and a quarter height above and below against
	/// wallMask; isClimbingLeft mirrors this leftward.
	/// </summary>
	bool isClimbingRight() {
		bool holder = false;
		Debug.DrawRay(transform.position, Vector2.right * (distToWall + 0.1f), Color.red);
		Debug.DrawRay(transform.position + new Vector3(0, distToGround / 2, 0), Vector2.right * (distToWall + 0.1f), Color.red);
		Debug.DrawRay(transform.position + new Vector3(0, -distToGround / 2, 0), Vector2.right * (distToWall + 0.1f), Color.red);
		if (Physics.Raycast(transform.position, Vector2.right, distToWall + 0.1f, wallMask)) {
			holder = true;
		}
		else if (Physics.Raycast(transform.position + new Vector3(0, distToGround / 2, 0), Vector2.right, distToWall + 0.1f, wallMask)) {
			holder = true;
		}
		else if (Physics.Raycast(transform.position + new Vector3(0, -distToGround / 2, 0), Vector2.right, distToWall + 0.1f, wallMask)) {
			holder = true;
		}
		return holder;
	}
	bool isClimbingLeft() {
		bool holder = false;
		Debug.DrawRay(transform.position, -Vector2.right * (distToWall + 0.1f), Color.red);
		Debug.DrawRay(transform.position + new Vector3(0, distToGround / 2, 0), -Vector2.right * (distToWall + 0.1f), Color.red);
		Debug.DrawRay(transform.position + new Vector3(0, -distToGround / 2, 0), -Vector2.right * (distToWall + 0.1f), Color.red);
		if (Physics.Raycast(transform.position, -Vector2.right, distToWall + 0.1f, wallMask)) {
			holder = true;
		}
		else if (Physics.Raycast(transform.position + new Vector3(0, distToGround / 2, 0), -Vector2.right, distToWall + 0.1f, wallMask)) {
			holder = true;
		}
		else if (Physics.Raycast(transform.position + new Vector3(0, -distToGround / 2, 0), -Vector2.right, distToWall + 0.1f, wallMask)) {
			holder = true;
		}
		return holder;
	}

	/// <summary>
	/// Landing with no right wall resets the double jump and falling speed and levels the model;
	/// touching a wall enters climbing and tilts the model up it.
	/// </summary>
	void OnCollisionEnter(Collision col) {
		if (isGrounded() && !isClimbingRight()) {
			grounded = true;
			dJumped = false;
			verticalVelocity = 0;

			transform.GetChild(0).localEulerAngles = new Vector3(0, 90, 0);

		}
		else if (isGrounded() && isClimbingRight() || isClimbingLeft() || isClimbingRight()) {
			CancelInvoke("CancelUp");
			goingUp = true;
			verticalVelocity = 0;
			if (isClimbingRight()) {
				transform.GetChild(0).localEulerAngles = new Vector3(270, 90, 0);
			}
			if (isClimbingLeft()) {
				transform.GetChild(0).localEulerAngles = new Vector3(270, 270, 0);
			}
		}
		// Still airborne after a contact ahead of and below the center, a small upward velocity of
		// 2 is given.
		if (!goingUp && !grounded) {
			foreach (ContactPoint contact in col.contacts) {
				if (contact.point.x > transform.position.x) {
					if (contact.point.y < transform.position.y) {
						verticalVelocity = 2;
					}
				}
			}
		}



	}
	/// <summary>
	/// Leaving a wall with no pending CancelUp ends climbing with an upward pop of 4 and levels the
	/// model.
	/// </summary>
	void OnCollisionExit(Collision other) {
		if (!isGrounded()) {
			grounded = false;
		}
		if (goingUp && !isClimbingLeft() && !isClimbingRight() && !IsInvoking("CancelUp")) {
			goingUp = false;
			verticalVelocity = 4;
			transform.GetChild(0).localEulerAngles = new Vector3(0, 90, 0);
		}
	}
	void SafetyCheck() {
		if (goingUp && !isClimbingLeft() && !isClimbingRight() && !IsInvoking("CancelUp")) {
			goingUp = false;
			verticalVelocity = 0;
		}
		if (grounded && !isGrounded()) {
			grounded = false;
		}
	}
	/// <summary>
	/// Runs 0.3 s after a wall jump unless OnCollisionEnter cancels it on touching a new wall.
	/// </summary>
	void CancelUp() {
		goingUp = false;
		verticalVelocity = 0;
	}

	/// <summary>
	/// Counts deaths in PlayerPrefs and shows a rewarded ad on every third, resetting the count;
	/// setting dead stops Update and FixedUpdate.
	/// </summary>
	public override void Die() {
		PlayerPrefs.SetInt("Deaths", PlayerPrefs.GetInt("Deaths") + 1);
		if (PlayerPrefs.GetInt("Deaths") >= 3) {
			PlayerPrefs.SetInt("Deaths", 0);
			FindObjectOfType<PlayRewardedAd>().ShowAd();
		}
		transform.GetChild(0).localEulerAngles = new Vector3(0, 90, 0);
		FindObjectOfType<SoundMaker>().PlaySound(1);
		dead = true;
		boosting = false;
		GetComponentInChildren<Animator>().SetTrigger("Death");
	}
}
