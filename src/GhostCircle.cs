/*
 * Orbits the ghost on a 30-unit circle around its parent's origin, slowing down and turning redder
 * as the boss loses health. Start fixes a linear map from boss health to deltaDeg that reaches
 * minDeltaDeg at zero health, and each tick advances the angle by 360 / deltaDeg degrees per
 * second.
 */
using UnityEngine;

public class GhostCircle : MonoBehaviour {

    private float radius = 30f;
    private float xPosition;
    private float yPosition;

    public float deltaDeg = 40f;
    private float minDeltaDeg = 500;

    private float degrees;
    private float steps;

    private float slope;

    private float currentGB;
    private SpriteRenderer srGhost;

    void Awake() {
        srGhost = GetComponent<SpriteRenderer>();
    }

    void Start() {
        xPosition = transform.localPosition.x;
        yPosition = transform.localPosition.y;
        // With deltaDeg 40, minDeltaDeg 500 and bossHealth 50, slope is -9.2, so handleDeltaDeg
        // gives 40 at health 50 (one turn in 40 seconds) and 408 at health 10.
        slope = (deltaDeg - minDeltaDeg) / PlayerHandler.bossHealth;
    }

    
    void FixedUpdate() {
        handleColor();

        deltaDeg = handleDeltaDeg();
        // Angle step per physics tick, in degrees; Mathf.Cos and Mathf.Sin take radians.
        steps = 360f / deltaDeg * Time.deltaTime;
        xPosition = radius * Mathf.Cos(degrees * Mathf.Deg2Rad);
        yPosition = radius * Mathf.Sin(degrees * Mathf.Deg2Rad);

        if(xPosition < 0) {
            transform.localScale = new Vector3(5, 5, 0);
        } else {
            transform.localScale = new Vector3(-5, 5, 0);
        }

        transform.localPosition = new Vector3(xPosition, yPosition, 0);

        degrees += steps;

        if (degrees > 360f){
            degrees %= 360f;
        }
    }

    private float handleDeltaDeg() {
        return (slope * PlayerHandler.bossHealth) + minDeltaDeg;
    }

    private void handleColor() {
        // Green and blue fall from 1 at health 50 to 0.5 at 25 and to 0 at 0, shading the sprite
        // from white to red.
        currentGB = ((PlayerHandler.bossHealth * 5.1f) / 255);
        srGhost.color = new Color(1, currentGB, currentGB, 1);
    }
}
