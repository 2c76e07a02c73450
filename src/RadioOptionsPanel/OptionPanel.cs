/*
 * A user control offers five mutually exclusive radio-button choices and converts between the
 * checked button and an integer code from 0 to 4. SelectedIndex reads the code and ApplySelection
 * sets it. All five buttons sit in the same container, so checking one unchecks the others, and
 * the two calls round-trip for values 0 through 4.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RadioOptionsPanel
{
    /// <summary>
    /// 复选审批任务的参与者方式控件
    /// </summary>
    internal class OptionPanel : UserControl
    {
        #region Fields

        private IContainer components = null;
        private RadioButton rbParticipatorAll;
        private RadioButton rbParticipatorOne;
        private RadioButton rbParticipatorAll_Check;
        private RadioButton rbParticipatorOne_Check;
        private RadioButton rbAllotAll;

        #endregion Fields

        #region Properties

        private string condition;

        /// <summary>
        /// 获取参与者方式
        /// </summary>
        public int SelectedIndex()
        {
            // The buttons are tested in order. If none of the first four is checked, the method
            // returns 4, whether or not rbAllotAll itself is checked.
            if (rbParticipatorAll.Checked)
                return 0;
            else if (rbParticipatorOne.Checked)
                return 1;
            else if (rbParticipatorAll_Check.Checked)
                return 2;
            else if (rbParticipatorOne_Check.Checked)
                return 3;
            else
                return 4;
        }

        public void ApplySelection(int value)
        {
            // Any value outside 0 to 3, such as -1 or 7, checks rbAllotAll, so a later
            // SelectedIndex call returns 4 rather than the value passed in.
            switch (value)
            {
                case 0:
                    rbParticipatorAll.Checked = true;
                    break;
                case 1:
                    rbParticipatorOne.Checked = true;
                    break;
                case 2:
                    rbParticipatorAll_Check.Checked = true;
                    break;
                case 3:
                    rbParticipatorOne_Check.Checked = true;
                    break;
                default:
                    rbAllotAll.Checked = true;
                    break;
            }
        }
        #endregion Properties

        #region Constructors

        public OptionPanel()
        {
            // InitializeComponent checks rbParticipatorAll, so a new panel reports index 0 until
            // ApplySelection is called.
            InitializeComponent();

            this.condition = string.Empty;
        }

        #endregion Constructors

        #region Methods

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
            this.rbParticipatorAll = new System.Windows.Forms.RadioButton();
            this.rbParticipatorOne = new System.Windows.Forms.RadioButton();
            this.rbParticipatorAll_Check = new System.Windows.Forms.RadioButton();
            this.rbParticipatorOne_Check = new System.Windows.Forms.RadioButton();
            this.rbAllotAll = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rbParticipatorAll
            // 
            this.rbParticipatorAll.AutoSize = true;
            this.rbParticipatorAll.Checked = true;
            this.rbParticipatorAll.Location = new System.Drawing.Point(16, 26);
            this.rbParticipatorAll.Name = "rbParticipatorAll";
            this.rbParticipatorAll.Size = new System.Drawing.Size(95, 16);
            this.rbParticipatorAll.TabIndex = 0;
            this.rbParticipatorAll.TabStop = true;
            this.rbParticipatorAll.Text = "全部同意";
            this.rbParticipatorAll.UseVisualStyleBackColor = true;
            // 
            // rbParticipatorOne
            // 
            this.rbParticipatorOne.AutoSize = true;
            this.rbParticipatorOne.Location = new System.Drawing.Point(16, 60);
            this.rbParticipatorOne.Name = "rbParticipatorOne";
            this.rbParticipatorOne.Size = new System.Drawing.Size(95, 16);
            this.rbParticipatorOne.TabIndex = 1;
            this.rbParticipatorOne.Text = "任意同意";
            this.rbParticipatorOne.UseVisualStyleBackColor = true;
            // 
            // rbParticipatorAll_Check
            // 
            this.rbParticipatorAll_Check.AutoSize = true;
            this.rbParticipatorAll_Check.Location = new System.Drawing.Point(16, 94);
            this.rbParticipatorAll_Check.Name = "rbParticipatorAll_Check";
            this.rbParticipatorAll_Check.Size = new System.Drawing.Size(143, 16);
            this.rbParticipatorAll_Check.TabIndex = 2;
            this.rbParticipatorAll_Check.Text = "全部同意 + 检查条件";
            this.rbParticipatorAll_Check.UseVisualStyleBackColor = true;
            // 
            // rbParticipatorOne_Check
            // 
            this.rbParticipatorOne_Check.AutoSize = true;
            this.rbParticipatorOne_Check.Location = new System.Drawing.Point(16, 128);
            this.rbParticipatorOne_Check.Name = "rbParticipatorOne_Check";
            this.rbParticipatorOne_Check.Size = new System.Drawing.Size(149, 16);
            this.rbParticipatorOne_Check.TabIndex = 3;
            this.rbParticipatorOne_Check.Text = "任意同意 + 检查条件";
            this.rbParticipatorOne_Check.UseVisualStyleBackColor = true;
            // 
            // rbAllotAll
            // 
            this.rbAllotAll.AutoSize = true;
            this.rbAllotAll.Location = new System.Drawing.Point(16, 162);
            this.rbAllotAll.Name = "rbAllotAll";
            this.rbAllotAll.Size = new System.Drawing.Size(149, 16);
            this.rbAllotAll.TabIndex = 4;
            this.rbAllotAll.Text = "同意逐一分配（顺签）";
            this.rbAllotAll.UseVisualStyleBackColor = true;
            // 
            // 复选审批框
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbAllotAll);
            this.Controls.Add(this.rbParticipatorOne_Check);
            this.Controls.Add(this.rbParticipatorAll_Check);
            this.Controls.Add(this.rbParticipatorOne);
            this.Controls.Add(this.rbParticipatorAll);
            this.Name = "复选审批框";
            this.Size = new System.Drawing.Size(530, 310);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion Methods
    }
}
