/*
 * A text-entry dialog. The caller sets UserText before showing it, and Load copies that into the
 * rich text box. OK copies the edited text back and closes with DialogResult.OK, while Cancel
 * closes without touching UserText.
 */
using System;
using System.Windows.Forms;

namespace PdfEditer
{
	#region TextDlg
	/// <summary>
	/// 添加文字窗口
	/// </summary>
	public class TextDlg : Form
	{
		public string UserText = "";
		public TextDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region 事件处理方法
		private void TextDlg_Load( object sender , EventArgs e )
		{
			// A null UserText leaves the box at the empty text set in InitializeComponent.
			if( UserText != null )
				rtbText.Text = UserText;
		}

		private void btOk_Click( object sender , System.EventArgs e )
		{
			//记录信息
			UserText = rtbText.Text;
			//退出
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// UserText keeps its earlier value here, so callers must check DialogResult before reading
		/// it.
		/// </summary>
		private void btCancel_Click( object sender , System.EventArgs e )
		{
			//退出
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RichTextBox rtbText;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.rtbText = new System.Windows.Forms.RichTextBox();
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// rtbText
			// 
			this.rtbText.Dock = DockStyle.Top;
			this.rtbText.Location = new System.Drawing.Point(0, 0);
			this.rtbText.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.rtbText.Name = "rtbText";
			this.rtbText.Size = new System.Drawing.Size(465, 309);
			this.rtbText.TabIndex = 0;
			this.rtbText.Text = "";
			// 
			// btOk
			// 
			this.btOk.Location = new System.Drawing.Point(78, 319);
			this.btOk.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(87, 31);
			this.btOk.TabIndex = 1;
			this.btOk.Text = "OK";
			this.btOk.UseVisualStyleBackColor = true;
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.Location = new System.Drawing.Point(288, 319);
			this.btCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(87, 31);
			this.btCancel.TabIndex = 2;
			this.btCancel.Text = "Отмена";
			this.btCancel.UseVisualStyleBackColor = true;
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// TextDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(465, 365);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOk);
			this.Controls.Add(this.rtbText);
			this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TextDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Пожалуйста, введите текст";
			this.Load += new System.EventHandler(this.TextDlg_Load);
			this.ResumeLayout(false);
			ldr.c.load_resources(this);

		}
		#endregion
	}
	#endregion
}
