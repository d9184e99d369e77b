/*
 * Label that switches between shared images by mode. With DropDown set, mouse enter and leave swap
 * a hover image and a plain drop-down image; without it, each click flips between two top images,
 * with TopButton recording which one is shown.
 */
using System;
using System.Windows.Forms;
using weldaTor.Soft.Utility;
using System.Drawing;

namespace weldaTor.Soft.SuperLaunch2
{
    public partial class DropDownLabel:Label
    {
        /// <summary>
        /// Read at every mouse event, so changing it takes effect on the next enter, leave or
        /// click.
        /// </summary>
        private bool _dropDown;
        public bool DropDown { get { return _dropDown; } set { _dropDown = value; } }
        /// <summary>
        /// False means the next click shows _top2 and sets it true; true means the next click shows
        /// _top1 and sets it false.
        /// </summary>
        private bool _topButton = false;
        protected bool TopButton { get { return _topButton; } set { _topButton = value; } }

        private ToolTip toolTip1 = new ToolTip();

        /// <summary>
        /// Each read of a resource makes a new bitmap, so every image is read once and shared.
        /// </summary>
        private static readonly Image _top1 = Properties.Resources.top1;
        private static readonly Image _top2 = Properties.Resources.top2;
        private static readonly Image _dropbg = Properties.Resources.dropbg;
        private static readonly Image _dropbgHoner = Properties.Resources.dropbgHoner;

        public DropDownLabel()
        {
            InitializeComponent();
        }

        private void ShowImgBG()
        {
            if (this.DropDown)
            {
                this.Image = _dropbg;
            }
        }

        private void ShowImgEnter()
        {
            if (this.DropDown)
            {
                this.Image = _dropbgHoner;

            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            ShowImgEnter();
            WinDll.MinWorkingSet();
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Clicks in drop-down mode change no image here.
            if (!this.DropDown)
            {
                if (!TopButton)
                {
                    this.Image = _top2;
                    TopButton = true;
                }
                else
                {
                    this.Image = _top1;
                    TopButton = false;
                }
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            ShowImgBG();
            WinDll.MinWorkingSet();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// The getter ignores what the setter stored and returns _top1 or _dropbg according to
        /// DropDown; the setter still passes the value to the base class.
        /// </summary>
        public override Image BackgroundImage
        {
            get
            {
                if (!this.DropDown)
                {
                    return _top1;
                }
                else
                {
                    return _dropbg;
                }
            }
            set
            {
                base.BackgroundImage = value;
            }
        }
        /// <summary>
        /// Applies the plain drop-down image when DropDown is set and leaves the image alone
        /// otherwise.
        /// </summary>
        private void weldaTorLabel_Load(object sender, EventArgs e)
        {
            ShowImgBG();
            WinDll.MinWorkingSet();
        }
    }
}
