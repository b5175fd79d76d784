/*
 * Each physics step, eases this object toward the target's position plus a fixed z offset of -10.
 */
using UnityEngine;

public class follow : MonoBehaviour
{
    [SerializeField]
    private Transform target;
    public float smoothTime = .3f;
    private Vector3 offset = new Vector3(0,0,-10);
    /// <summary>
    /// SmoothDamp reads and updates this velocity between calls, which makes the easing continuous.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
    
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate(){
        Vector3 targetPosition = target.position + offset;
            transform.position = Vector3.SmoothDamp(transform.position,targetPosition,ref velocity,smoothTime);
           
    }
}
