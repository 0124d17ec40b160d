/*
 * Turns input axes into a unit movement direction each frame, relative to the main camera's
 * horizontal heading when one exists, and hands it with the jump flag to Ball on the physics step.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Vehicles.Ball
{
    public class BallUserControl : MonoBehaviour
    {
        private Ball ball;
        private Vector3 move;
        private Transform cam;
        private Vector3 camForward;
        private bool jump;

        private void Awake()
        {
            ball = GetComponent<Ball>();

            if (Camera.main != null)
                cam = Camera.main.transform;
            else
            {
                Debug.LogWarning(
                    "Warning: no main camera found. Ball needs a Camera tagged \"MainCamera\", for camera-relative controls.");
            }
        }


        private void Update()
        {
            float h = CrossPlatformInputManager.GetAxis("Horizontal");
            float v = CrossPlatformInputManager.GetAxis("Vertical");
            jump = CrossPlatformInputManager.GetButton("Jump");

            if (cam != null)
            {
                // Zeroing y and then normalizing keeps a downward-tilted camera from shrinking
                // forward input: a forward of (0, -0.6, 0.8) becomes (0, 0, 1).
                camForward = Vector3.Scale(cam.forward, new Vector3(1, 0, 1)).normalized;
                move = v*camForward + h*cam.right;
            }
            else
            {
                move = v*Vector3.forward + h*Vector3.right;
            }

            // A diagonal of h=1, v=1 has length about 1.41 and becomes 1; zero input stays zero.
            move.Normalize();
        }


        private void FixedUpdate()
        {
            ball.Move(move, jump);
            // Cleared once Ball has used it; Update reads the button again every frame.
            jump = false;
        }
    }
}
