/*
 * Wraps a native PDF library behind one static document handle. OpenFile and CloseFile manage the
 * handle, and page queries return zero or an empty size while no document is open. GetPageImg
 * renders a page to a JPEG in the temp folder and loads it as a Bitmap. Exported files act as a
 * cache keyed by resolution and page, so a page already on disk is read back without rendering it
 * again.
 */
using System.IO;
using System.Drawing;
using System.Threading;

namespace PdfEditer
{
	#region PDFs PDFs操作类
	/// <summary>
	/// 操作PDF文档的类
	/// </summary>
	public class PDFs
	{
		/// <summary>
		/// Handle of the open document, where -1 means none is open; every query checks it before
		/// calling the library.
		/// </summary>
		static int docHandle = -1;
		public static int iDPI = 2;//对应Res72*iDPI

		#region 文档操作
		/// <summary>
		/// 打开 PDF 文档
		/// </summary>
		public static void OpenFile( string file )
		{
			if( file != null )
				docHandle = PDFtoX.OpenPDF( file , null );
		}

		/// <summary>
		/// 关闭 PDF 文档
		/// </summary>
		public static void CloseFile()
		{
			if( docHandle != -1 )
			{
				PDFtoX.ClosePDF( docHandle );
				docHandle = -1;
			}
		}

		/// <summary>
		/// 设置smallDPI
		/// </summary>
		/// <param name="smallDPI">smallDPI值</param>
		public static void SetSmallDPI( int smallDPI )
		{
			iDPI = smallDPI;
		}
		#endregion

		#region 获取文档信息
		/// <summary>
		/// 当前文档页数
		/// </summary>
		public static int GetPageCount()
		{
			if( docHandle == -1 )
				return 0;
			return PDFtoX.GetPageNum( docHandle );
		}

		/// <summary>
		/// 得到页大小(点单位)
		/// </summary>
		public static SizeF GetPageSizeF( int page )
		{
			if( docHandle == -1 )
				return new SizeF();

			// Callers pass 0-based indexes but the library takes 1-based page numbers, so index 0
			// becomes page 1.
			page++;
			if( page < 1 || page > GetPageCount() )
				return new SizeF();

			return new SizeF( PDFtoX.GetPageWidth( docHandle , page ) ,
						PDFtoX.GetPageHeight( docHandle , page ) );
		}

		//图像导出锁
		static object imgLock = new object();
		/// <summary>
		/// 取得页面图像
		/// </summary>
		/// <param name="page">页码,从0开始</param>
		/// <param name="resolution">分辩率</param>
		public static Bitmap GetPageImg( int page , int resolution )
		{
			//如果没有文档打开 , 返回空图像,将不引发异常
			if( docHandle == -1 )
				return new Bitmap( 1 , 1 );

			lock( imgLock )
			{
				//本函数的页码从0开始
				page++;
				if( page < 1 || page > GetPageCount() )
					return null;

				//取得文件名
				string tn = "Res" + resolution + "Страница#";
				string fn = Path.Combine( IOs.TempPath , tn );
				// Builds the expected file name with the page zero-padded to four digits. For
				// example, index 4 at 144 dpi gives Res144, then the fixed text, then 0005.jpg.
				if( page < 10 )
					fn += "000";
				else if( page < 100 )
					fn += "00";
				else if( page < 1000 )
					fn += "0";
				fn += page + ".jpg";

				//如果文件已经存在 , 取消导出工作
				if( !File.Exists( fn ) )
					PDFtoX.ExportIMG( docHandle , IOs.TempPath , tn , 2 , resolution , resolution , page , page , null );

				//等待文件存在
				int i = 0;
				// Polls every 100 ms and gives up after 101 failed checks, about ten seconds,
				// returning null.
				while( !File.Exists( fn ) )
				{
					Thread.Sleep( 100 );
					i++;
					if( i > 100 )
						return null;
				}


				//读取导出的图像
				Image img = Image.FromFile( fn );
				// Copying into a new Bitmap and disposing the loaded Image releases the file,
				// which Image.FromFile keeps open for as long as the Image lives.
				Bitmap bmp = new Bitmap( img );
				img.Dispose();

				//返回图像
				return bmp;
			}
		}

		/// <summary>
		/// 取得页面图像
		/// </summary>
		/// <param name="page">页码,从0开始</param>
		public static Bitmap GetPageImg( int page )
		{
			// Clamps iDPI to 1..8, so thumbnails render at 72 to 576 dpi; the default of 2 gives
			// 144.
			if( iDPI > 8 )
				iDPI = 8;
			if( iDPI < 1 )
				iDPI = 1;
			//设置小图质量
			iTexts.changeFV( iDPI );

			//UI画面显示的小图需要高像素。
			return GetPageImg( page , 72 * iDPI );
		}
		#endregion
	}
	#endregion
}
