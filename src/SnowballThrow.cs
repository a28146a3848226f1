/*
 * Launches a snowball from beside the player in the direction it faces and counts its hits toward
 * levels 3 and 4. OnEnable runs when Player instantiates the prefab and sets position and
 * velocity, and Update removes the ball once it has travelled more than snowballRange. Kills in
 * the top-left scene count down the enemy total, and hits on the boss in the bottom-right scene
 * reduce its health.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SnowballThrow : MonoBehaviour {

    public float snowballSpeed = 5f;
    public float ballOffset = 2f;
    public float snowballRange = 5f;

    private Vector3 initialLocation;

    private GameObject player;
    private SpriteRenderer playerSr;
    private Rigidbody2D snowballBody;

    void Awake() {
        snowballBody = GetComponent<Rigidbody2D>();
    }

    void OnEnable() {
        player = GameObject.FindGameObjectWithTag("Player");
        playerSr = player.GetComponent<SpriteRenderer>();

        snowballBody.velocity = new Vector2(snowballSpeed, 0);

        // A flipped sprite means the player faces left, so the offset and the velocity are
        // mirrored.
        if (playerSr.flipX == true) {
            ballOffset = -ballOffset;
            snowballBody.velocity = -snowballBody.velocity;                 
        }

        initialLocation = new Vector3(ballOffset, 0, 0) + player.transform.position;
        transform.position = initialLocation;
    }

    // Update is called once per frame
    void Update() {
        float distanceChange = snowballBody.velocity.x * Time.deltaTime;

        transform.position += new Vector3(distanceChange, 0, 0);

        if(Mathf.Abs(initialLocation.x - transform.position.x) > snowballRange) {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.collider.CompareTag("Enemy")) {
            Destroy(collision.gameObject);
            Destroy(gameObject);
            handleLevel3Logic();
        }
    }

    /// <summary>
    /// Any trigger contact consumes the ball, whatever it hit.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {
        Destroy(gameObject);
        if (collision.CompareTag("Enemy")) {
            Destroy(collision.gameObject);
            handleLevel3Logic();
        }

        if (collision.CompareTag("Boss")) {
            handleLevel4Logic(collision);
        }
    }

    private void handleLevel3Logic() {

        // Level 3 Logic
        if (SceneManager.GetActiveScene().name == "TopLeftScene") {
            // Counting down from 9 at scene entry, the ninth kill sets level3Complete, which lets
            // LevelHandler show that scene's door.
            PlayerHandler.level3Enemies--;
            if (PlayerHandler.level3Enemies <= 0) {
                PlayerHandler.level3Complete = true;
            }
        }

    }

    private void handleLevel4Logic(Collider2D collision) {

        // Level 4 Logic
        if (SceneManager.GetActiveScene().name == "BottomRightScene") {
            PlayerHandler.bossHealth--;
            // Counting down from 50, the fiftieth hit destroys the boss and completes level 4.
            if (PlayerHandler.bossHealth <= 0) {
                Destroy(collision.gameObject);
                PlayerHandler.level4Complete = true;
            }
        }
    }
}
