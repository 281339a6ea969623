namespace PdfEditer
{
    /// <summary>
    /// 编辑控件
    /// </summary>
    public class EditCtl : PageEditCtl
    {
        /// <summary>
        /// 装载文档: the welcome picture while no file is open. The page list's selection loads
        /// page 0 of an open file.
        /// </summary>
        public void LoadFile(string file)
        {
            if (Pool.CurPageCount == 0)
                LoadWelcome();
        }
    }
}
