/*
 * Lays out the control as a 240-pixel left pane holding the toolbox, a 4-pixel splitter and a fill
 * panel for the canvas, and wires the property grid's value-change and enter events.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WorkflowDesigner
{
    internal partial class DesignSite
    {
        private IContainer components;
        private Panel panel1;
        private Splitter mainSplitter;
        /// <summary>
        /// Docked to fill the remaining width and hosts the workflow view that LoadWorkflow adds.
        /// </summary>
        private Panel panel;
        private Panel panelToolbox;
        private Splitter splitterRight;
        private Panel panelRight;
        private ZENSANIA.BPM.WinUI.Controls.PropertyGridEx propertyGrid;

        /// <summary>
        /// The property grid pane starts at zero height under the toolbox, and its splitter is
        /// disabled.
        /// </summary>
        private void InitializeComponent()
        {
            panel1 = new Panel();
            panelToolbox = new Panel();
            splitterRight = new Splitter();
            panelRight = new Panel();
            propertyGrid = new ZENSANIA.BPM.WinUI.Controls.PropertyGridEx();
            mainSplitter = new Splitter();
            panel = new Panel();
            panel1.SuspendLayout();
            panelRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.BorderStyle = BorderStyle.Fixed3D;
            panel1.Controls.Add(panelToolbox);
            panel1.Controls.Add(splitterRight);
            panel1.Controls.Add(panelRight);
            panel1.Dock = DockStyle.Left;
            panel1.Location = new Point(0, 0);
            panel1.Margin = new Padding(1);
            panel1.Name = Localization.ResourceStrings.GetString(31506);
            panel1.Size = new Size(240, 700);
            panel1.TabIndex = 0;
            // 
            // panelToolbox
            // 
            panelToolbox.Dock = DockStyle.Fill;
            panelToolbox.Location = new Point(0, 0);
            panelToolbox.Name = Localization.ResourceStrings.GetString(31524);
            panelToolbox.Size = new Size(236, 695);
            panelToolbox.TabIndex = 5;
            // 
            // splitterRight
            // 
            splitterRight.Dock = DockStyle.Bottom;
            splitterRight.Enabled = false;
            splitterRight.Location = new Point(0, 695);
            splitterRight.Margin = new Padding(0);
            splitterRight.Name = Localization.ResourceStrings.GetString(31548);
            splitterRight.Size = new Size(236, 1);
            splitterRight.TabIndex = 4;
            splitterRight.TabStop = false;
            // 
            // panelRight
            // 
            panelRight.Controls.Add(propertyGrid);
            panelRight.Dock = DockStyle.Bottom;
            panelRight.Location = new Point(0, 696);
            panelRight.Name = Localization.ResourceStrings.GetString(31560);
            panelRight.Size = new Size(236, 0);
            panelRight.TabIndex = 3;
            // 
            // propertyGrid
            // 
            propertyGrid.DocCommentDescription.AutoEllipsis = true;
            propertyGrid.DocCommentDescription.Cursor = Cursors.Default;
            propertyGrid.DocCommentDescription.Location = new Point(3, 19);
            propertyGrid.DocCommentDescription.Name = "";
            propertyGrid.DocCommentDescription.Size = new Size(0, 36);
            propertyGrid.DocCommentDescription.TabIndex = 1;
            propertyGrid.DocCommentImage = null;
            propertyGrid.DocCommentTitle.Cursor = Cursors.Default;
            propertyGrid.DocCommentTitle.Font = new Font(Localization.ResourceStrings.GetString(31594), 9F, FontStyle.Bold);
            propertyGrid.DocCommentTitle.Location = new Point(3, 3);
            propertyGrid.DocCommentTitle.Name = "";
            propertyGrid.DocCommentTitle.Size = new Size(0, 16);
            propertyGrid.DocCommentTitle.TabIndex = 0;
            propertyGrid.DocCommentTitle.UseMnemonic = false;
            propertyGrid.Dock = DockStyle.Fill;
            propertyGrid.Location = new Point(0, 0);
            propertyGrid.Name = Localization.ResourceStrings.GetString(31602);
            propertyGrid.Size = new Size(236, 0);
            propertyGrid.TabIndex = 2;
            // 
            // propertyGrid.ToolStrip
            // 
            propertyGrid.ToolStrip.AccessibleName = Localization.ResourceStrings.GetString(31630);
            propertyGrid.ToolStrip.AccessibleRole = AccessibleRole.ToolBar;
            propertyGrid.ToolStrip.AllowMerge = false;
            propertyGrid.ToolStrip.AutoSize = false;
            propertyGrid.ToolStrip.CanOverflow = false;
            propertyGrid.ToolStrip.Dock = DockStyle.None;
            propertyGrid.ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            propertyGrid.ToolStrip.Location = new Point(0, 1);
            propertyGrid.ToolStrip.Name = "";
            propertyGrid.ToolStrip.Padding = new Padding(2, 0, 1, 0);
            propertyGrid.ToolStrip.Size = new Size(236, 25);
            propertyGrid.ToolStrip.TabIndex = 1;
            propertyGrid.ToolStrip.TabStop = true;
            propertyGrid.ToolStrip.Text = Localization.ResourceStrings.GetString(31640);
            propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(OnPropertyValueChanged);
            propertyGrid.Enter += new EventHandler(OnPropertyGridEnter);
            // 
            // mainSplitter
            // 
            mainSplitter.Location = new Point(240, 0);
            mainSplitter.Name = Localization.ResourceStrings.GetString(31682);
            mainSplitter.Size = new Size(4, 700);
            mainSplitter.TabIndex = 1;
            mainSplitter.TabStop = false;
            // 
            // panel
            // 
            panel.BorderStyle = BorderStyle.Fixed3D;
            panel.Dock = DockStyle.Fill;
            panel.Location = new Point(244, 0);
            panel.Margin = new Padding(1);
            panel.Name = Localization.ResourceStrings.GetString(31694);
            panel.Size = new Size(780, 700);
            panel.TabIndex = 4;
            // 
            // DesignSite
            // 
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(panel);
            this.Controls.Add(mainSplitter);
            this.Controls.Add(panel1);
            this.Name = Localization.ResourceStrings.GetString(31708);
            this.Size = new Size(1024, 700);
            panel1.ResumeLayout(false);
            panelRight.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
