/*
 * Lets the player pick a color from two generated textures: a hue bar and a saturation/value
 * square rebuilt for the current hue. A press or drag on either starts a coroutine that waits for
 * the frame to render, reads the screen pixel under the mouse, and stores either its hue or its
 * saturation and value. The coroutine sets needsUpdate, and the next Update turns the stored HSV
 * into selectedColor, tints the preview sprite and raises OnSelectedColorChanged. Setting
 * SelectedColor from code updates the HSV fields, the spectrum and the marker directly, without
 * raising the event.
 */
using System.Collections;
using UnityEngine;

public class XUiC_ColorPicker : XUiController
{
    private Color selectedColor = Color.red;

    private XUiV_Texture spectrum;
    private XUiV_Texture hueBar;
    private float saturation;
    private float value;
    private float hue;
    /// <summary>
    /// Set by the grab coroutines and cleared in Update, so each grab yields one color change and
    /// one event on a following frame.
    /// </summary>
    private bool needsUpdate;
    private XUiV_Sprite previewSprite;

    private XUiV_Sprite pickerSpr;
    /// <summary>
    /// The last spectrum texture built, kept so the next BuildSpectrum can destroy it once it has
    /// been replaced.
    /// </summary>
    private Texture2D spectrumTexture;

    public event XUiEvent_SelectedColorChanged OnSelectedColorChanged;

    public Color SelectedColor
    {
        get { return this.selectedColor; }
        set
        {
            this.selectedColor = value;
            this.hue = (float)HSVUtil.ConvertRgbToHsv(this.selectedColor).H;
            this.saturation = (float)HSVUtil.ConvertRgbToHsv(this.selectedColor).S;
            this.value = (float)HSVUtil.ConvertRgbToHsv(this.selectedColor).V;
            this.BuildSpectrum();

            // The marker takes x from saturation and a negative y from value. For example, a
            // 200x100 spectrum with saturation 0.5 and value 0.25 gives (100, -25).
            float x = this.saturation * this.spectrum.Size.x;
            float y = this.value * this.spectrum.Size.y;
            this.pickerSpr.UiTransform.gameObject.SetActive(true);
            this.pickerSpr.Position = new Vector2i((int)x, -(int)y);
            this.pickerSpr.UiTransform.localPosition = new Vector3(x, -y);

            this.previewSprite.Color = this.selectedColor;
        }
    }

    public override void Init()
    {
        base.Init();
        // A child is kept only when it is found with the expected view type. BuildHueBar and
        // BuildSpectrum below read the sizes of hueBar and spectrum, so the "selector" and
        // "spectrum" textures must both be present.
        XUiController spectrumController = GetChildById("spectrum");
        XUiController hueBarController = GetChildById("selector");
        XUiController pickerController = GetChildById("pickerSpr");
        if (spectrumController != null)
        {
            if (spectrumController.ViewComponent is XUiV_Texture)
            {
                this.spectrum = (spectrumController.ViewComponent as XUiV_Texture);
                spectrumController.OnPress += this.Spectrum_OnPress;
                spectrumController.OnDrag += this.Spectrum_OnDrag;
            }
        }
        if (hueBarController != null)
        {
            if (hueBarController.ViewComponent is XUiV_Texture)
            {
                this.hueBar = (hueBarController.ViewComponent as XUiV_Texture);
                hueBarController.OnPress += this.HueBar_OnPress;
                hueBarController.OnDrag += this.HueBar_OnDrag;
            }
        }

        XUiController previewController = GetChildById("previewSprite");
        if (previewController != null)
        {
            if (previewController.ViewComponent is XUiV_Sprite)
            {
                this.previewSprite = (previewController.ViewComponent as XUiV_Sprite);
            }
        }

        if (pickerController != null)
        {
            if (pickerController.ViewComponent is XUiV_Sprite)
            {
                this.pickerSpr = (pickerController.ViewComponent as XUiV_Sprite);
            }
        }
        this.BuildHueBar();
        this.BuildSpectrum();
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);

