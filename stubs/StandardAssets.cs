// Stand-ins for Unity Standard Assets (first-person character, image effects) and the empty
// namespaces the scripts import: only what the scripts use.
using System;
using UnityEngine;

namespace StarterAssets { }
namespace UnityStandardAssets.CrossPlatformInput { }
namespace UnityEngine.Serialization { }

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : Behaviour { }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    [Serializable]
    public class MouseLook { }

    /// <summary>
    /// Walks by the Horizontal and Vertical axes while CanMove and not swimming, faster with Fire2
    /// held unless IsRecharginEnergy; falls until it stands on something.
    /// </summary>
    public class FirstPersonController : MonoBehaviour
    {
        public bool CanMove = true;
        public bool IsRecharginEnergy;
        public bool m_Swimming;
        public CharacterController m_CharacterController;
        public float WalkSpeed = 5f;
        public float RunSpeed = 10f;

        void Awake()
        {
            m_CharacterController = GetComponent<CharacterController>();
        }

        void Update()
        {
            if (m_Swimming)
                return;
            Vector3 move = Vector3.zero;
            if (CanMove)
            {
                float speed = Input.GetButton("Fire2") && !IsRecharginEnergy ? RunSpeed : WalkSpeed;
                move = (transform.forward * Input.GetAxis("Vertical") + transform.right * Input.GetAxis("Horizontal")).normalized * speed;
            }
            m_CharacterController.Move((move + Vector3.down * 10f) * Time.deltaTime);
        }
    }
}
