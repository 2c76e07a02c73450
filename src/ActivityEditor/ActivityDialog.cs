using System;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using Validation;

namespace ActivityEditor
{
	/// <summary>
	/// What the activity editors share, in the general editor's layout: a 常规 tab with the name, the
	/// description (written to the activity as it is typed) and the editor's own field below them,
	/// OK and Cancel. OK refuses an empty name and another activity's name, lets the editor
	/// store its fields, then renames the activity and closes.
	/// </summary>
	internal abstract class ActivityDialog<T> : ZENSANIA.Windows.UI.Data.Form where T : Activity
	{
		protected readonly TabControl tabControl = new TabControl();

		protected readonly TabPage generalTabPage = new TabPage();

		protected readonly TextBox nameTextBox = new TextBox();

		protected readonly TextBox descriptionTextBox = new TextBox();

		protected readonly Button okButton = new Button();

		protected readonly Button cancelButton = new Button();

		private readonly int labelWidth;

		private int rows;

		private string originalName;

		private T activity;

		/// <param name="labelWidth">The width of the row labels; the fields start after it.</param>
		/// <param name="field">The editor's own field (sized by the editor), under the description.</param>
		protected ActivityDialog(string name, string title, int labelWidth, string fieldLabel, Control field)
		{
			this.labelWidth = labelWidth;
			base.SuspendLayout();
			tabControl.Controls.Add(generalTabPage);
			tabControl.Location = new Point(12, 13);
			tabControl.Name = "tabControl";
			tabControl.Size = new Size(458, 312);
			tabControl.TabIndex = 0;
			generalTabPage.Name = "generalTabPage";
			generalTabPage.Padding = new Padding(3);
			generalTabPage.Text = "常规";
			generalTabPage.UseVisualStyleBackColor = true;
			nameTextBox.Name = "nameTextBox";
			nameTextBox.Size = new Size(443 - labelWidth - 8, 21);
			AddRow("名称(&N)：", nameTextBox);
			descriptionTextBox.Name = "descriptionTextBox";
			descriptionTextBox.Size = nameTextBox.Size;
			descriptionTextBox.TextChanged += delegate { activity.Description = descriptionTextBox.Text; };
			AddRow("描述(&D)：", descriptionTextBox);
			AddRow(fieldLabel, field);
			okButton.Location = new Point(292, 331);
			okButton.Name = "okButton";
			okButton.Size = new Size(75, 24);
			okButton.TabIndex = 1;
			okButton.Text = "确定(&O)";
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += new EventHandler(OnOkButtonClick);
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(391, 331);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new Size(75, 24);
			cancelButton.TabIndex = 2;
			cancelButton.Text = "取消(&C)";
			cancelButton.UseVisualStyleBackColor = true;
			AutoScaleDimensions = new SizeF(6f, 12f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cancelButton;
			base.ClientSize = new Size(476, 362);
			base.Controls.Add(cancelButton);
			base.Controls.Add(okButton);
			base.Controls.Add(tabControl);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = name;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = title;
			base.ResumeLayout(false);
		}

		private void AddRow(string label, Control field)
		{
			int top = 24 + 41 * rows;
			field.Location = new Point(labelWidth + 8, top);
			field.TabIndex = 17 + 2 * rows;
			generalTabPage.Controls.Add(field);
			generalTabPage.Controls.Add(new Label { AutoSize = true, Location = new Point(10, top + 4), Size = new Size(labelWidth, 12), TabIndex = 16 + 2 * rows, Text = label, TextAlign = ContentAlignment.MiddleLeft });
			rows++;
		}

		public T GetActivity()
		{
			return activity;
		}

		/// <summary>
		/// Shows the activity's name and description; false for null, which leaves the boxes as
		/// they were.
		/// </summary>
		protected bool ShowActivity(T value)
		{
			this.activity = value;
			if (value == null)
				return false;
			this.originalName = value.Name;
			this.nameTextBox.Text = value.Name;
			this.descriptionTextBox.Text = value.Description;
			return true;
		}

		/// <summary>
		/// Whether the trimmed name differs from the name the activity had when it was shown.
		/// </summary>
		public bool HasNameChanged()
		{
			return this.originalName != this.nameTextBox.Text.Trim();
		}

		/// <summary>
		/// Stores the editor's own fields on the activity, the accepted name given; false keeps the
		/// dialog open.
		/// </summary>
		protected abstract bool StoreFields(string name);

		private void OnOkButtonClick(object sender, EventArgs e)
		{
			string text = this.nameTextBox.Text.Trim();
			bool empty = text == string.Empty;
			if (empty || (originalName != text && !AdvUtil.IsActivityNameUnique(text)))
			{
				MessageBox.Show(this, empty ? "名称不允许为空。" : string.Format("名称 [{0}] 已经存在。", text), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.tabControl.SelectedIndex = 0;
				if (!empty)
					this.nameTextBox.SelectAll();
				this.nameTextBox.Focus();
				return;
			}
			if (!StoreFields(text))
				return;
			GetActivity().Name = text;
			base.DialogResult = DialogResult.OK;
			base.Close();
		}
	}
}
