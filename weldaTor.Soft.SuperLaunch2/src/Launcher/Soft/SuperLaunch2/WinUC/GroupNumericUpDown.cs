/*
 * A NumericUpDown whose arrow buttons drive either a list of group items or the config-changed
 * flag, chosen by IsGroup. Each override steps Value through the base class first, then makes the
 * matching EventCollection call with the new value, and shows and logs any exception instead of
 * letting it escape.
 */
using System;
using System.Windows.Forms;
using weldaTor.Soft.Utility;

namespace Launcher.Soft.SuperLaunch2.WinUC
{
    public class GroupNumericUpDown:NumericUpDown
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Selects the branch in both overrides: true sends item add and delete events, false marks
        /// the configuration changed.
        /// </summary>
        private bool _IsGroup;
        public bool IsGroup { get { return _IsGroup; } set { _IsGroup = value; } }

        public GroupNumericUpDown()
        {
            InitializeComponent();
        }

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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        
        public override void DownButton()
        {
            try
            {
                // A Value of exactly 1 ends the press before stepping, so no delete event is
                // raised for going below 1.
                if (Value == 1)
                {
                    return;
                }

                base.DownButton();

                // Value is read after the base step, so from 3 with an Increment of 1
                // ListViewDelItem gets 2. A value at or below zero after the step takes the
                // config-changed branch even in group mode.
                if (IsGroup && Value > 0)
                {
                    EventCollection.ListViewDelItem(Convert.ToInt32(Value));
                }
                else
                {
                    TabBtnUtility.CfgIsChange = true;
                    EventCollection.ConfigIsChange();

                }


                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Mirror of DownButton: Maximum is the highest value the up button allows. In group mode
        /// an item is added for the new value; otherwise the config is marked changed.
        /// </summary>
        public override void UpButton()
        {
            try
            {
                if (Value == this.Maximum)
                {
                    return;
                }
                base.UpButton();

                if (IsGroup)
                {
                    EventCollection.ListViewNewItem(Convert.ToInt32(Value));
                }
                else
                {
                    TabBtnUtility.CfgIsChange = true;
                    EventCollection.ConfigIsChange();
                }

                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
    }
}
