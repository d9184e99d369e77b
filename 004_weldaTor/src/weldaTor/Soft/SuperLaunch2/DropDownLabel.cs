using System;
using System.Windows.Forms;
using weldaTor.Soft.Utility;
using System.Drawing;

namespace weldaTor.Soft.SuperLaunch2
{
    public partial class DropDownLabel:Label
    {
        private bool _dropDown;
        public bool DropDown { get { return _dropDown; } set { _dropDown = value; } }
        private bool _topButton = false;
        protected bool TopButton { get { return _topButton; } set { _topButton = value; } }

        private ToolTip toolTip1 = new ToolTip();

        public DropDownLabel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Images switch only in drop-down mode; the other mode swaps pinned images on click.
        /// </summary>
        private void ShowImgBG()
        {
            if (this.DropDown)
            {
                this.Image = Properties.Resources.dropbg;
            }
        }

        private void ShowImgEnter()
        {
            if (this.DropDown)
            {
                this.Image = Properties.Resources.dropbgHoner;

            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            ShowImgEnter();
            WinDll.MinWorkingSet();
        }
        /// <summary>
        /// Outside drop-down mode each click toggles between top2 and top1, and TopButton records
        /// the state.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!this.DropDown)
            {
                if (!TopButton)
                {
                    this.Image = Properties.Resources.top2;
                    TopButton = true;
                }
                else
                {
                    this.Image = Properties.Resources.top1;
                    TopButton = false;
                }
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            ShowImgBG();
            WinDll.MinWorkingSet();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// The getter ignores any assigned value and always returns the resource for the current
        /// mode.
        /// </summary>
        public override Image BackgroundImage
        {
            get
            {
                if (!this.DropDown)
                {
                    return Properties.Resources.top1;
                }
                else
                {
                    return Properties.Resources.dropbg;
                }
            }
            set
            {
                base.BackgroundImage = value;
            }
        }
        private void weldaTorLabel_Load(object sender, EventArgs e)
        {
            ShowImgBG();
            WinDll.MinWorkingSet();
        }
    }
}
