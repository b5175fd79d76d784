/*
 * Drives a 2D player's horizontal speed from the Horizontal input axis through boosting,
 * accelerating, braking, decay and still states, computed each frame. Only the x of that speed is
 * written to the Rigidbody2D, so gravity and jumps keep control of y. A jump is an upward impulse,
 * allowed only while grounded (set by contact with objects tagged Ground) and not jump-blocked.
 * Another script starts a boost through Boost, and DisableBoost ends it after boostDuration
 * seconds.
 */
using System;
using UnityEngine;

public class playerMovement : MonoBehaviour
{
    public float maxPlayerVelocity = 20.0f;
    public float maxBoostedVelocity = 40.0f;
    public float acceleration = 5.0f;
    public float boostAcceleration = 20.0f;
    public float brakingDeceleration = 7.0f;
    public float naturalDeceleration = 1.0f;
    public float jumpHeight = 10.0f;
    /// <summary>
    /// Whole seconds passed as the Invoke delay that ends a boost.
    /// </summary>
    public int boostDuration = 2;
    
    private Vector2 direction;
    /// <summary>
    /// Speed kept by this script; only its x reaches the rigidbody, though a boost direction can
    /// give it a y part that counts in the clamps.
    /// </summary>
    private Vector2 currentVelocity = new Vector2(0,0);
    private Vector2 boostDirection;
    /// <summary>
    /// Counts near-zero decay frames before speed snaps to zero; reset only while boosting or
    /// accelerating.
    /// </summary>
    private int stillCounter;
    private bool speedBoost;
    private bool grounded;
    /// <summary>
    /// Stops a held Space from jumping again until vertical velocity falls to zero or below.
    /// </summary>
    private bool jumpBlock;
    
    private Rigidbody2D playerRigidbody;

    public enum PlayerState{
        Still,
        Accelerating,
        Braking,
        Decay,
        Boosting
    }
    private PlayerState playerState;


    // Start is called before the first frame update
    void Start()
    {
        playerRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        DetermineVelocity();
        playerRigidbody.velocity = new Vector2(currentVelocity.x,playerRigidbody.velocity.y);
                
        if(playerRigidbody.velocity.y <= 0.0f){
            jumpBlock = false;
        }
        
        if(Input.GetKey(KeyCode.Space) && grounded && !jumpBlock){
            Jump();
        }
    }

    private void DetermineVelocity(){
        float horizontalInput = Input.GetAxis("Horizontal");
        direction = new Vector2(horizontalInput, 0.0f);
        // Normalizing turns any nonzero axis value into -1 or 1, e.g. 0.3 becomes 1, so analog
        // strength is ignored.
        direction.Normalize();
        
        //Update currentVelocity to be either at max velocity or up to max velocity Acclerate
        if(speedBoost){
            currentVelocity += boostDirection * boostAcceleration * Time.deltaTime;
            playerState = PlayerState.Boosting;
            stillCounter = 0;
            if(currentVelocity.magnitude > maxBoostedVelocity){
                currentVelocity.Normalize();
                currentVelocity *= maxBoostedVelocity;
            }
        }
        else if(direction.x > 0 && currentVelocity.x >= 0 || direction.x < 0 && currentVelocity.x <= 0){
            currentVelocity += direction * acceleration * Time.deltaTime;
            playerState = PlayerState.Accelerating;
            stillCounter = 0;
            // Example: magnitude 20.5 is scaled back to exactly 20.
            if(currentVelocity.magnitude > maxPlayerVelocity){
                currentVelocity.Normalize();
                currentVelocity *= maxPlayerVelocity;
            }
        }
        //Decelerate
        else{
            //Brake
            if(direction.x > 0 && currentVelocity.x < 0 || direction.x < 0 && currentVelocity.x > 0){
                // Adds in the input direction against the motion; e.g. x -5, braking 7, frame 0.02
                // s gives -4.86.
                currentVelocity += direction * brakingDeceleration * Time.deltaTime;
                playerState = PlayerState.Braking;
            }
            //Slow to a Idle
            else {
                Vector2 naturalDirection = new Vector2(0,0);
                
                if(currentVelocity.x > 0){
                    naturalDirection.x = 1;
                }
                else if (currentVelocity.x < 0){
                    naturalDirection.x = -1;
                }

                // Steps toward zero; a step larger than the remaining speed overshoots and
                // reverses sign, so the snap below ends it.
                currentVelocity += -1 * naturalDirection * naturalDeceleration * Time.deltaTime;
                playerState = PlayerState.Decay;

                
                //Round up to 0
                if(currentVelocity.magnitude < .05 && currentVelocity.magnitude > -.05){
                    // The first ten qualifying frames only count; the eleventh sets speed to zero.
                    if(stillCounter != 10)
                        stillCounter += 1;
                    else{
                        currentVelocity = Vector2.zero;
                        playerState = PlayerState.Still;
                    }
                }
            }
        }
    }
    
    private void Jump(){
        playerRigidbody.AddForce(transform.up * jumpHeight, ForceMode2D.Impulse);
        grounded = false;
        jumpBlock = true;
    }

    public void Boost(Vector2 direction){
        
        speedBoost = true;
        // Normalized so boostAcceleration alone sets how fast the boost adds speed.
        boostDirection = direction.normalized;
        // Each call schedules its own DisableBoost, so a second boost ends when the first timer
        // fires.
        Invoke("DisableBoost", boostDuration);
    }

    public void DisableBoost(){
        speedBoost = false;
    }

    private void OnCollisionEnter2D(Collision2D collision){
        if(collision.gameObject.tag == "Ground"){
            grounded = true;
        }
    }

    private void OnCollisionStay2D(Collision2D collision){
        if(collision.gameObject.tag == "Wall"){
            // Each frame of wall contact zeroes the script's speed, so acceleration restarts from
            // rest.
            currentVelocity = Vector2.zero;
        }
    }

    private void OnCollisionExit2D(Collision2D collision){
        if(collision.gameObject.tag == "Ground"){
            grounded = false;
        }
    }

    public PlayerState GetPlayerState(){
        return playerState;
    }

    public Vector2 GetDirection(){
        return direction;
    }
}
