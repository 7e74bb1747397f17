// Stand-in for InControl's MouseBindingSource (input library): a binding to a mouse button or a wheel
// direction, read from the engine's input.
using UnityEngine;

namespace InControl
{
    public class MouseBindingSource : BindingSource
    {
        public readonly Mouse Control;

        public MouseBindingSource(Mouse _mouseControl)
        {
            this.Control = _mouseControl;
        }

        public override string Name
        {
            get { return this.Control.ToString(); }
        }

        public override BindingSourceType BindingSourceType
        {
            get { return BindingSourceType.MouseBindingSource; }
        }

        public override bool GetState(InputDevice _device)
        {
            switch (this.Control)
            {
            case Mouse.PositiveScrollWheel:
                return PositiveScrollWheel(0f);
            case Mouse.NegativeScrollWheel:
                return NegativeScrollWheel(0f);
            }
            return Button(this.Control);
        }

        /// <summary>Whether the button is held; the buttons are the engine's mouse buttons 0 to 14 in order.</summary>
        public static bool Button(Mouse _control)
        {
            return _control >= Mouse.LeftButton && _control <= Mouse.Button15 && Input.GetMouseButton((int)_control - 1);
        }

        public static bool PositiveScrollWheel(float _threshold)
        {
            return Input.GetAxisRaw("Mouse ScrollWheel") > _threshold;
        }

        public static bool NegativeScrollWheel(float _threshold)
        {
            return Input.GetAxisRaw("Mouse ScrollWheel") < -_threshold;
        }
    }
}
