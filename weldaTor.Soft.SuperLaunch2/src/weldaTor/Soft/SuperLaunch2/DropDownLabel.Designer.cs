using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using weldaTor.Soft.Utility;

namespace weldaTor.Soft.SuperLaunch2
{
    public partial class DropDownLabel:Label
    {
        private System.ComponentModel.IContainer components = null;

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
            this.SuspendLayout();
            // 
            // DropDownLabel
            // 
            this.Name = "weldaTorLabel";
            this.Size = new System.Drawing.Size(12, 12);
            this.ResumeLayout(false);
        }
    }
}
