/*
 * Extends ListView so that horizontal and vertical scrolling raise HScroll and VScroll events. It
 * does this by inspecting window messages in WndProc before normal processing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace PdfEditer
{
    public class ListViewEx : ListView
    {
        #region Events Region 
        public event EventHandler HScroll;
        public event EventHandler VScroll;
        #endregion
        #region Constructors Region 
        public ListViewEx() : base()
        {
            InitializeComponent();
        }
        #endregion

        #region Protected Overridden Functions 
        /// <summary>
        /// The event fires before base processing, so a handler sees the list in its pre-scroll
        /// position. The message is always passed on, so scrolling itself is unchanged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 276) //WM_HSCROLL 
                OnHScroll(this, new EventArgs());
            else if (m.Msg == 277) // WM_VSCROLL 
                OnVScroll(this, new EventArgs());

            base.WndProc(ref m);
        }
        protected virtual void OnHScroll(object sender, EventArgs e)
        {
            if (HScroll != null)
                HScroll(this, e);
        }
        protected virtual void OnVScroll(object sender, EventArgs e)
        {
            if (VScroll != null)
                VScroll(this, e);
        }
        #endregion
        /// <summary>
        /// Releases the designer container created in InitializeComponent before the base ListView
        /// is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }

}
