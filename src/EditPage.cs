/*
 * Keeps the edit state of one page: its number, the objects placed on it, its X and Y resolution
 * and its rotation angle. Both lookup methods scan Objs in list order and return the first match,
 * or null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PdfEditer
{
    /// <summary>
    /// 表示位于编辑状态的页
    /// </summary>
    public class EditPage
    {
        /// <summary>
        /// 页码
        /// </summary>
        public int PageNum;
        /// <summary>
        /// 页中的所有编辑的对象列表
        /// </summary>
        public List<PdfObj> Objs;

        public float XResolution;//X分辨率
        public float YResolution;//Y分辨率

        /// <summary>
        /// 旋转角度
        /// </summary>
        public int Around;

        /// <summary>
        /// 分辨率
        /// </summary>
        public float Resolution
        {
            get
            {
                // A single value is reported only when the two axes agree. For example, 96 and 96
                // gives 96, while 96 and 72 gives -1.
                if (XResolution == YResolution)
                    return XResolution;
                else
                    return -1;
            }
        }

        /// <summary>
        /// 通过ID获取文档中编辑过的对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PdfObj GetObj(string id)
        {
            int i = 0;
            while (i < Objs.Count)
            {
                // The first object with this ID wins, so a later duplicate is never returned.
                if (Objs[i].ID.Equals(id))
                {
                    break;
                }
                i++;

            }

            // The index reaches Count only when the loop finished without a break.
            if (i == Objs.Count)
                return null;

            return Objs[i];
        }

        /// <summary>
        /// 通过坐标获取文档中Gdi类型对象
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public GdiObj GetGdiObj(Point p)
        {
            int i = 0;
            while (i < Objs.Count)
            {
                // PdfType is tested before the cast, so only objects tagged Gdi are hit-tested.
                // When objects overlap, the earliest one in Objs is returned.
                if (Objs[i].PdfType == PdfObjTypes.Gdi && (Objs[i] as GdiObj).Bounds.Contains(p))
                {
                    break;
                }
                i++;

            }

            if (i == Objs.Count)
                return null;

            return Objs[i] as GdiObj;
        }



        /// <summary>
        /// PageNum -1 means no page is attached. A resolution of 1 on both axes makes Resolution
        /// report 1.
        /// </summary>
        public EditPage()
        {
            PageNum = -1;
            Objs = new List<PdfObj>();
            XResolution = 1;
            YResolution = 1;
            Around = 0;
        }

    }
}
