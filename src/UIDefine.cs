//UI显示类型: the root a screen is put under; Normal is the default
public enum UIType
{
    Normal,
    Fixed,
    PopUp,
    None
}

//UI模式: the default neither hides other screens nor leaves the back stack
public enum UIMode
{
    DoNothing,
    HideOther,
    NoNeedBack,
    None
}

//UI响应方式
public enum UICollider
{
    None,
    Normal,
    WithBg
}

//UI类型
public enum GUIType
{
    UGUI,
    NGUI
}
