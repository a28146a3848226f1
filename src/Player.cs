/*
 * Controls the spawned player character: horizontal movement, single and double jump, walk
 * animation and facing, snowball throws, and travel between scenes through doors and deaths.
 * Abilities unlock from the static flags in PlayerHandler, with double jump after level 1 and
 * throwing after level 2. OnEnable places the character for the loaded scene, and touching an
 * enemy or the boss reloads the same scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Player : MonoBehaviour {
	
	private SpriteRenderer sr;
	private Rigidbody2D body;
	private Animator anim;

    private string WALK_ANIMATION = "Walk";
    private string JUMP_ANIMATION = "Jump";

    [SerializeField]
    private GameObject ball;

    [SerializeField]
	private float jumpForce;
	[SerializeField]
	private float movementSpeed;

	private float movementX;
	private bool isJumping;
    private bool isDoubleJumping;


    void Awake () {
		sr = GetComponent<SpriteRenderer> ();
		body = GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();
	}

    private void OnEnable() {
        // This runs when PlayerHandler creates the instance on each scene load, so position and
        // per-level counters are reset here.
        HandleScenePosition();
    }

    void Update () {
		PlayerMove ();
        // DoubleJump must run before HandleJump: on the grounded press isJumping is still false,
        // so only the first jump fires, and the next press in the air fires the second.
        DoubleJump();
		HandleAnimations ();
		HandleJump ();
        HandleThrow();
	}

	private void PlayerMove() {
		// With keys the raw axis is -1, 0 or 1 with no smoothing, which matches the exact
		// comparisons in HandleAnimations.
		movementX = Input.GetAxisRaw ("Horizontal");
		transform.position += new Vector3 (movementX, 0, 0) * movementSpeed * Time.deltaTime;
	}

	private void HandleAnimations() {
		if (movementX == -1) {
			anim.SetBool (WALK_ANIMATION, true);
			sr.flipX = true;
		} else if (movementX == 0) {
			anim.SetBool (WALK_ANIMATION, false);
		} else {
			anim.SetBool (WALK_ANIMATION, true);
			sr.flipX = false;
		}
	}

	private void HandleJump() {
		if (Input.GetButtonDown ("Jump") && !isJumping) {
			anim.SetBool (JUMP_ANIMATION, true);
			isJumping = true;
			body.AddForce (new Vector2 (0, jumpForce), ForceMode2D.Impulse);
		}
	} 

    private void DoubleJump() {
        if (PlayerHandler.level1Complete) {
            if (isJumping && !isDoubleJumping && Input.GetButtonDown("Jump")) {
                isDoubleJumping = true;
                body.AddForce(new Vector2(0, jumpForce), ForceMode2D.Impulse);
            }
        }
    }

    private void HandleThrow() {
        if (PlayerHandler.level2Complete) {
            if (Input.GetKeyUp("f")) {
                Instantiate(ball);
            }
        }
    }

    private void HandleScenePosition() {
        if(SceneManager.GetActiveScene().name == "MainScene") {
            // Returning to the main scene puts the player beside the door last used, as saved in
            // OnTriggerStay2D.
            transform.localPosition = PlayerHandler.prevDoorLocation;
        } else {
            if(SceneManager.GetActiveScene().name == "TopLeftScene") {
                transform.localPosition = new Vector3(0, -65, 0);
                // Statics persist across loads, so entering or reloading the level 3 and 4 scenes
                // restores 9 enemies and 50 boss health.
                PlayerHandler.level3Enemies = 9;
            } else if (SceneManager.GetActiveScene().name == "TopRightScene") {
                transform.localPosition = new Vector3(0, 0, 0);
            } else if (SceneManager.GetActiveScene().name == "BottomLeftScene") {
                transform.localPosition = new Vector3(0, -35, 0);
            } else if (SceneManager.GetActiveScene().name == "BottomRightScene") {
                transform.localPosition = new Vector3(0, 5, 0);
                PlayerHandler.bossHealth = 50;
            } else {
                transform.localPosition = new Vector3(0, 5, 0);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {
		if (collision.collider.CompareTag ("Ground")) {
			anim.SetBool (JUMP_ANIMATION, false);
			// Only landing on Ground re-enables both jumps.
			isJumping = false;                                    
            isDoubleJumping = false;
		}
        if (collision.collider.CompareTag("Enemy")) {
            // Dying restarts the current level scene.
            PlayerHandler.isAlive = false;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
	}

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("Enemy") || collision.CompareTag("Boss")) {
            PlayerHandler.isAlive = false;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    private void OnTriggerStay2D(Collider2D collision) {
        
        if (collision.CompareTag("Door")) {
            if(SceneManager.GetActiveScene().name == "MainScene") {
                PlayerHandler.isAlive = false;
                switch (collision.name) {
                    case "DoorTR":
                        // The saved spot is 2 units to the left of the right-hand doors and 2
                        // units to the right of the left-hand ones, away from the door trigger.
                        PlayerHandler.prevDoorLocation = (collision.transform.position - new Vector3(2, 0, 0));
                        SceneManager.LoadScene("TopRightScene");
                        break;
                    case "DoorBR":
                        PlayerHandler.prevDoorLocation = (collision.transform.position - new Vector3(2, 0, 0));
                        SceneManager.LoadScene("BottomRightScene");
                        break;
                    case "DoorTL":
                        PlayerHandler.prevDoorLocation = (collision.transform.position + new Vector3(2, 0, 0));
                        SceneManager.LoadScene("TopLeftScene");
                        break;
                    case "DoorBL":
                        PlayerHandler.prevDoorLocation = (collision.transform.position + new Vector3(2, 0, 0));
                        SceneManager.LoadScene("BottomLeftScene");
                        break;
                }
            } else {
                // Reaching a level's door sets its flag: top right completes level 1 and bottom
                // left completes level 2, while top left just returns, since its flag comes from
                // snowball kills.
                if(SceneManager.GetActiveScene().name == "TopRightScene") {
                    PlayerHandler.level1Complete = true;
                } else if (SceneManager.GetActiveScene().name == "BottomLeftScene") {
                    PlayerHandler.level2Complete = true;
                } else if (SceneManager.GetActiveScene().name == "BottomRightScene") {
                    // The return skips the MainScene load below.
                    SceneManager.LoadScene("EndScene");
                    return;
                }
                SceneManager.LoadScene("MainScene");
            }
        }
    }
}
