// Small working replacement for the character-motor plug-in (Heroes.ECMExt): moves its transform
// by inputMoveDirection, in units per second, each frame.
using UnityEngine;

namespace Heroes.ECMExt
{
    public class CharacterMotor : MonoBehaviour
    {
        public Vector3 inputMoveDirection;

        void Update()
        {
            transform.position += inputMoveDirection * Time.deltaTime;
        }
    }
}
