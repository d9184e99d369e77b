/*
 * Borderless property dialog that lays a ButtonConfigPanel over a full-size titled panel and, when
 * the form loads, calls the static ButtonConfigPanel.ButtonCfg.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using weldaTor.Soft.Utility;

namespace weldaTor.Soft.SuperLaunch2
{
    public class ButtonCfg : System.Windows.Forms.Form
    {
        private weldaTorMomoPanel weldaTorMomoPanel1;
        private ButtonConfigPanel weldaTorButtonCfg1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent has to run first because it sets BackgroundImage, whose top-left
        /// pixel becomes TransparencyKey; the Bitmap cast throws if that resource is not a bitmap.
        /// </summary>
        public ButtonCfg()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();

            //设置半透明图片的颜色为TransparencyKey属性值，
            //那么颜色A所遮盖的地方全部变成透明

            this.TransparencyKey = ((Bitmap)this.BackgroundImage).GetPixel(0, 0);
        }


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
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
            this.weldaTorMomoPanel1 = new weldaTor.Soft.SuperLaunch2.weldaTorMomoPanel();
            this.weldaTorButtonCfg1 = new weldaTor.Soft.SuperLaunch2.ButtonConfigPanel();
            this.SuspendLayout();
            // 
            // weldaTorMomoPanel1
            // 
            this.weldaTorMomoPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.weldaTorMomoPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weldaTorMomoPanel1.IsMaxButton = false;
            this.weldaTorMomoPanel1.Location = new System.Drawing.Point(0, 0);
            this.weldaTorMomoPanel1.Name = "weldaTorMomoPanel1";
            this.weldaTorMomoPanel1.Size = new System.Drawing.Size(403, 223);
            this.weldaTorMomoPanel1.TabIndex = 0;
            this.weldaTorMomoPanel1.Title = "属性";
            this.weldaTorMomoPanel1.TitleImage = null;
            // 
            // weldaTorButtonCfg1
            // 
            this.weldaTorButtonCfg1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.weldaTorButtonCfg1.ImeMode = System.Windows.Forms.ImeMode.On;
            this.weldaTorButtonCfg1.Location = new System.Drawing.Point(3, 37);
            this.weldaTorButtonCfg1.Name = "weldaTorButtonCfg1";
            this.weldaTorButtonCfg1.Size = new System.Drawing.Size(398, 182);
            this.weldaTorButtonCfg1.TabIndex = 6;
            // 
            // ButtonCfg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::weldaTor.Soft.SuperLaunch2.Properties.Resources.NoColor;
            this.ClientSize = new System.Drawing.Size(403, 223);
            this.Controls.Add(this.weldaTorButtonCfg1);
            this.Controls.Add(this.weldaTorMomoPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = global::weldaTor.Soft.SuperLaunch2.Properties.Resources.App;
            this.Name = "ButtonCfg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "属性";
            this.Load += new System.EventHandler(this.ButtonCfg_Load);
            this.ResumeLayout(false);

        }
        private void ButtonCfg_Load(object sender, EventArgs e)
        {
            ButtonConfigPanel.ButtonCfg();
        }



    }
}
