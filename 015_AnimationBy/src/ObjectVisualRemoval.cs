/*
 * Once RemoveFromPlay is called, moves the object along a direction each frame, pushes it toward a
 * z depth far from its start, and shrinks it. Reset restores the position and scale saved in
 * Awake.
 */
using UnityEngine;
 
 public class ObjectVisualRemoval : MonoBehaviour
 {
     float distanceFromOrigin = 0f;
     [SerializeField] Vector3 direction = Vector3.up;
     float speed = 4f;
     float hudZ;
     Vector3 originalPosition;

     Transform m_OriginParentTransform;
     
     bool removing = false;
     
     void Awake ()
     {
         hudZ = (transform.position.z - 900);

         originalPosition = transform.position;
     }
 
     public void RemoveFromPlay()
     {
         removing = true;
     }
 
     public void Reset()
     {
         distanceFromOrigin = 0;
         removing = false;

         transform.position = originalPosition;
 
         transform.localScale = Vector3.one;
     }
 
     void Update ()
     {
         if(removing)
         {
             distanceFromOrigin += Time.deltaTime * speed;
         
             // The z from this step is replaced below by hudZ minus 100 per unit of distance, so
             // only x and y follow the direction.
             Vector3 finalPos = transform.position + direction * speed * Time.deltaTime;
             finalPos.z = hudZ - distanceFromOrigin * 100;
         
             transform.position = finalPos;
         
             // The scale reaches 0 when the distance reaches 3, which at speed 4 takes 0.75
             // seconds.
             transform.localScale = Mathf.Clamp(1 - distanceFromOrigin / 3, 0, 1) * Vector3.one;
         }
     }
 }
