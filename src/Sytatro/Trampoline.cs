using UnityEngine;

namespace Sytatro
{
    /// <summary>
    /// A surface the ball ricochets off; TrajectoryRender asks it for the velocity after the bounce.
    /// </summary>
    public class Trampoline : XBehaviour
    {
        [SerializeField]
        private float _bounciness = 1f;

        /// <summary>
        /// The velocity reflected off the surface normal and scaled by the bounciness.
        /// </summary>
        public Vector2 GetVelocityForRigidbody(Rigidbody2D body, Vector2 velocity, Vector2 normal, float deltaTime)
        {
            return Vector3.Reflect(velocity, normal.normalized) * _bounciness;
        }
    }
}
