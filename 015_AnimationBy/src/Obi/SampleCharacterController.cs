using UnityEngine;

namespace Obi
{
    /**
     * Sample character controller.
     *
     * This sample script shows how to make a character that interacts with fluids.
     */
    [RequireComponent(typeof(ObiCharacter))]
    public class SampleCharacterController : MonoBehaviour
    {
        private ObiCharacter m_Character;

        private Transform m_Cam;                  // A reference to the main camera in the scenes transform
        private Vector3 m_CamForward;             // The current forward direction of the camera
        private Vector3 m_Move;                   // the world-relative desired move direction, calculated from the camForward and user input.
        private bool m_Jump;

        private void Start()
        {
            // RequireComponent guarantees the character is present.
            m_Character = GetComponent<ObiCharacter>();

            // get the transform of the main camera
            if (Camera.main == null)
            {
                Debug.LogError("Could not find main camera. Please ensure it is tagged 'MainCamera'");
            }
            else
            {
                // Cached once; a camera switched or tagged later is not picked up.
                m_Cam = Camera.main.transform;
            }
        }

        // Fixed update is called in sync with physics
        private void FixedUpdate()
        {
            if (m_Character != null)
            {
                // Axes are read in FixedUpdate, so input is sampled at the physics rate.
                var input = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));

                var inWater = m_Character.inFluid;
                var grounded = m_Character.onGround;

                if (m_Cam != null)
                {
                    // calculate camera relative direction to move:
                    m_CamForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
                    // Scaling forward by (1,0,1) keeps movement flat whatever the camera pitch.
                    m_Move = input.x * m_Cam.right + input.z * m_CamForward;
                    // Any positive axis value counts as a jump, and Jump is called on every fixed
                    // step while it is held.
                    m_Jump = Input.GetAxis("Jump") > float.Epsilon;

                    // make it swim towards the surface.
                    if (inWater)
                        m_Move += Vector3.up;
                }
                else
                {
                    // Without a camera, raw input is used as a world direction and there is no
                    // upward swim push.
                    m_Move = input;
                    m_Jump = Input.GetAxis("Jump") > float.Epsilon;
                }

                // transfer input to the character:
                m_Character.SetMovementDirection(m_Move);

                if (m_Jump)
                {
                    m_Character.Jump();
                }

                // play a different run animation depending on whether we're in fluid or not:
                m_Character.SetAnimation("f_run_lower", grounded && !inWater);
                m_Character.SetAnimation("f_swim_lower", inWater);
            }
        }
    }
}