        if (this.needsUpdate)
        {
            // Alpha is fixed at 1, so a picked color is always opaque.
            this.selectedColor = HSVUtil.ConvertHsvToRgb(this.hue, this.saturation, this.value, 1);
            this.previewSprite.Color = this.selectedColor;
            if (this.OnSelectedColorChanged != null)
                this.OnSelectedColorChanged(this.selectedColor);
            this.needsUpdate = false;
        } 
    }

    /**
     * Read saturation and value under the cursor once the frame is rendered
     */
    private IEnumerator GrabColorFromTexture()
    {
        Texture2D texture2D = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        // The marker is hidden so that the frame read at its end shows the spectrum under the
        // mouse rather than the marker sprite.
        this.pickerSpr.UiTransform.gameObject.SetActive(false);
        // ReadPixels reads the rendered frame, which is only complete at the end of the frame.
        yield return new WaitForEndOfFrame();

        Color color = this.GetColorAtPoint(texture2D);
        UnityEngine.Object.Destroy(texture2D);
        // The hue is not taken from this pixel, so the hue chosen on the bar is kept.
        this.saturation = (float)HSVUtil.ConvertRgbToHsv(color).S;
        this.value = (float)HSVUtil.ConvertRgbToHsv(color).V;
        float x = this.saturation * this.spectrum.Size.x;
        float y = this.value * this.spectrum.Size.y;
        this.pickerSpr.UiTransform.gameObject.SetActive(true);
        this.pickerSpr.Position = new Vector2i((int)x, -(int)y);
        this.pickerSpr.UiTransform.localPosition = new Vector3(x, -y);
        this.needsUpdate = true;
    }

    private IEnumerator GrabHueFromTexture()
    {
        Texture2D texture2D = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        yield return new WaitForEndOfFrame();

        Color color = this.GetColorAtPoint(texture2D);
        UnityEngine.Object.Destroy(texture2D);
        this.hue = (float)HSVUtil.ConvertRgbToHsv(color).H;
        // The square is rebuilt for the new hue; saturation and value are unchanged, so the marker
        // stays where it is.
        this.BuildSpectrum();
        this.needsUpdate = true;
    }

    private Color GetColorAtPoint(Texture2D texture2D)
    {
        // Copies the 1x1 screen area at the mouse into the texture's origin. Apply commits it
        // before GetPixel reads it back.
        texture2D.ReadPixels(new Rect(Input.mousePosition, Vector2.one), 0, 0);
        texture2D.Apply();
        return texture2D.GetPixel(0, 0);
    }

    private void BuildSpectrum()
    {
        Texture2D texture2D = new Texture2D(this.spectrum.Size.x, this.spectrum.Size.y);
        for (int i = 0; i < this.spectrum.Size.y; i++)
        {
            // Rows map to value and columns to saturation, both offset by one. On a texture 100
            // wide and 50 high, column 0 has saturation 0.01, column 99 has 1, row 0 has value
            // 0.98 and row 49 has 0.
            float value = 1f - (float)(i + 1) / (float)this.spectrum.Size.y;
            for (int j = 0; j < this.spectrum.Size.x; j++)
            {
                float num = (float)(j + 1) / (float)this.spectrum.Size.x;
                texture2D.SetPixel(j, i, HSVUtil.ConvertHsvToRgb(this.hue, num, value, 1f));
            }
        }
        texture2D.Apply();
        // The new texture is assigned before the old one is destroyed, so the view never refers to
        // a destroyed texture.
        this.spectrum.Texture = texture2D;
        if (this.spectrumTexture != null)
            UnityEngine.Object.Destroy(this.spectrumTexture);
        this.spectrumTexture = texture2D;
    }

    private void BuildHueBar()
    {
        Texture2D texture2D = new Texture2D(this.hueBar.Size.x, this.hueBar.Size.y);
        for (int i = 0; i < this.hueBar.Size.y; i++)
        {
            // Hue runs from 0 at row 0 to 360 at the last row; a bar 181 high gives hue 180 at row
            // 90.
            float num = (float)i / (this.hueBar.Size.y - 1f);
            for (int j = 0; j < this.hueBar.Size.x; j++)
            {
                texture2D.SetPixel(j, i, HSVUtil.ConvertHsvToRgb(num * 360f, 1.0, 1.0, 1f));
            }
        }
        texture2D.Apply();
        this.hueBar.Texture = texture2D;
    }

    private void Spectrum_OnDrag(XUiController _sender, OnDragEventArgs _dragEvent)
    {
        // Every press or drag event starts its own coroutine, and each one reads the pixel at the
        // end of its frame.
        GameManager.Instance.StartCoroutine(GrabColorFromTexture());
    }

    private void Spectrum_OnPress(XUiController _sender, OnPressEventArgs _dragEvent)
    {
        GameManager.Instance.StartCoroutine(GrabColorFromTexture());
    }

    private void HueBar_OnDrag(XUiController _sender, OnDragEventArgs _dragEvent)
    {
        GameManager.Instance.StartCoroutine(GrabHueFromTexture());
    }

    private void HueBar_OnPress(XUiController _sender, OnPressEventArgs _dragEvent)
    {
        GameManager.Instance.StartCoroutine(GrabHueFromTexture());
    }
}
