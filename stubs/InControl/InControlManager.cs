// Stand-in for InControl's InControlManager (input library): the component that sets the input up when
// enabled (with the native devices when enableNativeInput is set), updates it each frame and resets it
// when disabled.
using UnityEngine;

namespace InControl
{
    public class InControlManager : MonoBehaviour
    {
        public bool enableNativeInput;

        protected void OnEnable()
        {
            InputManager.SetupInternal(this.enableNativeInput);
        }

        protected void Update()
        {
            InputManager.UpdateInternal(Time.deltaTime);
        }

        protected void OnDisable()
        {
            InputManager.ResetInternal();
        }
    }
}
