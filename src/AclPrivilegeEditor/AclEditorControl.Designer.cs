using System;
using System.Collections.Generic;

namespace AclPrivilegeEditor
{
	partial class AclEditorControl
	{
		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.removePrivilegerBt = new System.Windows.Forms.Button();
			this.aclControl = new System.Windows.Forms.ListView();
			this.classCH = new System.Windows.Forms.ColumnHeader();
			this.privilegerCH = new System.Windows.Forms.ColumnHeader();
			this.addPrivilegerBt = new System.Windows.Forms.Button();
			this.flatLabel1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// removePrivilegerBt
			// 
			this.removePrivilegerBt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.removePrivilegerBt.Enabled = false;
			this.removePrivilegerBt.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.removePrivilegerBt.Location = new System.Drawing.Point(449, 280);
			this.removePrivilegerBt.Name = "removePrivilegerBt";
			this.removePrivilegerBt.Size = new System.Drawing.Size(75, 23);
			this.removePrivilegerBt.TabIndex = 11;
			this.removePrivilegerBt.Text = "Исключить";
			this.removePrivilegerBt.Click += new System.EventHandler(this.removeBt_Click);
			// 
			// aclControl
			// 
			this.aclControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.aclControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.classCH,
            this.privilegerCH});
			this.aclControl.FullRowSelect = true;
			this.aclControl.HideSelection = false;
			this.aclControl.Location = new System.Drawing.Point(6, 31);
			this.aclControl.MultiSelect = false;
			this.aclControl.Name = "aclControl";
			this.aclControl.Size = new System.Drawing.Size(518, 242);
			this.aclControl.TabIndex = 9;
			this.aclControl.UseCompatibleStateImageBehavior = false;
			this.aclControl.View = System.Windows.Forms.View.Details;
			this.aclControl.SelectedIndexChanged += new System.EventHandler(this.aclControl_SelectedIndexChanged);
			// 
			// classCH
			// 
			this.classCH.Text = "Роль";
			this.classCH.Width = 340;
			// 
			// privilegerCH
			// 
			this.privilegerCH.Text = "Привилегии";
			this.privilegerCH.Width = 0;
			// 
			// addPrivilegerBt
			// 
			this.addPrivilegerBt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.addPrivilegerBt.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addPrivilegerBt.Location = new System.Drawing.Point(361, 280);
			this.addPrivilegerBt.Name = "addPrivilegerBt";
			this.addPrivilegerBt.Size = new System.Drawing.Size(75, 23);
			this.addPrivilegerBt.TabIndex = 10;
			this.addPrivilegerBt.Text = "Включить";
			this.addPrivilegerBt.Click += new System.EventHandler(this.addBt1_Click);
			// 
			// flatLabel1
			// 
			this.flatLabel1.Location = new System.Drawing.Point(6, 7);
			this.flatLabel1.Name = "flatLabel1";
			this.flatLabel1.Size = new System.Drawing.Size(152, 23);
			this.flatLabel1.TabIndex = 8;
			this.flatLabel1.Text = "Привилегии на объект администрирования:";
			this.flatLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ACLFiller
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.removePrivilegerBt);
			this.Controls.Add(this.addPrivilegerBt);
			this.Controls.Add(this.aclControl);
			this.Controls.Add(this.flatLabel1);
			this.Name = "ACLFiller";
			this.Size = new System.Drawing.Size(530, 310);
			this.ResumeLayout(false);

		}

        #endregion

        private System.Windows.Forms.Button removePrivilegerBt;
        private System.Windows.Forms.ListView aclControl;
        private System.Windows.Forms.ColumnHeader classCH;
        private System.Windows.Forms.ColumnHeader privilegerCH;
        private System.Windows.Forms.Button addPrivilegerBt;
        private System.Windows.Forms.Label flatLabel1;
	}
}
