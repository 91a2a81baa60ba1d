using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raised well above Unity's default cap of 7 rad/s, so the wheel can spin fast.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    // Update is called once per frame
    void Update()
    {
        // Acceleration.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // ForceMode.Acceleration ignores mass and inertia, so acceleration applies as given.
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // Negated because forward torque is negative about x. At -25 rad/s, speed is 0.25, which
        // is the clamp limit below.
        float speed = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
        {
            // This uniform property must be set to let the wheel have a correct
            // representation of velocity in the motions vector (which is only
            // used when blending motion blur).
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(speed, -0.25f , 0.25f));
        }
    }

    static class Uniforms
    {
        /// <summary>
        /// The property ID is hashed once here rather than on every frame.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;
}
