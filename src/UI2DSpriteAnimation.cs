using UnityEngine;
public class UI2DSpriteAnimation : MonoBehaviour {
	public Sprite[] frames;
	public int framerate = 20;
	public bool ignoreTimeScale = true;
	SpriteRenderer spriteRenderer;
	UI2DSprite uiSprite;
	int frameIndex;
	float nextFrameTime;
	protected void Start () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		uiSprite = GetComponent<UI2DSprite> ();
		if (framerate > 0) {
			// The first change waits one interval, e.g. 0.05 s at 20 fps; a negative framerate
			// leaves this at zero, so it changes on the first Update.
			nextFrameTime = (ignoreTimeScale ? RealTime.time : Time.time) + (1f / framerate);
		}
	}
	protected void Update () {
		if (framerate != 0 && frames != null && frames.Length > 0) {
			float rtime = ignoreTimeScale ? RealTime.time : Time.time;
			if (nextFrameTime < rtime) {
				nextFrameTime = rtime;
				// A negative framerate steps backward through the frames.
				frameIndex = NGUIMath.RepeatIndex (framerate <= 0 ? frameIndex - 1 : frameIndex + 1, frames.Length);
				// Abs keeps the interval positive for reverse playback: -20 gives 0.05 s.
				nextFrameTime = rtime + Mathf.Abs (1f / framerate);

				// A SpriteRenderer takes precedence over a UI2DSprite.
				if (spriteRenderer != null)
					spriteRenderer.sprite = frames [frameIndex];
				else if (uiSprite != null)
					uiSprite.nextSprite = frames [frameIndex];
			}
		}
	}
}
