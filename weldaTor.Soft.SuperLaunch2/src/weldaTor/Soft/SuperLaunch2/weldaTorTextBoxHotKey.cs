/*
 * A read-only text box that records a global hotkey. Each key press turns the main key and the
 * Shift/Control/Alt state into display text and writes both codes, as decimal byte strings, to
 * TabBtnUtility.MAINKEY and MODIFIERKEY. OnCreateControl reads those same stored values back to
 * build the starting text, which it keeps as oldText. Any later key event whose text differs from
 * oldText sets TabBtnUtility.CfgIsChange and raises EventCollection.ConfigIsChange. PrintScreen is
 * taken in OnKeyUp rather than OnKeyDown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using weldaTor.Soft.Utility;
using weldaTor.Soft.Model;
using weldaTor.Soft.SQLServerDAL;

namespace weldaTor.Soft.SuperLaunch2
{
    /// <summary>
    /// 系统全局热键设置
    /// </summary>
    public class weldaTorTextBoxHotKey : DevComponents.DotNetBar.Controls.TextBoxX
    {
        #region 成员变量声明
        /// <summary>
        /// 主键
        /// </summary>
        private Keys kMain;
        /// <summary>
        /// 辅助键
        /// </summary>
        private WinHotKey.ModifierKeys kModifier;
        /// <summary>
        /// 原始按钮字符
        /// </summary>
        private string oldText;
        /// <summary>
        /// components
        /// </summary>
        private System.ComponentModel.IContainer components=null;
        #endregion

        #region 构造函数
        /// <summary>
        /// Only the size and ReadOnly are set, so typed characters are not inserted and the text
        /// changes only through the overrides below.
        /// </summary>
        public weldaTorTextBoxHotKey()
        {
            InitializeComponent();
        }
        #endregion

        #region 成员方法
        /// <summary>
        /// 是否过滤按键
        /// </summary>
        /// <param name="KeyCode"></param>
        /// <returns></returns>
        private bool IsFilterKey(Keys KeyCode)
        {
            // Back, Tab, Return, Shift, Control, Alt (Keys.Menu) and Escape are not accepted as
            // the main key. Pressing Ctrl alone therefore gives main key None with modifier
            // Control.
            Keys[] NoShow = new Keys[7]{
				Keys.Back,
			    Keys.Tab,
				Keys.Return,
				Keys.ShiftKey,
				Keys.ControlKey,
				Keys.Menu,
				Keys.Escape};
            foreach (Keys k in NoShow)
            {
                if (KeyCode == k) return true;
            }
            return false;
        }
        /// <summary>
        /// 转换“辅助键”格式
        /// </summary>
        /// <param name="modifierKeys"></param>
        /// <returns></returns>
        private WinHotKey.ModifierKeys TransferModifierKeys(Keys modifierKeys)
        {
            // KeyEventArgs.Modifiers keeps Shift, Control and Alt in bits 16 to 18, so dividing by
            // 0x10000 gives an index from 0 to 7 (Shift=1, Control=2, Alt=4). The table reverses
            // that bit order: Shift becomes 4 and Alt becomes 1. For example, Ctrl+Shift is
            // 0x30000, which is index 3 and maps to 6.
            short[] KeyMapping = new short[8] { 0, 4, 2, 6, 1, 5, 3, 7 };
            return (WinHotKey.ModifierKeys)KeyMapping[((int)modifierKeys) / 0x10000];
        }
        /// <summary>
        /// 删除组件
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 组建初始化
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(133, 18);
            this.ReadOnly = true;
        }

        /// <summary>
        /// 按键响应
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            //获取按键信息
            kMain = IsFilterKey(e.KeyCode) ? Keys.None : e.KeyCode;
            kModifier = TransferModifierKeys(e.Modifiers);

            // Where the modifier's name lists several values, ToString separates them with commas,
            // and these are turned into plus signs. "None" means no modifier, and then only the
            // key name is shown.
            string sModifier = kModifier.ToString().Replace(",", "+");
            if (sModifier == "None")
            {
                this.Text =StringUtility.KeyString(kMain.ToString());
            }
            else
            {
                this.Text = sModifier + " + " + StringUtility.KeyString(kMain.ToString());
            }
            
            this.SelectionStart = this.Text.Length;
            //配置文件信息设置,保存用
            TabBtnUtility.MODIFIERKEY = ((byte)kModifier).ToString();
            // Stored as decimal byte strings, which is the form OnCreateControl reads back. For
            // example, Ctrl+A stores MODIFIERKEY "2" and MAINKEY "65".
            TabBtnUtility.MAINKEY = ((byte)kMain).ToString();

            // Marked handled so the base control does not process the key further.
            e.Handled = true;
            //是否改变设置
            if (oldText != this.Text)
            {
                // oldText is set only in OnCreateControl, so this compares against the text shown
                // at creation, not against the previous key press.
                TabBtnUtility.CfgIsChange = true;
                EventCollection.ConfigIsChange();
            }
            //内存回收
            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// 按键松开响应
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // PrintScreen is stored with no modifier, whatever else is held down. Its text keeps
            // the "None + " prefix, unlike the OnKeyDown format.
            if (e.KeyCode == Keys.Snapshot)
            {
                kMain = Keys.Snapshot;
                kModifier = WinHotKey.ModifierKeys.None;

                this.Text = "None" + " + " + "PrintScreen";
                this.SelectionStart = this.Text.Length;
                //配置文件信息设置,保存用
                TabBtnUtility.MODIFIERKEY = ((byte)kModifier).ToString();
                TabBtnUtility.MAINKEY = ((byte)kMain).ToString();
            }
            //是否改变设置
            if (oldText != this.Text)
            {
                // This check runs on every key release, not only for PrintScreen, so the change
                // event can be raised again for a combination already reported in OnKeyDown.
                TabBtnUtility.CfgIsChange = true;
                EventCollection.ConfigIsChange();
            }

            //内存回收
            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// 控件初始化
        /// </summary>
        protected override void OnCreateControl()
        {
            // Convert.ToByte reads a null string as 0 (Keys.None for the main key) and throws on
            // non-numeric text, so the stored values must be decimal numbers from 0 to 255.
            string sModifier = ((WinHotKey.ModifierKeys)Convert.ToByte(TabBtnUtility.MODIFIERKEY)).ToString().Replace(",", "+");
            string sKey = ((Keys)Convert.ToByte(TabBtnUtility.MAINKEY)).ToString();
            this.Text = sModifier + " + " + sKey;
            // Uses the same "None" rule as OnKeyDown, so pressing the stored combination again
            // reproduces oldText and does not count as a change.
            if (sModifier == "None")
            {
                this.Text =StringUtility.KeyString(sKey);
            }
            else
            {
                this.Text = sModifier + " + " + StringUtility.KeyString(sKey);
            }
            //原始字符
            oldText = this.Text;
            //内存回收
            WinDll.MinWorkingSet();
        }
        #endregion
    }
}
