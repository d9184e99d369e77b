using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using weldaTor.Soft.Model;
using weldaTor.Soft.Utility;
using weldaTor.Soft.SQLServerDAL;


namespace weldaTor.Soft.SuperLaunch2
{
    public partial class weldaTorButton : DevComponents.DotNetBar.ButtonX
    {
        private weldaTor.Soft.SuperLaunch2.ButtonContextMenu weldaTorBtnCMS1;
        private ToolTip toolTip2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.weldaTorBtnCMS1 = new weldaTor.Soft.SuperLaunch2.ButtonContextMenu();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // weldaTorBtnCMS1
            // 
            this.weldaTorBtnCMS1.FileName = null;
            this.weldaTorBtnCMS1.FilePath = null;
            this.weldaTorBtnCMS1.Name = "weldaTorBtnCMS";
            this.weldaTorBtnCMS1.Size = new System.Drawing.Size(165, 220);
            // 
            // weldaTorButton
            // 
            this.AllowDrop = true;
            this.ContextMenuStrip = this.weldaTorBtnCMS1;
            this.Size = new System.Drawing.Size(36, 36);
            this.ResumeLayout(false);

        }
    }
}
