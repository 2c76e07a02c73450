/*
 * A modal dialog for picking a WFDefine record. Typing non-empty text in the search box, or
 * pressing Return in it, lists the records whose Name or Module starts with that text in the grid.
 * Picking a row enables the select button. Clicking it closes the dialog with OK, after which the
 * caller reads GetSelectedDefinition. The cancel button, registered as CancelButton, closes it
 * with Cancel.
 */
using ZENSANIA.BPM.Entities;
using ZENSANIA.Data.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WorkflowSearchUi
{
	internal class WorkflowSearchForm : Form
	{
		/// <summary>
		/// Returns the WFDefine bound to the grid's current row. btnOk_Click closes with OK only
		/// when a current row exists.
		/// </summary>
		public WFDefine GetSelectedDefinition()
		{
			return dgList.CurrentRow.DataBoundItem as WFDefine;
		}

		public WorkflowSearchForm()
		{
			InitializeComponent();
		}

		private void LoadData()
		{
			// The filter tests Module but the projection does not copy it, so the listed objects
			// carry only the fields assigned here.
			dgList.DataSource = (from f in new DataEntityQuery<WFDefine>()
			where f.Name.StartsWith(this.txtSearch.Text) || f.Module.StartsWith(this.txtSearch.Text)
			select new WFDefine
			{
				FlowID = f.FlowID,
				Name = f.Name,
				Desctiption = f.Desctiption,
				Creator = f.Creator,
				FCTime = f.FCTime,
				Modifier = f.Modifier,
				LMTime = f.LMTime,
				Publisher = f.Publisher,
				PublishTime = f.PublishTime,
				IsPublish = f.IsPublish,
				StartTime = f.StartTime,
				EndTime = f.EndTime,
				InitialState = f.InitialState,
				CompletedState = f.CompletedState
			}).ToList<WFDefine>();
			// A reload replaces the rows and the grid selects the first by itself, so that
			// selection is cleared: a click on a row enables the select button again.
			dgList.ClearSelection();
			selectButton.Enabled = false;
		}

		private void GetFlow_KeyDown(object sender, KeyEventArgs e)
		{
			// Return reloads even when the box is empty.
			if (e.KeyCode == Keys.Return)
			{
				LoadData();
			}
		}

		private void txtSearch_TextChanged(object sender, EventArgs e)
		{
			// Clearing the box skips the reload, so the previous rows stay listed.
			if (txtSearch.Text.Length > 0)
			{
				LoadData();
			}
		}

		private void GetFlow_SelectionChanged(object sender, EventArgs e)
		{
			selectButton.Enabled = (dgList.CurrentRow != null);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (this.dgList.CurrentRow == null)
			{
				return;
			}
			// Setting OK before closing is what a ShowDialog caller sees as the result.
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
			this.topPanel = new Panel();
			this.searchButton = new Button();
			this.txtSearch = new TextBox();
			this.clearButton = new Button();
			this.selectButton = new Button();
			this.cancelButton = new Button();
			this.titleLabel = new Label();
			this.headerLabel = new Label();
			this.gridPanel = new Panel();
			this.dgList = new DataGridView();
			this.bsList = new BindingSource(this.components);
			this.Modifier = new DataGridViewTextBoxColumn();
			this.Publisher = new DataGridViewTextBoxColumn();
			this.PublishTime = new DataGridViewTextBoxColumn();
			this.LMTime = new DataGridViewTextBoxColumn();
			this.InitialState = new DataGridViewTextBoxColumn();
			this.IsPublish = new DataGridViewTextBoxColumn();
			this.FlowName = new DataGridViewTextBoxColumn();
			this.Creator = new DataGridViewTextBoxColumn();
			this.StartTime = new DataGridViewTextBoxColumn();
			this.EndTime = new DataGridViewTextBoxColumn();
			this.Desctiption = new DataGridViewTextBoxColumn();
			this.FlowID = new DataGridViewTextBoxColumn();
			this.topPanel.SuspendLayout();
			this.gridPanel.SuspendLayout();
			((ISupportInitialize)this.dgList).BeginInit();
			((ISupportInitialize)this.bsList).BeginInit();
			base.SuspendLayout();
			this.topPanel.BackColor = Color.FromArgb(224, 224, 224);
			this.topPanel.BorderStyle = BorderStyle.Fixed3D;
			this.topPanel.Controls.Add(this.searchButton);
			this.topPanel.Controls.Add(this.txtSearch);
			this.topPanel.Controls.Add(this.clearButton);
			this.topPanel.Controls.Add(this.selectButton);
			this.topPanel.Controls.Add(this.cancelButton);
			this.topPanel.Controls.Add(this.titleLabel);
			this.topPanel.Controls.Add(this.headerLabel);
			this.topPanel.Cursor = Cursors.Default;
			this.topPanel.Dock = DockStyle.Top;
			this.topPanel.ForeColor = SystemColors.ControlText;
			this.topPanel.Location = new Point(0, 0);
			this.topPanel.Name = "Panel1";
			this.topPanel.RightToLeft = RightToLeft.No;
			this.topPanel.Size = new Size(624, 53);
			this.topPanel.TabIndex = 1;
			this.topPanel.TabStop = true;
			this.searchButton.BackColor = SystemColors.Control;
			this.searchButton.Cursor = Cursors.Default;
			this.searchButton.ForeColor = SystemColors.ControlText;
			this.searchButton.Location = new Point(140, 6);
			this.searchButton.Name = "Button2";
			this.searchButton.RightToLeft = RightToLeft.No;
			this.searchButton.Size = new Size(3, 39);
			this.searchButton.TabIndex = 1;
			this.searchButton.UseVisualStyleBackColor = false;
			this.txtSearch.AcceptsReturn = true;
			this.txtSearch.BackColor = SystemColors.Window;
			this.txtSearch.Cursor = Cursors.IBeam;
			this.txtSearch.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.txtSearch.ForeColor = SystemColors.WindowText;
			this.txtSearch.Location = new Point(193, 14);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.RightToLeft = RightToLeft.No;
			this.txtSearch.Size = new Size(134, 23);
			this.txtSearch.TabIndex = 0;
			this.txtSearch.TextChanged += new EventHandler(txtSearch_TextChanged);
			this.txtSearch.KeyDown += new KeyEventHandler(GetFlow_KeyDown);
			this.clearButton.BackColor = SystemColors.Control;
			this.clearButton.Cursor = Cursors.Default;
			this.clearButton.ForeColor = SystemColors.ControlText;
			this.clearButton.Location = new Point(333, 6);
			this.clearButton.Name = "Button1";
			this.clearButton.RightToLeft = RightToLeft.No;
			this.clearButton.Size = new Size(3, 39);
			this.clearButton.TabIndex = 4;
			this.clearButton.UseVisualStyleBackColor = false;
			this.selectButton.BackColor = SystemColors.Control;
			this.selectButton.Cursor = Cursors.Default;
			this.selectButton.Enabled = false;
			this.selectButton.ForeColor = SystemColors.ControlText;
			this.selectButton.Location = new Point(444, 13);
			this.selectButton.Name = "btnOk";
			this.selectButton.RightToLeft = RightToLeft.No;
			this.selectButton.Size = new Size(75, 24);
			this.selectButton.TabIndex = 1;
			this.selectButton.Text = "确定(&O)";
			this.selectButton.UseVisualStyleBackColor = false;
			this.selectButton.Click += new EventHandler(btnOk_Click);
			this.cancelButton.BackColor = SystemColors.Control;
			this.cancelButton.Cursor = Cursors.Default;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.ForeColor = SystemColors.ControlText;
			this.cancelButton.Location = new Point(535, 13);
			this.cancelButton.Name = "btnCancel";
			this.cancelButton.RightToLeft = RightToLeft.No;
			this.cancelButton.Size = new Size(75, 24);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "取消(&C)";
			this.cancelButton.UseVisualStyleBackColor = false;
			this.titleLabel.AutoSize = true;
			this.titleLabel.BackColor = Color.Transparent;
			this.titleLabel.Cursor = Cursors.Default;
			this.titleLabel.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.titleLabel.ForeColor = SystemColors.ControlText;
			this.titleLabel.Location = new Point(148, 17);
			this.titleLabel.Name = "Label2";
			this.titleLabel.RightToLeft = RightToLeft.No;
			this.titleLabel.Size = new Size(48, 16);
			this.titleLabel.TabIndex = 2;
			this.titleLabel.Text = "查找：";
			this.headerLabel.AutoSize = true;
			this.headerLabel.BackColor = Color.Transparent;
			this.headerLabel.Cursor = Cursors.Default;
			this.headerLabel.Font = new Font("宋体", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 134);
			this.headerLabel.ForeColor = Color.FromArgb(0, 128, 128);
			this.headerLabel.Location = new Point(9, 15);
			this.headerLabel.Name = "Label1";
			this.headerLabel.RightToLeft = RightToLeft.No;
			this.headerLabel.Size = new Size(125, 21);
			this.headerLabel.TabIndex = 0;
			this.headerLabel.Text = "请选择流程定义";
			this.gridPanel.BackColor = Color.FromArgb(224, 224, 224);
			this.gridPanel.BorderStyle = BorderStyle.Fixed3D;
			this.gridPanel.Controls.Add(this.dgList);
			this.gridPanel.Cursor = Cursors.Default;
			this.gridPanel.Dock = DockStyle.Fill;
			this.gridPanel.ForeColor = SystemColors.ControlText;
			this.gridPanel.Location = new Point(0, 53);
			this.gridPanel.Name = "pnlGridView";
			this.gridPanel.RightToLeft = RightToLeft.No;
			this.gridPanel.Size = new Size(624, 349);
			this.gridPanel.TabIndex = 2;
			this.gridPanel.TabStop = true;
			dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle.BackColor = SystemColors.Control;
			dataGridViewCellStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
			this.dgList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
			this.dgList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgList.Columns.AddRange(new DataGridViewColumn[]
			{
				this.FlowName,
				this.Creator,
				this.StartTime,
				this.EndTime,
				this.Desctiption,
				this.FlowID
			});
			this.dgList.Dock = DockStyle.Fill;
			this.dgList.Location = new Point(0, 0);
			this.dgList.MultiSelect = false;
			this.dgList.Name = "dgList";
			this.dgList.ReadOnly = true;
			this.dgList.RowTemplate.Height = 23;
			this.dgList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgList.Size = new Size(620, 345);
			this.dgList.TabIndex = 1;
			this.dgList.SelectionChanged += new EventHandler(GetFlow_SelectionChanged);
			this.Modifier.DataPropertyName = "Modifier";
			this.Modifier.HeaderText = "修改人";
			this.Modifier.Name = "Modifier";
			this.Modifier.Width = 120;
			this.Publisher.DataPropertyName = "Publisher";
			this.Publisher.HeaderText = "发布人";
			this.Publisher.Name = "Publisher";
			this.Publisher.Width = 120;
			this.PublishTime.DataPropertyName = "PublishTime";
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.Format = "اهأ۾";
			this.PublishTime.DefaultCellStyle = dataGridViewCellStyle2;
			this.PublishTime.HeaderText = "发布时间";
			this.PublishTime.Name = "PublishTime";
			this.PublishTime.Width = 125;
			this.LMTime.DataPropertyName = "LMTime";
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle3.Format = "اهأ۾";
			dataGridViewCellStyle3.NullValue = null;
			this.LMTime.DefaultCellStyle = dataGridViewCellStyle3;
			this.LMTime.HeaderText = "修改时间";
			this.LMTime.Name = "LMTime";
			this.LMTime.Width = 125;
			this.InitialState.DataPropertyName = "InitialState";
			this.InitialState.HeaderText = "初始状态";
			this.InitialState.Name = "InitialState";
			this.InitialState.Width = 150;
			this.IsPublish.DataPropertyName = "IsPublish";
			dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.IsPublish.DefaultCellStyle = dataGridViewCellStyle4;
			this.IsPublish.HeaderText = "是否发布";
			this.IsPublish.Name = "IsPublish";
			this.IsPublish.Width = 240;
			this.FlowName.DataPropertyName = "Name";
			this.FlowName.HeaderText = "名称";
			this.FlowName.Name = "Name";
			this.FlowName.ReadOnly = true;
			this.FlowName.Width = 120;
			this.Creator.DataPropertyName = "Creator";
			this.Creator.HeaderText = "创建人";
			this.Creator.Name = "Creator";
			this.Creator.ReadOnly = true;
			this.Creator.Width = 140;
			this.StartTime.DataPropertyName = "StartTime";
			dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle5.Format = "اهأ۾";
			this.StartTime.DefaultCellStyle = dataGridViewCellStyle5;
			this.StartTime.HeaderText = "启用时间";
			this.StartTime.Name = "StartTime";
			this.StartTime.ReadOnly = true;
			this.StartTime.Width = 125;
			this.EndTime.DataPropertyName = "EndTime";
			dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle6.Format = "اهأ۾";
			dataGridViewCellStyle6.NullValue = null;
			this.EndTime.DefaultCellStyle = dataGridViewCellStyle6;
			this.EndTime.HeaderText = "停用时间";
			this.EndTime.Name = "EndTime";
			this.EndTime.ReadOnly = true;
			this.EndTime.Width = 125;
			this.Desctiption.DataPropertyName = "Desctiption";
			this.Desctiption.HeaderText = "描述";
			this.Desctiption.Name = "Desctiption";
			this.Desctiption.ReadOnly = true;
			this.Desctiption.Width = 150;
			this.FlowID.DataPropertyName = "FlowID";
			dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.FlowID.DefaultCellStyle = dataGridViewCellStyle7;
			this.FlowID.HeaderText = "流程定义ID";
			this.FlowID.Name = "FlowID";
			this.FlowID.ReadOnly = true;
			this.FlowID.Width = 240;
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			base.ClientSize = new Size(624, 402);
			base.Controls.Add(this.gridPanel);
			base.Controls.Add(this.topPanel);
			this.FormBorderStyle = FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "getFlow";
			this.Text = "获取流程定义";
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.gridPanel.ResumeLayout(false);
			((ISupportInitialize)this.dgList).EndInit();
			((ISupportInitialize)this.bsList).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// bsList is created with this container, so Dispose releases it through here.
		/// </summary>
		private IContainer components;

		public Panel topPanel;

		public Button searchButton;

		public TextBox txtSearch;

		public Button clearButton;

		public Button selectButton;

		public Button cancelButton;

		public Label titleLabel;

		public Label headerLabel;

		public Panel gridPanel;

		private DataGridView dgList;

		private BindingSource bsList;

		private DataGridViewTextBoxColumn Modifier;

		private DataGridViewTextBoxColumn Publisher;

		private DataGridViewTextBoxColumn PublishTime;

		private DataGridViewTextBoxColumn LMTime;

		private DataGridViewTextBoxColumn InitialState;

		private DataGridViewTextBoxColumn IsPublish;

		private DataGridViewTextBoxColumn FlowName;

		private DataGridViewTextBoxColumn Creator;

		private DataGridViewTextBoxColumn StartTime;

		private DataGridViewTextBoxColumn EndTime;

		private DataGridViewTextBoxColumn Desctiption;

		private DataGridViewTextBoxColumn FlowID;
	}
}
