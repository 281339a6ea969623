/*
 * Tools chosen on the toolbar; each tool button's Tag holds one of these.
 */
namespace PdfEditer
{
    /// <summary>
    /// 用户工具
    /// </summary>
    public enum UserCtlType
    {
        Move,
        DrawPen,
        DrawBrush,
        DrawRubber,
        DrawLine,
        DrawRect,
        DrawEllipse,
        AddImage,
        AddText
    }
}
