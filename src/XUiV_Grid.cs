/*
 * Wraps an NGUI UIGrid and a UIPanel of its own so XML-configured UI can lay child views out in
 * rows or columns. SetDefaults resets the layout settings and ParseAttribute then fills them from
 * attributes. InitView creates or reuses the UIPanel and UIGrid components and copies the settings
 * onto them. Changes to columns, rows or the sort-order settings raise isDirty. Update pushes the
 * line limit and panel sort order back to the components when dirty, and requests a reposition of
 * the children on every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XUiV_Grid : XUiView
{
    public XUiV_Grid(string _id) : base(_id)
    {
    }

    /// <summary>
    /// Holds the UIGrid that InitView fetches or adds. Update uses it without a null check, so
    /// InitView must run before the first Update.
    /// </summary>
    public UIGrid Grid
    {
        get
        {
            return this.m_Grid;
        }
        set
        {
            this.m_Grid = value;
        }
    }

    /// <summary>
    /// Decides which count limits a line: Horizontal uses Columns and any other value uses Rows.
    /// The same rule is applied in both InitView and Update.
    /// </summary>
    public UIGrid.Arrangement Arrangement
    {
        get
        {
            return this.m_Arragement;
        }
        set
        {
            this.m_Arragement = value;
        }
    }

    /// <summary>
    /// Marks the view dirty so the next Update re-applies maxPerLine. Assigning the same value
    /// still raises the flag.
    /// </summary>
    public int Columns
    {
        get
        {
            return this.m_Columns;
        }
        set
        {
            this.m_Columns = value;
            this.isDirty = true;
        }
    }

    public int Rows
    {
        get
        {
            return this.m_Rows;
        }
        set
        {
            this.m_Rows = value;
            this.isDirty = true;
        }
    }

    public int CellWidth
    {
        get
        {
            return this.m_CellWidth;
        }
        set
        {
            this.m_CellWidth = value;
        }
    }

    public int CellHeight
    {
        get
        {
            return this.m_CellHeight;
        }
        set
        {
            this.m_CellHeight = value;
        }
    }

    public XUiView CellTemplate
    {
        get
        {
            return this.m_CellTemplate;
        }
        set
        {
            this.m_CellTemplate = value;
        }
    }

    public bool RepeatContent
    {
        get
        {
            return this.m_isRepeatContent;
        }
        set
        {
            this.m_isRepeatContent = value;
        }
    }

    public bool HideInactive
    {
        get
        {
            return this.m_hideInactive;
        }
        set
        {
            this.m_hideInactive = value;
        }
    }

    /// <summary>
    /// Raises isDirty only when the value actually changes. While false, the panel sortingOrder is
    /// forced to 0 whatever PanelSortOrder holds.
    /// </summary>
    public bool AllowSortOrder
    {
        get
        {
            return this.m_allowSortOrder;
        }
        set
        {
            if (this.m_allowSortOrder != value)
            {
                this.m_allowSortOrder = value;
                this.isDirty = true;
            }
        }
    }

    /// <summary>
    /// Reaches the panel only while AllowSortOrder is true, in InitView and in any dirty Update.
    /// </summary>
    public int PanelSortOrder
    {
        get
        {
            return this.m_PanelSortOrder;
        }
        set
        {
            if (this.m_PanelSortOrder != value)
            {
                this.m_PanelSortOrder = value;
                this.isDirty = true;
            }
        }
    }

    /// <summary>
    /// Depth + 2 places the grid panel two steps above the view's own depth. Example: Horizontal
    /// arrangement with Columns 4 sets maxPerLine to 4, so ten children fill lines of 4, 4 and 2.
    /// </summary>
    public override void InitView()
    {
        base.InitView();
        // GetOrAddComponent reuses a component already on the GameObject, so running this again
        // does not stack panels or grids.
        this.m_panel = this.uiTransform.gameObject.GetOrAddComponent<UIPanel>();
        this.m_panel.depth = this.Depth + 2;
        this.m_panel.sortingOrder = (this.m_allowSortOrder ? this.PanelSortOrder : 0);
        this.Grid = this.uiTransform.gameObject.GetOrAddComponent<UIGrid>();
        this.Grid.hideInactive = this.HideInactive;
        this.Grid.arrangement = this.Arrangement;
        this.Grid.pivot = this.pivot;
        if (this.Arrangement == UIGrid.Arrangement.Horizontal)
        {
            this.Grid.maxPerLine = this.Columns;
        }
        else
        {
            this.Grid.maxPerLine = this.Rows;
        }
        this.Grid.cellWidth = (float)this.CellWidth;
        this.Grid.cellHeight = (float)this.CellHeight;
        // Scale is reset to one and the parsed position is applied with z forced to 0.
        this.uiTransform.localScale = Vector3.one;
        this.uiTransform.localPosition = new Vector3((float)this.position.x, (float)this.position.y, 0f);
    }

    /// <summary>
    /// Re-applies the sort-order rule, then marks the panel dirty so NGUI refreshes it with the new
    /// order.
    /// </summary>
    public void RefreshGrid()
    {
        this.m_panel.sortingOrder = (this.m_allowSortOrder ? this.PanelSortOrder : 0);
        this.m_panel.SetDirty();
    }

    public override void Update(float _dt)
    {
        // The dirty path re-applies the line limit in case Columns, Rows or Arrangement changed
        // since InitView.
        if (this.isDirty)
        {
            if (this.Arrangement == UIGrid.Arrangement.Horizontal)
            {
                this.Grid.maxPerLine = this.Columns;
            }
            else
            {
                this.Grid.maxPerLine = this.Rows;
            }
            this.RefreshGrid();
        }
        // Set on every frame, dirty or not, so the grid lays out its children again each frame and
        // picks up children that were added, removed or hidden.
        this.Grid.repositionNow = true;
        base.Update(_dt);
    }

    /// <summary>
    /// AllowSortOrder is not reset here and keeps its field default of true. The Columns and Rows
    /// setters raise isDirty even when they are given 0.
    /// </summary>
    public override void SetDefaults(XUiController _parent)
    {
        base.SetDefaults(_parent);
        this.Columns = 0;
        this.Rows = 0;
        this.CellWidth = 0;
        this.CellHeight = 0;
        this.Arrangement = UIGrid.Arrangement.Horizontal;
        this.RepeatContent = false;
        this.PanelSortOrder = 0;
        this.HideInactive = true;
    }

    /// <summary>
    /// Base attributes take precedence: if the base call handles the name, its result is returned
    /// unchanged. Other names are matched exactly and case-sensitively against the lookup table,
    /// and an unknown name returns false. Malformed numbers or booleans make int.Parse or
    /// bool.Parse throw. Arrangement is parsed case-insensitively, so "vertical" matches Vertical.
    /// </summary>
    public override bool ParseAttribute(string attribute, string value, XUiController _parent)
    {
        bool flag = base.ParseAttribute(attribute, value, _parent);
        if (!flag)
        {
            string text = attribute;
            if (text != null)
            {
                // The table is built lazily on first use and is static, so every grid instance
                // reads the same mapping.
                if (XUiV_Grid.props == null)
                {
                    XUiV_Grid.props = new Dictionary<string, int>(9)
                    {
                        {
                            "cols",
                            0
                        },
                        {
                            "rows",
                            1
                        },
                        {
                            "cell_width",
                            2
                        },
                        {
                            "cell_height",
                            3
                        },
                        {
                            "arrangement",
                            4
                        },
                        {
                            "repeat_content",
                            5
                        },
                        {
                            "panelsortorder",
                            6
                        },
                        {
                            "allowsortorder",
                            7
                        },
                        {
                            "hideinactive",
                            8
                        }
                    };
                }
                int num;
                if (XUiV_Grid.props.TryGetValue(text, out num))
                {
                    switch (num)
                    {
                        case 0:
                            this.Columns = int.Parse(value);
                            return true;
                        case 1:
                            this.Rows = int.Parse(value);
                            return true;
                        case 2:
                            this.CellWidth = int.Parse(value);
                            return true;
                        case 3:
                            this.CellHeight = int.Parse(value);
                            return true;
                        case 4:
                            this.Arrangement = (UIGrid.Arrangement)Enum.Parse(typeof(UIGrid.Arrangement), value, true);
                            return true;
                        case 5:
                            this.RepeatContent = bool.Parse(value);
                            return true;
                        case 6:
                            this.PanelSortOrder = int.Parse(value);
                            return true;
                        case 7:
                            this.AllowSortOrder = bool.Parse(value);
                            return true;
                        case 8:
                            this.HideInactive = bool.Parse(value);
                            return true;
                    }
                }
            }
            return false;
        }
        return flag;
    }

    private int m_Columns;

    private int m_Rows;

    private int m_PanelSortOrder;

    private UIPanel m_panel;

    private UIGrid m_Grid;

    private UIGrid.Arrangement m_Arragement;

    private int m_CellWidth;

    private int m_CellHeight;

    private XUiView m_CellTemplate;

    private bool m_isRepeatContent;

    private bool m_hideInactive;

    private static Dictionary<string, int> props;

    /// <summary>
    /// Starts true and SetDefaults leaves it alone, so the sort order applies unless the
    /// allowsortorder attribute is set to false.
    /// </summary>
    private bool m_allowSortOrder = true;
}
