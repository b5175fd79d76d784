// Plays the Unity engine's part: the scene, the frames, the keys and the contacts.
using System;
using System.Reflection;
using UnityEngine;

GameObject ground = new GameObject("Ground");
GameObject wall = new GameObject("Wall");
GameObject player = new GameObject();
Rigidbody2D playerRigidbody = player.AddComponent<Rigidbody2D>();
playerMovement movement = player.AddComponent<playerMovement>();
GameObject camera = new GameObject();
follow cameraFollow = camera.AddComponent<follow>();
// The camera script keeps its target in a non-public instance field, so reflection points it at
// the player's transform.
typeof(follow).GetField("target", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cameraFollow, player.transform);
// Last contact state reported to the player, so enter and exit messages go out only when it
// changes.
bool onGround = false;

void Play(int frames, float horizontal){
    Input.axes["Horizontal"] = horizontal;
    for(int i = 0; i < frames; i++){
        GameObject.Frame();
        Transform body = player.transform;
        // The ground is the plane y = 0, and a body counts as landed only while not rising, so a
        // body moving upward, as after a jump, is never snapped back onto it.
        bool landed = body.position.y < 0 && playerRigidbody.velocity.y <= 0;
        if(landed){
            body.position.y = 0;
            playerRigidbody.velocity.y = 0;
        }
        if(landed != onGround){
            onGround = landed;
            player.SendMessage(landed ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D{ gameObject = ground });
        }
        // The wall stands at x = 50: the player is held there and told of the contact on every
        // frame it pushes past.
        if(body.position.x > 50){
            body.position.x = 50;
            player.SendMessage("OnCollisionStay2D", new Collision2D{ gameObject = wall });
        }
    }
}

string line;
while((line = Console.ReadLine()) != null){
    string[] words = line.Split(' ');
    switch(words[0]){
        case "right": Play(int.Parse(words[1]), 1); break;
        case "left": Play(int.Parse(words[1]), -1); break;
        case "wait": Play(int.Parse(words[1]), 0); break;
        // Space is held for exactly one frame, then released before the next command.
        case "jump":
            Input.keys.Add(KeyCode.Space);
            Play(1, 0);
            Input.keys.Clear();
            break;
        case "boost":
            movement.Boost(new Vector2(float.Parse(words[1]), float.Parse(words[2])));
            Play(1, 0);
            break;
    }
    Vector3 position = player.transform.position;
    Vector3 view = camera.transform.position;
    // One status line is printed per input line, including unknown commands, which play no frames.
    Console.WriteLine($"t={Time.time:F2} x={position.x:F2} y={position.y:F2} vx={playerRigidbody.velocity.x:F2} vy={playerRigidbody.velocity.y:F2} {movement.GetPlayerState()} camera={view.x:F2},{view.y:F2},{view.z:F2}");
}
