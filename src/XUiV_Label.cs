/*
 * Text view that stores label settings parsed from XML attributes and copies them onto an NGUI
 * UILabel on the same GameObject. ParseAttribute and the property setters store values and raise
 * isDirty. UpdateData creates or reuses the UILabel and applies fonts, size, colour, alignment,
 * effect, overflow and text. Pivot, scale, position and an optional hover/press collider are
 * applied only on the first UpdateData. The displayed text is rebuilt only after Text changes,
 * using the case conversion in GetFormattedText. InitView can also move the label into a
 * separately sorted panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XUiV_Label : XUiView
{
    public XUiV_Label(string _id) : base(_id)
    {
    }

    /// <summary>
    /// Raises isDirty, but UpdateData fetches the UILabel from the transform again and stores that
    /// in the same field.
    /// </summary>
    public UILabel Label
    {
        get
        {
            return this.label;
        }
        set
        {
            this.label = value;
            this.isDirty = true;
        }
    }

    public UIFont UIFont
    {
        get
        {
            return this.uiFont;
        }
        set
        {
            this.uiFont = value;
            this.isDirty = true;
        }
    }

    public Font TruetypeFont
    {
        get
        {
            return this.truetypeFont;
        }
        set
        {
            this.truetypeFont = value;
            this.isDirty = true;
        }
    }

    public int FontSize
    {
        get
        {
            return this.fontSize;
        }
        set
        {
            this.fontSize = value;
            this.isDirty = true;
        }
    }

    public UILabel.Overflow Overflow
    {
        get
        {
            return this.overflow;
        }
        set
        {
            this.overflow = value;
            this.isDirty = true;
        }
    }

    public UILabel.Effect Effect
    {
        get
        {
            return this.effect;
        }
        set
        {
            this.effect = value;
            this.isDirty = true;
        }
    }

    public UILabel.Crispness Crispness
    {
        get
        {
            return this.crispness;
        }
        set
        {
            this.crispness = value;
            this.isDirty = true;
        }
    }

    /// <summary>
    /// Only a changed value raises the flags. m_FormattedTextDirty tells UpdateData to rebuild
    /// label.text, which it otherwise leaves as it is.
    /// </summary>
    public string Text
    {
        get
        {
            return this.text;
        }
        set
        {
            if (this.text != value)
            {
                this.text = value;
                this.isDirty = true;
                this.m_FormattedTextDirty = true;
            }
        }
    }

    /// <summary>
    /// Color and Alignment compare with the current value first, so assigning the same value does
    /// not mark the view dirty.
    /// </summary>
    public Color Color
    {
        get
        {
            return this.color;
        }
        set
        {
            if (this.color != value)
            {
                this.color = value;
                this.isDirty = true;
            }
        }
    }

    public NGUIText.Alignment Alignment
    {
        get
        {
            return this.alignment;
        }
        set
        {
            if (this.alignment != value)
            {
                this.alignment = value;
                this.isDirty = true;
            }
        }
    }

    /// <summary>
    /// Every assignment raises isDirty. The field starts at 1, and the globalopacity attribute set
    /// to false assigns 0.
    /// </summary>
    public float GlobalOpacityModifier
    {
        get
        {
            return this.m_globalOpacityModifier;
        }
        set
        {
            this.m_globalOpacityModifier = value;
            this.isDirty = true;
        }
    }

    /// <summary>
    /// When true, UpdateData writes localPosition on every call instead of only on its first run.
    /// </summary>
    public bool ForcePositionUpdate
    {
        get
        {
            return this.m_forcePositionRefresh;
        }
        set
        {
            this.m_forcePositionRefresh = value;
        }
    }

    /// <summary>
    /// UpdateData runs here only when a font has been parsed. A label without one gets no UILabel
    /// until a later UpdateData.
    /// </summary>
    public override void InitView()
    {
        base.InitView();
        if (this.TruetypeFont != null || this.UIFont != null)
        {
            this.UpdateData();
        }
        // The parent-name check stops a second InitView from wrapping the label again once it
        // already sits under the wrapper.
        if (this.aboveCursor && this.uiTransform != null && this.uiTransform.parent != null && this.uiTransform.parent.name != "MyCoolCursor")
        {
            Transform parentTransform = this.controller.Parent.ViewComponent.UiTransform;
            // The wrapper gets its own UIPanel with sortingOrder 6. Its depth is copied from the
            // nearest UIPanel on or above the parent transform, or set to 0 if none is found. The
            // wrapper is placed under the controller's parent view transform with
            // worldPositionStays false, so it adopts that transform's local space.
            GameObject gameObject = new GameObject("MyCoolCursor");
            gameObject.layer = parentTransform.gameObject.layer;
            gameObject.transform.SetParent(parentTransform, false);
            UIPanel uipanel = gameObject.AddComponent<UIPanel>();
            uipanel.sortingOrder = 6;
            UIPanel uipanel2 = parentTransform.GetComponentInParent<UIPanel>();
            if (null != uipanel2)
            {
                uipanel.depth = uipanel2.depth;
            }
            else
            {
                uipanel.depth = 0;
            }
            // worldPositionStays true keeps the label's on-screen position while it moves under
            // the wrapper.
            this.uiTransform.SetParent(gameObject.transform, true);
        }
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);
        // A global opacity change raises the same isDirty flag as the setters, so the label is
        // handled as if a property had changed.
        if (this.xui.GlobalOpacityChanged)
        {
            this.isDirty = true;
        }
    }

    /// <summary>
    /// Reuses an existing UILabel on the transform or adds one. Fonts are assigned only when set,
    /// so a missing font does not clear one already on the component. Size, colour, alignment,
    /// effect and overflow are copied on every call.
    /// </summary>
    public override void UpdateData()
    {
        base.UpdateData();
        this.label = this.uiTransform.GetComponent<UILabel>();
        if (this.label == null)
        {
            this.label = this.uiTransform.gameObject.AddComponent<UILabel>();
        }
        if (this.truetypeFont != null)
        {
            this.label.trueTypeFont = this.truetypeFont;
        }
        if (this.uiFont != null)
        {
            this.label.bitmapFont = this.uiFont;
        }
        this.label.depth = this.depth;
        this.label.fontSize = this.fontSize;
        this.label.width = this.size.x;
        this.label.height = this.size.y;
        // Text is rebuilt only after Text has changed. A null text leaves the component's current
        // text in place.
        if (this.text != null && this.m_FormattedTextDirty)
        {
            this.label.text = this.GetFormattedText();
            this.m_FormattedTextDirty = false;
        }
        this.label.color = this.color;
        this.label.alignment = this.alignment;
        this.label.effectStyle = this.effect;
        // The effect colour is fixed to black with alpha 80 of 255, roughly 31% opacity, whatever
        // the label colour is.
        this.label.effectColor = new Color32(0, 0, 0, 80);
        this.label.overflowMethod = this.overflow;
        this.label.spacingX = 1;
        if (this.ForcePositionUpdate)
        {
            this.uiTransform.localPosition = new Vector3((float)this.position.x, (float)this.position.y, 0f);
        }
        // Runs once per view. Later calls do not reapply pivot, crispness, scale or position
        // unless ForcePositionUpdate is set.
        if (!this.initialized)
        {
            this.label.pivot = this.pivot;
            this.label.keepCrispWhenShrunk = this.crispness;
            this.uiTransform.localScale = Vector3.one;
            this.uiTransform.localPosition = new Vector3(this.position.x, (float)this.position.y, 0f);
            // A BoxCollider is added only for hover or press events. It is centred on the label
            // and sized from the label's local size times colliderScale: a 200 by 30 label with
            // colliderScale 1.5 gets a 300 by 45 collider. It is sized only on this first run, so
            // later text or size changes do not resize it.
            if (this.EventOnHover || this.EventOnPress)
            {
                BoxCollider boxCollider = this.uiTransform.GetComponent<BoxCollider>();
                if (boxCollider == null)
                {
                    boxCollider = this.uiTransform.gameObject.AddComponent<BoxCollider>();
                }
                if (boxCollider != null)
                {
                    boxCollider.center = this.Label.localCenter;
                    boxCollider.size = new Vector3(this.label.localSize.x * this.colliderScale, this.label.localSize.y * this.colliderScale, 0f);
                }
            }
            this.initialized = true;
        }
    }

    /// <summary>
    /// upperCase is checked first, so if both uppercase and lowercase are true the text is
    /// upper-cased. A null text would throw here, which is why UpdateData checks for null before
    /// calling it.
    /// </summary>
    public string GetFormattedText()
    {
        if (this.upperCase)
        {
            return this.text.ToUpper();
        }
        if (this.lowerCase)
        {
            return this.text.ToLower();
        }
        return this.text;
    }

    /// <summary>
    /// overflow is written to the field directly, so unlike Alignment and FontSize it does not
    /// raise isDirty.
    /// </summary>
    public override void SetDefaults(XUiController _parent)
    {
        base.SetDefaults(_parent);
        this.Alignment = NGUIText.Alignment.Left;
        this.FontSize = 16;
        this.overflow = UILabel.Overflow.ShrinkContent;
    }

    /// <summary>
    /// Base attributes take precedence, and other names are matched case-sensitively against a
    /// lazily built static table; unknown names return false. The font attribute looks for a
    /// TrueType font first and falls back to a UIFont only when none is found. localize with an
    /// empty value leaves Text unchanged. halign, effect_style and overflow are parsed
    /// case-insensitively. Malformed booleans, integers or enum names throw from the parse calls.
    /// </summary>
    public override bool ParseAttribute(string attribute, string value, XUiController _parent)
    {
        bool flag = base.ParseAttribute(attribute, value, _parent);
        if (!flag)
        {
            string text = attribute;
            if (text != null)
            {
                if (XUiV_Label.props == null)
                {
                    XUiV_Label.props = new Dictionary<string, int>(13)
                    {
                        {
                            "font",
                            0
                        },
                        {
                            "font_size",
                            1
                        },
                        {
                            "color",
                            2
                        },
                        {
                            "text",
                            3
                        },
                        {
                            "localize",
                            4
                        },
                        {
                            "halign",
                            5
                        },
                        {
                            "effect_style",
                            6
                        },
                        {
                            "overflow",
                            7
                        },
                        {
                            "uppercase",
                            8
                        },
                        {
                            "lowercase",
                            9
                        },
                        {
                            "globalopacity",
                            10
                        },
                        {
                            "globalopacitymod",
                            11
                        },
                        {
                            "above_cursor",
                            12
                        }
                    };
                }
                int num;
                if (XUiV_Label.props.TryGetValue(text, out num))
                {
                    switch (num)
                    {
                        case 0:
                            this.TruetypeFont = this.xui.GetFontByName(value);
                            if (this.TruetypeFont == null)
                            {
                                this.UIFont = this.xui.GetUIFontByName(value);
                            }
                            break;
                        case 1:
                            this.FontSize = int.Parse(value);
                            break;
                        case 2:
                            this.Color = Utils.ParseColor32(value);
                            break;
                        case 3:
                            this.Text = value;
                            break;
                        case 4:
                            if (!string.IsNullOrEmpty(value))
                            {
                                this.Text = Localization.Get(value, string.Empty);
                            }
                            break;
                        case 5:
                            this.Alignment = (NGUIText.Alignment)Enum.Parse(typeof(NGUIText.Alignment), value, true);
                            break;
                        case 6:
                            this.Effect = (UILabel.Effect)Enum.Parse(typeof(UILabel.Effect), value, true);
                            break;
                        case 7:
                            this.Overflow = (UILabel.Overflow)Enum.Parse(typeof(UILabel.Overflow), value, true);
                            break;
                        case 8:
                            this.upperCase = bool.Parse(value);
                            break;
                        case 9:
                            this.lowerCase = bool.Parse(value);
                            break;
                        // Acts only on false, setting the modifier to 0; true leaves the modifier
                        // unchanged.
                        case 10:
                            if (!bool.Parse(value))
                            {
                                this.GlobalOpacityModifier = 0f;
                            }
                            break;
                        case 11:
                            this.GlobalOpacityModifier = Utils.ParseFloat(value);
                            break;
                        case 12:
                            this.aboveCursor = bool.Parse(value);
                            break;
                        default:
                            return false;
                    }
                    return true;
                }
            }
            return false;
        }
        return flag;
    }

    /// <summary>
    /// Applies the same case rules as GetFormattedText and returns the same string.
    /// </summary>
    public string GetFormatText()
    {
        if (this.upperCase)
        {
            return this.text.ToUpper();
        }
        if (this.lowerCase)
        {
            return this.text.ToLower();
        }
        return this.text;
    }

    protected UILabel label;

    protected Font truetypeFont;

    protected UIFont uiFont;

    protected int fontSize;

    protected UILabel.Overflow overflow;

    protected UILabel.Effect effect;

    /// <summary>
    /// Defaults to Always. UpdateData copies it to keepCrispWhenShrunk only on its first run.
    /// </summary>
    protected UILabel.Crispness crispness = UILabel.Crispness.Always;

    protected string text;

    protected Color color;

    protected NGUIText.Alignment alignment;

    protected bool upperCase;

    protected bool lowerCase;

    /// <summary>
    /// Set by the Text setter and cleared by UpdateData once label.text has been rewritten.
    /// </summary>
    private bool m_FormattedTextDirty;

    /// <summary>
    /// Set from the above_cursor attribute. InitView reads it to decide whether to move the label
    /// under its own sorted panel.
    /// </summary>
    protected bool aboveCursor;

    private bool m_forcePositionRefresh;

    private static Dictionary<string, int> props;

    private float m_globalOpacityModifier = 1f;
}
