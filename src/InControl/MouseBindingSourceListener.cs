namespace InControl
{
	public class MouseBindingSourceListener : BindingSourceListener
	{
		public void Reset()
		{
			this.mouse = Mouse.None;
			this.state = 0;
		}

		public BindingSource Listen(BindingListenOptions listenOptions, InputDevice device)
		{
			// Returns the binding only once the captured input stops being active, then clears
			// state. Until then it returns null.
			if (this.mouse != Mouse.None && !this.IsValueSteady(this.mouse) && this.state == 2)
			{
				MouseBindingSource result = new MouseBindingSource(this.mouse);
				this.Reset();
				return result;
			}
			Mouse mouse = this.FindMouse(listenOptions);
			if (mouse != Mouse.None)
			{
				// Input seen in state 0 is ignored, because nothing counts until the mouse has
				// been idle once (state 1). A button already held when listening starts is never
				// captured.
				if (this.state == 1)
				{
					this.mouse = mouse;
					this.state = 2;
				}
			}
			else if (this.state == 0)
			{
				this.state = 1;
			}
			return null;
		}

		private bool IsValueSteady(Mouse mouse)
		{
			switch (mouse)
			{
			case Mouse.PositiveScrollWheel:
				return MouseBindingSource.PositiveScrollWheel(MouseBindingSourceListener.ScrollWheelThreshold);
			case Mouse.NegativeScrollWheel:
				return MouseBindingSource.NegativeScrollWheel(MouseBindingSourceListener.ScrollWheelThreshold);
			}
			return MouseBindingSource.Button(mouse);
		}

		private Mouse FindMouse(BindingListenOptions listenOptions)
		{
			if (listenOptions.IncludeMouseButtons)
			{
				// The lowest held button wins. Buttons beat the wheel, and negative scroll beats
				// positive.
				for (Mouse mouse = Mouse.None; mouse <= Mouse.Button15; mouse++)
				{
					if (MouseBindingSource.Button(mouse))
					{
						return mouse;
					}
				}
			}
			if (listenOptions.IncludeMouseScrollWheel)
			{
				if (MouseBindingSource.NegativeScrollWheel(MouseBindingSourceListener.ScrollWheelThreshold))
				{
					return Mouse.NegativeScrollWheel;
				}
				if (MouseBindingSource.PositiveScrollWheel(MouseBindingSourceListener.ScrollWheelThreshold))
				{
					return Mouse.PositiveScrollWheel;
				}
			}
			return Mouse.None;
		}

		/// <summary>
		/// Shared by all listeners and used for both capture and release checks.
		/// </summary>
		public static float ScrollWheelThreshold = 0.001f;

		private Mouse mouse;

		private int state;
	}
}
