using System.Drawing;

namespace PdfEditer
{
    /// <summary>
    /// 类型
    /// </summary>
    public enum PdfObjTypes
    { 
        /// <summary>
        /// Only Gdi objects are listed, hit-tested and painted by the editor controls.
        /// </summary>
        Base=0,
        Gdi=1,
        Comment=2
    
    }

    /// <summary>
    /// PDF对象
    /// 这是PDF元素最基类的呈现
    /// </summary>
    public abstract class PdfObj
    {
        /// <summary>
        /// ID的自动计数器
        /// </summary>
        public static int IdCounter = 0;
        /// <summary>
        /// Pdf编辑器的对象ID
        /// </summary>
        public string ID = null;
        /// <summary>
        /// 位于PDF的页码
        /// </summary>
        public int PageIdx = -1;

        /// <summary>
        /// 是否在其它页中呈现
        /// </summary>
        public bool ShowAtOtherPage = false;

        /// <summary>
        /// 对象类型
        /// </summary>
        public PdfObjTypes PdfType = PdfObjTypes.Base;
        /// <summary>
        /// 抽象函数
        /// 用以绘制图形
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x">X偏差量</param>
        /// <param name="y">Y偏差量</param>
        /// <param name="flag"></param>
        public abstract void DrawTo(Graphics g, int x, int y, int flag);

        /// <summary>
        /// 用以绘制图形的重载函数
        /// </summary>
        /// <param name="g"></param>
        public void DrawTo(Graphics g,int flag)
        {
            // Draws with no offset. Exceptions are swallowed, so a failing object draws nothing
            // instead of stopping the caller.
            try
            {
                this.DrawTo(g, 0, 0, flag);
            }
            catch
            {
            }
        }

        public PdfObj()
        {
            // Each new object takes the next counter value, giving IDs such as OBJ0 and OBJ1. The
            // counter is shared by all subclasses.
            ID = "OBJ" + (IdCounter++);
        }


    }


}
