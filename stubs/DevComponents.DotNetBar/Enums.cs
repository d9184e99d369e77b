// Stand-in for the enumerations of DevComponents DotNetBar: only the members SuperLaunch2 names.
namespace DevComponents.DotNetBar
{
    #region 枚举
    /// <summary>
    /// Drawing style of a control. ButtonX draws Office2003 marked (swap mode) and Office2007
    /// normally.
    /// </summary>
    public enum eDotNetBarStyle
    {
        Office2003,
        Office2007
    }

    /// <summary>
    /// Look of the tab strip of a TabControl (accepted, one look is drawn).
    /// </summary>
    public enum eTabStripStyle
    {
        Office2007Dock
    }

    /// <summary>
    /// How the tab headers are laid out (accepted; headers stay on one line).
    /// </summary>
    public enum eTabLayoutType
    {
        FixedWithNavigationBox
    }

    /// <summary>
    /// Parts of the colour scheme an ElementStyle takes its colours from.
    /// </summary>
    public enum eColorSchemePart
    {
        ItemBackground,
        ItemBackground2,
        ItemPressedBorder,
        PanelBackground,
        PanelBackground2,
        PanelBorder,
        PanelText
    }

    /// <summary>
    /// Border line of one side of an ElementStyle.
    /// </summary>
    public enum eStyleBorderType
    {
        Solid
    }

    /// <summary>
    /// Corner shape of an ElementStyle.
    /// </summary>
    public enum eCornerType
    {
        Rounded
    }

    /// <summary>
    /// Text alignment of an ElementStyle.
    /// </summary>
    public enum eStyleTextAlignment
    {
        Near,
        Center
    }

    /// <summary>
    /// Colour table of a ButtonX (accepted).
    /// </summary>
    public enum eButtonColor
    {
        OrangeWithBackground
    }

    /// <summary>
    /// Side of the check box in a CheckBoxX.
    /// </summary>
    public enum eCheckBoxPosition
    {
        Left
    }

    /// <summary>
    /// Direction in which an ItemPanel stacks its items.
    /// </summary>
    public enum eOrientation
    {
        Vertical
    }
    #endregion
}
