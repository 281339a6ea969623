/*
 * Holds the editor's global state in static fields and passes every change on to the UI. The
 * property setters store a value, then refresh the main form, edit area, page list and object list
 * when those are assigned. Edited objects live in EditPage entries that are created per page index
 * on first use, and ShowAtOtherList holds the objects shown on other pages too. Assigning CurFile
 * clears all of this and reopens the PDF through PDFs. MainFrm must be assigned before Init,
 * because the setters Init calls read its toolbar items.
 */
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace PdfEditer
{
	#region Pool
	/// <summary>
	/// 各种变量的存储
	/// </summary>
	public class Pool
	{
		#region 全局控件
		public static MainForm MainFrm = null;
		public static PageListCtl PageLsCtl = null;
		public static ObjListCtl ObjLsCtl = null;
		public static EditCtl EditerCtl = null;
		#endregion

		//画面上使用的颜色
		public static Color backColor = Color.White;
		//StringFormat
		public static StringFormat sfCenter = new StringFormat();

		static UserCtlType ctlType = UserCtlType.Move;
		static string curFile = "test2.tmp";
		public static int CurPageCount = 0;
		static int curPageIdx = -1;
		static Point curLocation = new Point();
		static Color curColor = Color.Black;
		static int curThick = 1;
		static DashStyle curDash = DashStyle.Solid;
		static Font curFont = new System.Drawing.Font( "Tahoma" , 14 );
		static PdfObj curObj = null;

		//编辑的页面列表
		public static List<EditPage> EditPageList = new List<EditPage>();
		//在其它页面上显示的元素列表
		public static List<PdfObj> ShowAtOtherList = new List<PdfObj>();

		#region 主窗体状态更新
		/// <summary>
		/// 取得/设置工作状态栏内容
		/// </summary>
		public static string Info
		{
			get
			{
				return MainFrm.tslbInfo.Text;
			}
			set
			{
				MainFrm.tslbInfo.Text = value;
			}
		}
		/// <summary>
		/// 取得/设置进度条的值
		/// </summary>
		public static int PbValue
		{
			get
			{
				return MainFrm.tspbMain.Value;
			}
			set
			{
				MainFrm.tspbMain.Value = value;
			}
		}
		#endregion

		#region 用户工具
		/// <summary>
		/// 当前使用的用户工具
		/// </summary>
		public static UserCtlType CtlType
		{
			get
			{
				return ctlType;
			}
			// Selection is cleared before the defaults below are applied. CurGdi is then null when
			// CurThick and CurColor run, so the new tool's defaults are not pushed onto the object
			// that was selected before.
			set
			{
				//设置格式
				ctlType = value;
				if( MainFrm != null )
					MainFrm.UpdCtlType();
				//如果当前有被选择的内容 , 取消选择
				if( CurObj != null )
					CurObj = null;
				//颜色厚度选项
				switch( value )
				{
					case UserCtlType.DrawBrush:
					CurThick = 20;
					CurColor = Color.Black;
					break;
					// The eraser paints in the page's background color.
					case UserCtlType.DrawRubber:
					CurThick = 20;
					CurColor = backColor;
					break;
					// Pen, line and rectangle keep the current color and only reset thickness.
					// Tools not listed, such as Move, keep both color and thickness.
					case UserCtlType.DrawPen:
					case UserCtlType.DrawLine:
					case UserCtlType.DrawRect:
					CurThick = 2;
					break;
					case UserCtlType.DrawEllipse:
					CurThick = 2;
					CurColor = Color.Red;
					break;
					case UserCtlType.AddText:
					CurColor = Color.Black;
					CurThick = 1;
					break;
				}
				//改变编辑区鼠标样式
				if( EditerCtl != null )
				{
					EditerCtl.UpdCursor();
					EditerCtl.UpdPage();
				}
			}
		}
		#endregion

		#region 文档状态
		/// <summary>
		/// 当前PDF文件
		/// </summary>
		public static string CurFile
		{
			get
			{
				return curFile;
			}
			// Order matters here: pages and shared objects are cleared and the old handle is
			// closed before the temp folder is wiped. The folder must be emptied because
			// GetPageImg reuses any image whose resolution and page match, which would show the
			// previous document's pages.
			set
			{
				//清除数据
				EditPageList.Clear();
				ShowAtOtherList.Clear();
				//设置PDF文件
				PDFs.CloseFile();
				//删除先前创建的临时文件
				if( Directory.Exists( IOs.TempPath ) )
					Directory.Delete( IOs.TempPath , true );
				Directory.CreateDirectory( IOs.TempPath );
				//打开文档
				curFile = value;
				// A null value, as Init passes, leaves no document open, so CurPageCount becomes
				// 0.
				PDFs.OpenFile( curFile );
				CurPageCount = PDFs.GetPageCount();
				//设置当前元素
				CurObj = null;
				CtlType = UserCtlType.Move;
				//更新工具条
				if( MainFrm != null )
					MainFrm.UpdCtl();
				//重新加载文档
				if( EditerCtl != null )
					EditerCtl.LoadFile( curFile );
				if( PageLsCtl != null )
					PageLsCtl.LoadFile( curFile );
			}
		}
		/// <summary>
		/// 当前页面
		/// </summary>
		public static int CurPageIdx
		{
			get
			{
				return curPageIdx;
			}
			// Selection is cleared before the index changes, so the editor and object list reload
			// without an object from the previous page still selected.
			set
			{
				//设置当前元素
				CurObj = null;
				//设置格式
				curPageIdx = value;
				//重新加载文档
				if( EditerCtl != null )
					EditerCtl.LoadPage( value );
				if( ObjLsCtl != null )
					ObjLsCtl.LoadPage( value );
				if( PageLsCtl != null )
					PageLsCtl.UpdSlt();
				//更新主窗体
				MainFrm.tslbPage.Text = ( value + 1 ) + "/" + CurPageCount;
				SizeF ps = PDFs.GetPageSizeF( CurPageIdx );
				MainFrm.tslbPageSize.Text = ps.Width + "×" + ps.Height;
			}
		}
		/// <summary>
		/// 当前坐标位置
		/// </summary>
		public static Point CurLocation
		{
			get
			{
				return curLocation;
			}
			set
			{
				curLocation = value;
				MainFrm.tslbLocation.Text = value.X + "," + value.Y;
			}
		}
		#endregion

		#region 绘图状态
		/// <summary>
		/// 当前选择的颜色
		/// </summary>
		public static Color CurColor
		{
			get
			{
				return curColor;
			}
			// Updates the toolbar swatch. When a Gdi object is selected, it also applies the color
			// to that object and repaints. CurThick, CurDash and CurFont follow the same pattern,
			// except that CurDash has no toolbar image.
			set
			{
				//设置格式
				curColor = value;
				MainFrm.tsbtColor1.Image = Tools.GetColorImg( value );
				if( CurGdi != null )
				{
					CurGdi.Color = value;
					if( EditerCtl != null )
						EditerCtl.UpdPage();
				}
			}
		}
		/// <summary>
		/// 当前选择的厚度
		/// </summary>
		public static int CurThick
		{
			get
			{
				return curThick;
			}
			set
			{
				//设置格式
				curThick = value;
				MainFrm.tsbtThick1.Image = Tools.GetThickImg( value );
				if( CurGdi != null )
				{
					CurGdi.Thick = value;
					if( EditerCtl != null )
						EditerCtl.UpdPage();
				}
			}
		}
		/// <summary>
		/// 当前选择的线型
		/// </summary>
		public static DashStyle CurDash
		{
			get
			{
				return curDash;
			}
			set
			{
				//设置格式
				curDash = value;
				//设置图像
				if( CurGdi != null )
				{
					CurGdi.Dash = value;
					if( EditerCtl != null )
						EditerCtl.UpdPage();
				}
			}
		}
		/// <summary>
		/// 当前选择的字体
		/// </summary>
		public static Font CurFont
		{
			get
			{
				return curFont;
			}
			set
			{
				//设置内容
				curFont = value;
				MainFrm.tsbtFont1.Image = Tools.GetFontImg( value );
				if( CurGdi != null )
				{
					CurGdi.Font = value;
					if( EditerCtl != null )
						EditerCtl.UpdPage();
				}
			}
		}
		/// <summary>
		/// 当前选中的绘图
		/// </summary>
		public static PdfObj CurObj
		{
			get
			{
				return curObj;
			}
			set
			{
				//设置内容
				curObj = value;
				//设置主窗体
				if( MainFrm != null )
					MainFrm.UpdCtlElmt();
				//编辑区显示
				EditerCtl.UpdPage();
				//对象列表显示
				if( ObjLsCtl != null )
					ObjLsCtl.UpdSelect();
			}
		}
		/// <summary>
		/// 当前选中的绘图，它是一个Gdi
		/// <para>如果当前绘图为Gdi，返回它，否则返回null</para>
		/// </summary>
		public static GdiObj CurGdi
		{
			get
			{
				// Returns null for non-Gdi objects, which is why the drawing-style setters leave
				// those objects untouched.
				if( CurObj != null && CurObj.PdfType == PdfObjTypes.Gdi )
					return CurObj as GdiObj;
				return null;
			}
		}
		#endregion

		#region 静态方法集
		/// <summary>
		/// 程序开始时的初始化
		/// </summary>
		public static void Init()
		{
			sfCenter.Alignment = StringAlignment.Center;
			sfCenter.LineAlignment = StringAlignment.Center;
			// Style is set through the properties rather than the fields so the toolbar images get
			// drawn. Move sets no defaults, so the color and thickness set next stay in effect.
			// Ending with CurFile = null resets the document state and the temp folder.
			CtlType = UserCtlType.Move;
			CurColor = Color.Black;
			CurThick = 2;
			CurFont = MainFrm.Font;
			CurFile = null;
		}

		/// <summary>
		/// 通过页码取得/添加编辑页
		/// </summary>
		/// <param name="num"></param>
		public static EditPage GetEditPage( int num )
		{
			//去寻找编辑页
			for( int i = 0; i < EditPageList.Count; i++ )
				if( EditPageList[i].PageNum == num )
					return EditPageList[i];

			//添加编辑页
			EditPage ep = new EditPage();
			// Pages are found by linear search and created only on first request. A new page
			// starts with every shared object, so each EditPage holds all of ShowAtOtherList;
			// AddToOtherPage keeps this true for pages that already exist.
			ep.PageNum = num;
			//添加在其它页面中显示的对象
			ep.Objs.AddRange( ShowAtOtherList );
			EditPageList.Add( ep );
			return ep;
		}
		/// <summary>
		/// 当前编辑页
		/// </summary>
		public static EditPage CurEditPage
		{
			get
			{
				//得到编辑页
				if( CurPageIdx < 0 )
					return null;
				// A current page that has no EditPage yet gets one through GetEditPage.
				for( int i = 0; i < EditPageList.Count; i++ )
					if( EditPageList[i].PageNum == CurPageIdx )
						return EditPageList[i];

				return GetEditPage( CurPageIdx );
			}
		}

		/// <summary>
		/// 增加编辑元素
		/// </summary>
		/// <param name="obj">编辑元素</param>
		public static void AddObj( GdiObj obj )
		{
			// Does nothing when no page is current. Bounds are initialized and the page index
			// stamped before the object joins the current page's list; the object list and page
			// image are refreshed afterwards.
			if( CurPageIdx < 0 )
				return;
			//初始化坐标
			obj.InitBounds();
			//增加页码
			obj.PageIdx = CurPageIdx;
			//增加对象
			CurEditPage.Objs.Add( obj );
			//增加对象记录
			if( ObjLsCtl != null )
				ObjLsCtl.AddObj( obj );
			//更新
			if( EditerCtl != null )
				EditerCtl.UpdPageImage();
		}

		/// <summary>
		/// 删除编辑元素
		/// </summary>
		/// <param name="obj">编辑元素</param>
		public static void DelObj( PdfObj obj )
		{
			//取消选择
			if( CurObj == obj )
				CurObj = null;
			//删除对象
			for( int i = 0; i < EditPageList.Count; i++ )
				EditPageList[i].Objs.Remove( obj );
			// The object is removed from every page and from the shared list, which covers objects
			// shown on several pages. List.Remove leaves a list that lacks the object unchanged.
			ShowAtOtherList.Remove( obj );
			//删除列表
			if( ObjLsCtl != null )
				ObjLsCtl.DelObj( obj );
		}

		/// <summary>
		/// 显示在其它页面
		/// </summary>
		/// <param name="obj"></param>
		public static void AddToOtherPage( PdfObj obj )
		{
			//添加对象
			ShowAtOtherList.Add( obj );
			//添加到编辑过的页面
			for( int i = 0; i < EditPageList.Count; i++ )
				if( !EditPageList[i].Objs.Contains( obj ) )
					EditPageList[i].Objs.Add( obj );
			//更改
			obj.ShowAtOtherPage = true;
			// By this point the object is on every page created so far, and pages created later
			// receive it through GetEditPage.
			MainFrm.UpdCtlElmt();
		}

		/// <summary>
		/// 取消在其它页面显示
		/// </summary>
		/// <param name="obj"></param>
		public static void DelFromOtherPage( PdfObj obj )
		{
			//删除对象
			ShowAtOtherList.Remove( obj );
			//删除在其它页面显示的对象
			for( int i = 0; i < EditPageList.Count; i++ )
				if( EditPageList[i].PageNum != obj.PageIdx && EditPageList[i].Objs.Contains( obj ) )
					EditPageList[i].Objs.Remove( obj );
			//更改
			obj.ShowAtOtherPage = false;

			// Every page except the one at obj.PageIdx has dropped the object, so its own page
			// keeps it. The object list is reloaded so the current page's entries match.
			MainFrm.UpdCtlElmt();
			if( ObjLsCtl != null )
				ObjLsCtl.LoadPage( CurPageIdx );

			// Selection is cleared only while viewing another page, since the object no longer
			// appears there.
			if( CurObj == obj && obj.PageIdx != CurPageIdx )
				CurObj = null;
		}

		/// <summary>
		/// 通过目的地址保存PDF
		/// </summary>
		public static bool SavePDF( string file )
		{
			// Passes the source file path, the destination and both object collections to
			// iTexts.SaveFile, and returns its result.
			return iTexts.SaveFile( CurFile , file , EditPageList , ShowAtOtherList );
		}
		#endregion
	}
	#endregion
}
