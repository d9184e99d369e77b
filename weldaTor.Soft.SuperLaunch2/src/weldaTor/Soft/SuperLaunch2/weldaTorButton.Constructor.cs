/*
 * Builds the button's designer parts and subscribes it to the shared EventCollection.OnButtonDel
 * event, so every button created receives each delete notification.
 */
using System;
using System.Windows.Forms;
using weldaTor.Soft.Model;
using weldaTor.Soft.Utility;
using weldaTor.Soft.SQLServerDAL;
using System.ComponentModel;

namespace weldaTor.Soft.SuperLaunch2
{
    public partial class weldaTorButton : DevComponents.DotNetBar.ButtonX
    {
        private IContainer components = null;

        public weldaTorButton()
        {
            InitializeComponent();
            EventCollection.OnButtonDel += new EventHandler(EventCollection_OnButtonDel);
        }

        
    }
}
