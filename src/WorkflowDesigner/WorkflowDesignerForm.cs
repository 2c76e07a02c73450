/*
 * Hosts a workflow designer surface next to a toolbox pane and a property grid, and hands that
 * surface to the WorkflowDefinitionEditor singleton as soon as the form is built. A caller either
 * supplies a stored WFDefine through SetDefinition, or leaves it unset so OnLoad creates a new
 * definition. SetDefinition re-reads the definition, removes up to two child elements from its
 * Xoml, and pushes the Xoml, rules and layout into the surface. Most menu and toolbar items just
 * forward a designer command for editing, zooming, expanding or printing. Saving stores a bitmap
 * of the diagram, checks the name and the permission entries, verifies the workflow through
 * IWorkflowService, stores the root, and closes with DialogResult.OK so the caller can read the
 * result through GetDefinition.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Workflow.ComponentModel.Design;
using System.Xml;

using ZENSANIA.Data.ORM;
using ZENSANIA.Loggers;
using ZENSANIA.Serialization;
using ZENSANIA.Services;
using ServiceContainer = ZENSANIA.Services.ServiceContainer;
using ZENSANIA.Explorer.Entities;
using ZENSANIA.BPM.Entities;
using ZENSANIA.BPM.Activities;
using ZENSANIA.BPM.BLL;
using ZENSANIA.BPM.WinUI.Properties;
using ErrorReporting;
using Localization;
using Session;

namespace WorkflowDesigner
{
    /// <summary>
    /// WorkflowDesignForm 的摘要说明。
    /// </summary>
    internal class WorkflowDesignerForm : Form
    {
        /// <summary>
        /// The definition being edited. A null value makes OnLoad start a new one, and
        /// SaveDefinition replaces it with the editor's definition after a successful save.
        /// </summary>
        private WFDefine _definition;
        /// <summary>
        /// LoadDefinitionData clears this value; apart from that it is only read and written
        /// through its two accessors.
        /// </summary>
        private string _workflowXml = string.Empty;
        /// <summary>
        /// True while the user has typed into the zoom combo box without confirming. Leaving the
        /// box then applies the typed value once, and both Return and Escape reset the flag.
        /// </summary>
        private bool isKeyPressed = false;

        /// <summary>
        /// Owns mainMenu1 and imageList1, which are created with it, so that Dispose can release
        /// them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem fileMenuItem;
        private System.Windows.Forms.MenuItem newFileMenuItem;
        private System.Windows.Forms.MenuItem openFileMenuItem;
        private System.Windows.Forms.MenuItem saveFileMenuItem;
        private System.Windows.Forms.MenuItem saveAsMenuItem;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem pageSetupMenuItem;
        private System.Windows.Forms.MenuItem printPreviewMenuItem;
        private System.Windows.Forms.MenuItem printMenuItem;
        private System.Windows.Forms.MenuItem menuItem24;
        private System.Windows.Forms.MenuItem compilerMenuItem;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem exitMenuItem;
        private System.Windows.Forms.MenuItem mActionItem;
        private System.Windows.Forms.MenuItem cutFileMenuItem;
        private System.Windows.Forms.MenuItem copyFileMenuItem;
        private System.Windows.Forms.MenuItem pasteFileMenuItem;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem deleteFileMenuItem;
        private System.Windows.Forms.MenuItem viewMenuItem;
        private System.Windows.Forms.MenuItem expandMenuItem;
        private System.Windows.Forms.MenuItem collapseMenuItem;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem zoomFileMenuItem;
        private System.Windows.Forms.MenuItem zoom400MenuItem;
        private System.Windows.Forms.MenuItem zoom300MenuItem;
        private System.Windows.Forms.MenuItem zoom200MenuItem;
        private System.Windows.Forms.MenuItem zoom150MenuItem;
        private System.Windows.Forms.MenuItem zoom100MenuItem;
        private System.Windows.Forms.MenuItem zoom75MenuItem;
        private System.Windows.Forms.MenuItem zoom50MenuItem;
        private System.Windows.Forms.MenuItem customZoomMenuItem;
        private System.Windows.Forms.MenuItem showAllMenuItem;
        private System.Windows.Forms.SplitContainer splitter1;
        private System.Windows.Forms.SplitContainer splitter2;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.ToolStripButton newToolButton;
        private System.Windows.Forms.ToolStripButton openToolButton;
        private System.Windows.Forms.ToolStripButton saveToolButton;
        private System.Windows.Forms.ToolStripButton printToolButton;
        private System.Windows.Forms.ToolStripSeparator toolSeparator1;
        private System.Windows.Forms.ToolStripButton cutToolButton;
        private System.Windows.Forms.ToolStripButton copyToolButton;
        private System.Windows.Forms.ToolStripButton pasteToolButton;
        private System.Windows.Forms.ToolStripSeparator toolSeparator2;
        private System.Windows.Forms.ToolStripButton ZoomInButton;
        private System.Windows.Forms.ToolStripButton ZoomOutButton;
        private System.Windows.Forms.ToolStripSeparator toolSeparator3;
        /// <summary>
        /// The zoom combo box placed on the toolbar. ValidateZoomText parses its text, and Escape
        /// resets it to the current zoom.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox viewRatio;
        private System.Windows.Forms.ToolStripSeparator toolSeparator4;
        private System.Windows.Forms.ToolStripButton expandToolButton;
        private System.Windows.Forms.ToolStripButton collapseToolButton;
        private System.Windows.Forms.ToolStripSeparator toolSeparator5;
        private System.Windows.Forms.ToolStrip toolBar1;
        private System.Windows.Forms.ToolStripButton newFileButton;
        private System.Windows.Forms.ToolStripButton openFileButton;
        private System.Windows.Forms.ToolStripButton saveFileButton;
        private System.Windows.Forms.ToolStripButton printButton;
        private System.Windows.Forms.ToolStripSeparator ButtonSeparator;
        private System.Windows.Forms.ToolStripButton cutButton;
        private System.Windows.Forms.ToolStripButton Copy;
        private System.Windows.Forms.ToolStripButton pasteButton;
        private System.Windows.Forms.ToolStripSeparator ViewSeparator;
        private System.Windows.Forms.ToolStripButton handTool;
        private System.Windows.Forms.ToolStripButton zoomInToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton zoomOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolbarSeparator;
        private System.Windows.Forms.ToolStripComboBox viewRatioToolStripTextBox;
        private System.Windows.Forms.ToolStripSeparator ExpandSeparator;
        private System.Windows.Forms.ToolStripButton ExpandButton;
        private System.Windows.Forms.ToolStripButton CollapseButton;
        private System.Windows.Forms.ToolStripSeparator collapseSeparator;
        /// <summary>
        /// The designer surface created in InitializeComponent. Loading, saving, verification and
        /// nearly every command in this form go through it.
        /// </summary>
        private DesignSite DesignerControl;

        public WorkflowDesignerForm()
        {
            InitializeComponent();
            // The surface is shared before OnLoad runs, so the editor calls made there and in
            // LoadDefinitionData act on the same surface as this form.
            WorkflowDefinitionEditor.GetInstance().SetDesignSite(DesignerControl);
        }

        /// <summary>
        /// Runs before the form is first shown. If a definition has been set (and therefore already
        /// loaded by SetDefinition), ClearWorkflow is called on the surface and the editor re-syncs
        /// states and permissions. If none has been set, the editor creates a new definition and
        /// the surface's SaveWorkflow is called. In both cases the toolbox is placed before the
        /// base class raises Load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (_definition != null)
            {
                DesignerControl.ClearWorkflow();
                WorkflowDefinitionEditor.GetInstance().SyncStatesAndPermissions();
            }
            else
            {
                WorkflowDefinitionEditor.GetInstance().NewDefinition();
                DesignerControl.SaveWorkflow();
            }
            PlaceToolbox();
            base.OnLoad(e);
        }

        public WFDefine GetDefinition()
        {
            return _definition;
        }

        /// <summary>
        /// Assigning a definition also loads it immediately. A null value only clears the field,
        /// because LoadDefinitionData returns early.
        /// </summary>
        public void SetDefinition(WFDefine value)
        {
            _definition = value;
            LoadDefinitionData(new EventArgs());
        }

        public string GetWorkflowXml()
        {
            return _workflowXml;
        }

        public void SetWorkflowXml(string value)
        {
            _workflowXml = value;
        }

        /// <summary>
        /// Prepares a stored definition for the designer. It re-reads the definition, rewrites its
        /// Xoml, and removes two kinds of child element from the root element. It then hands the
        /// remaining XML, the rules and the layout to the surface, and finally hands the definition
        /// to the editor.
        /// </summary>
        protected void LoadDefinitionData(EventArgs e)
        {
            if (_definition == null)
                return;
            // Read is called first, before Xoml, Rules and Layout are taken from the definition
            // below.
            GetDefinition().Read<WFDefine>();
            SetWorkflowXml(string.Empty);
            // The replaced text is assigned back to the definition itself. The definition's Xoml
            // changes as well, not only the XML sent to the designer.
            GetDefinition().Xoml = GetDefinition().Xoml.Replace(ResourceStrings.GetString(15712), ResourceStrings.GetString(15942));
            XmlDocument doc = new XmlDocument();
            // LoadXml throws an XmlException if the rewritten Xoml is not well-formed, and this
            // method does not catch it.
            doc.LoadXml(GetDefinition().Xoml);
            XmlNode node = doc.DocumentElement;
            XmlNamespaceManager xnm = new XmlNamespaceManager(doc.NameTable);
            // XPath matches namespaced elements only through a prefix, so the workflow XAML
            // namespace is bound to the prefix "wf" for the query below ("xmlns" is reserved).
            xnm.AddNamespace("wf", "http://schemas.microsoft.com/winfx/2006/xaml/workflow");
            XmlNodeList nodes = node.SelectNodes("wf:SequentialWorkflow", xnm);
            // Only the first matching child is removed. A root element with no such child is left
            // as it is.
            if (nodes != null && nodes.Count > 0)
                node.RemoveChild(nodes[0]);
            nodes = node.ChildNodes;
            // The loop stops right after its first removal because ChildNodes is a live list: once
            // a node is removed, the remaining nodes shift under the running enumeration.
            foreach (XmlNode n in nodes)
            {
                // XmlNode.Name is the qualified name, prefix included, so the resource string must
                // match it in that form.
                if (n.Name == ResourceStrings.GetString(16538))
                {
                    node.RemoveChild(n);
                    break;
                }
            }
            // Xoml (as left after the removals above), rules and layout are set in this order, and
            // the shared editor gets the definition only after the designer holds them.
            DesignerControl.SetSourceText(doc.OuterXml);
            DesignerControl.SetResourceFile(GetDefinition().Rules);
            DesignerControl.SetResourceName(GetDefinition().Layout);
            WorkflowDefinitionEditor.GetInstance().Definition = GetDefinition();
        }

        /// <summary>
        /// Validates and persists the edited definition. Every failed check shows a message and
        /// returns without saving or closing the form. The steps run in this order: image snapshot,
        /// name, flow permissions, state permissions, verification, then the service call.
        /// </summary>
        private void SaveDefinition()
        {
            WFDefineRoot root = WorkflowDefinitionEditor.GetInstance().GetDefinitionRoot();
            // Without a root from the editor the method returns silently, with no message.
            if (root == null)
                return;
            WorkflowView vw = DesignerControl.GetWorkflowView();
            using (MemoryStream stream = new MemoryStream())
            {
                // The bitmap is written into root.Photo before any check runs, so the in-memory
                // root carries the new image even when a later check stops the save.
                vw.SaveWorkflowImage(stream, ImageFormat.Bmp);
                root.Photo = stream.ToArray();
            }
            // An empty definition name stops the save at this point.
            if (WorkflowDefinitionEditor.GetInstance().Definition.Name.Length == 0)
            {
                MessageBox.Show(this, ResourceStrings.GetString(16592), ResourceStrings.GetString(16628), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Counts the editor's permission entries whose PObject equals the definition's FlowID.
            // At least one entry is required.
            int flowPermissions = WorkflowDefinitionEditor.GetInstance().GetPermissions()
                .Count(acl => acl.PObject == WorkflowDefinitionEditor.GetInstance().Definition.FlowID);
            if (flowPermissions == 0)
            {
                MessageBox.Show(this, ResourceStrings.GetString(16640), ResourceStrings.GetString(16676), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // States need at least one permission entry keyed by their ID, except the completed
            // state and states whose AddLimit is not zero. For example, a state with AddLimit 2
            // passes whatever its permissions are. The first state that fails is named in the
            // message, and the save stops there.
            foreach (WFState state in WorkflowDefinitionEditor.GetInstance().GetStates())
            {
                if (state.Name == root.CompletedState)
                    continue;
                if (state.AddLimit != 0)
                    continue;
                int statePermissions = WorkflowDefinitionEditor.GetInstance().GetPermissions()
                    .Count(acl => acl.PObject == state.ID);
                if (statePermissions == 0)
                {
                    MessageBox.Show(this, string.Format(ResourceStrings.GetString(16688), state.Name), ResourceStrings.GetString(16746), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            // Verification runs only after every check above has passed. A failure has already
            // been shown in Compiler's error dialog.
            if (!Compiler())
                return;
            IWorkflowService service = ServiceContainer.GetService<IWorkflowService>();
            try
            {
                // If the service throws, the exception is logged and its message is shown after a
                // resource string, and the form stays open for another attempt.
                service.SaveWFDefine(root);
            }
            catch (Exception exp)
            {
                Logger.Error(exp);
                MessageBox.Show(this, ResourceStrings.GetString(16758) + exp.Message, ResourceStrings.GetString(16794), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // After a successful save the form takes over the editor's definition, so
            // GetDefinition returns what was stored. The OK result tells a modal caller to read
            // it.
            _definition = WorkflowDefinitionEditor.GetInstance().Definition;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Save(object sender, EventArgs e)
        {
            SaveDefinition();
        }

        private void NewFile(object sender, EventArgs e)
        {
            // Calls the same SaveWorkflow method that OnLoad uses when it starts a new definition.
            DesignerControl.SaveWorkflow();
        }

        // The toolbox panel is taken from the designer's services after a workflow loads and
        // placed in the upper pane of splitter2; if the service is not a ToolboxPanel, nothing
        // is added.
        private void PlaceToolbox()
        {
            // Queries the surface as an IServiceProvider. The as-cast yields null if the toolbox
            // service is some other type than ToolboxPanel.
            ToolboxPanel serv = ((IServiceProvider)DesignerControl).GetService(typeof(IToolboxService)) as ToolboxPanel;
            if (serv != null)
            {
                serv.BorderStyle = BorderStyle.FixedSingle;
                serv.Dock = DockStyle.Fill;
                splitter2.Panel1.Controls.Add(serv);
            }
        }

        /// <summary>
        /// Loads a workflow into the surface from an XML file the user picks. It then places the
        /// toolbox and re-syncs the editor's states and permissions with what was loaded.
        /// Cancelling the dialog changes nothing.
        /// </summary>
        private void OpenFile(object sender, EventArgs e)
        {
            //打开文档
            OpenFileDialog open = new OpenFileDialog();
            // There is only one filter entry, so FilterIndex 1 is the only choice.
            // RestoreDirectory puts the current directory back after the dialog closes.
            open.Filter = "XML Document Files(*.xml)|*.xml";
            open.FilterIndex = 1;
            open.RestoreDirectory = true;
            if (open.ShowDialog() != DialogResult.OK)
                return;
            DesignerControl.Dock = DockStyle.Fill;
            DesignerControl.LoadWorkflow(open.FileName);
            PlaceToolbox();
            WorkflowDefinitionEditor.GetInstance().SyncStatesAndPermissions();
        }

        /// <summary>
        /// Passes the chosen file name to the surface's ReadFromLoader. Compiler calls the same
        /// method with an empty string.
        /// </summary>
        private void SaveFile(object sender, EventArgs e)
        {
            //保存文档
            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "XML Document Files(*.xml)|*.xml";
            save.FilterIndex = 1;
            save.RestoreDirectory = true;
            if (save.ShowDialog() == DialogResult.OK)
                DesignerControl.ReadFromLoader(save.FileName);
        }

        /// <summary>
        /// 查看页面设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPageSetup(object sender, EventArgs e)
        {
            // Does nothing when the surface has no view. After OK, the view is laid out again so
            // the page settings show on screen.
            WorkflowView vw = DesignerControl.GetWorkflowView();
            if (vw == null)
                return;
            WorkflowPageSetupDialog dlg = new WorkflowPageSetupDialog(DesignerControl.GetWorkflowView());
            if (DialogResult.OK != dlg.ShowDialog())
                return;
            vw.PerformLayout();
        }

        /// <summary>
        /// Toggles print preview on the view and mirrors its state in the menu item's check mark.
        /// Layout of the surface is suspended while the view is resized to the surface's client
        /// area, then resumed with an immediate layout pass.
        /// </summary>
        private void OnViewTogglePrintPreview(object sender, EventArgs e)
        {
            WorkflowView vw = DesignerControl.GetWorkflowView();
            if (vw == null)
                return;

            DesignerControl.SuspendLayout();
            vw.PrintPreviewMode = !vw.PrintPreviewMode;
            printPreviewMenuItem.Checked = vw.PrintPreviewMode;
            vw.ClientSize = DesignerControl.ClientSize;
            DesignerControl.ResumeLayout(true);
        }

        private void OnFilePrint(object sender, EventArgs e)
        {
            WorkflowView vw = DesignerControl.GetWorkflowView();
            if (vw == null)
                return;
            PrintDialog printDialog = new PrintDialog();
            printDialog.AllowPrintToFile = false;
            printDialog.Document = vw.PrintDocument;
            // Any exception from the dialog or from printing is caught and shown as a warning
            // captioned with the form's title. Nothing is logged.
            try
            {
                if (printDialog.ShowDialog() == DialogResult.OK)
                    vw.PrintDocument.Print();
            }
            catch
            {
                string message = ResourceStrings.GetString(16998);
                MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void OnCloseClick(object sender, System.EventArgs e)
        {
            Close();
        }

        private void OnEditCutClick(object sender, EventArgs e)
        {
            // Cut, copy, paste and delete are each sent as a StandardCommands entry through
            // InvokeGlobalCommand. The menu items and the toolbar buttons share these handlers.
            DesignerControl.InvokeGlobalCommand(StandardCommands.Cut);
        }

        private void OnEditCopyClick(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(StandardCommands.Copy);
        }

        private void OnEditPasteClick(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(StandardCommands.Paste);
        }

        private void OnEditDeleteClick(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(StandardCommands.Delete);
        }


        private void OnViewZoom400Click(object sender, EventArgs e)
        {
            // Each fixed zoom item maps to the WorkflowMenuCommands mode of the same percentage.
            // Typed values go through ValidateZoomText instead.
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.Zoom400Mode);
        }

        private void OnViewZoom300Click(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.Zoom300Mode);
        }

        private void OnViewZoom200Click(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.Zoom200Mode);
        }

        private void OnViewZoom150Click(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.Zoom150Mode);
        }

        private void OnViewZoom100Click(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.Zoom100Mode);
        }

        private void OnViewZoom75Click(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.Zoom75Mode);
        }

        private void OnViewZoom50Click(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.Zoom50Mode);
        }


        private void OnViewCustomZoomClick(object sender, EventArgs e)
        {
            // Unlike the fixed levels, this handler sets the view's Zoom property directly, to 10,
            // without sending a command.
            DesignerControl.GetWorkflowView().Zoom = 10;
        }

        private void OnViewShowAllClick(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.ShowAll);
        }

        private void OnViewZoomInClick(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.ZoomIn);
            // ZoomInButton is checked after ZoomIn is sent, whichever menu item or toolbar button
            // raised the click.
            ZoomInButton.Checked = true;
        }


        private void OnViewZoomOutClick(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.ZoomOut);
            // ZoomOutButton is checked in the same way after ZoomOut is sent.
            ZoomOutButton.Checked = true;
        }

        private void OnViewPanClick(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.Pan);
        }

        private void OnViewDefaultFilterClick(object sender, EventArgs e)
        {
            // The toolbar's handTool button is wired to this DefaultFilter command, not to Pan.
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.DefaultFilter);
        }


        private void OnViewExpandClick(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.Expand);
        }

        private void OnViewCollapseClick(object sender, EventArgs e)
        {
            DesignerControl.InvokeGlobalCommand(WorkflowMenuCommands.Collapse);
        }

        private void viewRatio_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a preset such as "150%" from the list applies it immediately.
            ValidateZoomText();
        }

        private void sc_viewRatio_Leave(object sender, EventArgs e)
        {
            // Leaving the box applies a value that was typed but never confirmed with Return. If
            // nothing was typed, the zoom is left alone.
            if (isKeyPressed)
            {
                ValidateZoomText();
                isKeyPressed = false;
            }
        }

        /// <summary>
        /// Reads the combo box text as a whole-number percentage and sets it as the view's zoom.
        /// For example, " 75% " is trimmed to "75%", the percent sign is dropped to give "75", and
        /// Zoom becomes 75. Text such as "abc" raises a FormatException and shows one message. Any
        /// other failure, such as a number too large for Int32 or an exception from setting Zoom,
        /// shows the other message.
        /// </summary>
        private void ValidateZoomText()
        {
            string txt = viewRatio.Text.Trim();
            string validateMessage = null;
            if (txt.EndsWith("%"))
            {
                txt = txt.Substring(0, txt.Length - 1);
            }
            // Empty text, or a lone "%", is ignored without any message.
            if (txt.Length <= 0)
                return;
            try
            {
                DesignerControl.GetWorkflowView().Zoom = System.Convert.ToInt32(txt);
            }
            catch (FormatException)
            {
                validateMessage = ResourceStrings.GetString(17062);
            }
            catch
            {
                validateMessage = ResourceStrings.GetString(17114);
            }
            if (validateMessage != null)
            {
                MessageBox.Show(this, validateMessage);
            }
        }


        private void viewRatioToolStripTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return and Escape are handled in KeyUp. Any other key marks the text as edited.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
                return;
            isKeyPressed = true;
        }
        /// <summary>
        /// 设置缩放比例
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void viewRatioToolStripTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Return applies the text and gives focus back to the view. Escape discards the edit
            // by showing the current zoom, for example "100%", and also refocuses the view. Every
            // other key keeps the text marked as edited.
            if (e.KeyCode == Keys.Return)
            {
                ValidateZoomText();
                isKeyPressed = false;
                DesignerControl.GetWorkflowView().Focus();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                viewRatio.Text = DesignerControl.GetWorkflowView().Zoom + "%";
                isKeyPressed = false;
                DesignerControl.GetWorkflowView().Focus();
            }
            else
            {
                isKeyPressed = true;
            }
        }

        private void viewCompilerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DesignerControl.CompileCurrentWorkflow();
        }

        /// <summary>
        /// Runs the same verification that saving uses and shows a message only on success.
        /// Failures are reported by Compiler itself.
        /// </summary>
        private void OnVerifyClick(object sender, EventArgs e)
        {
            if (Compiler())
                MessageBox.Show(ResourceStrings.GetString(17160));
        }

        /// <summary>
        /// Calls ReadFromLoader with an empty string, then sends the surface's source text, its
        /// resource file and the serialized variable definition to VerifyWorkflow. An exception
        /// from serializing or verifying is shown in an ErrorDialog and returns false. An exception
        /// from ReadFromLoader is outside the try block and reaches the caller.
        /// </summary>
        private bool Compiler()
        {
            IWorkflowService service = ServiceContainer.GetService<IWorkflowService>();
            DesignerControl.ReadFromLoader(string.Empty);
            try
            {
                // The editor's variable definition is serialized to XML and passed as the
                // condition argument.
                string condition = SerializeHelper.SerializeXml<VariableDefine>(WorkflowDefinitionEditor.GetInstance().GetVariableDefine());
                service.VerifyWorkflow(DesignerControl.GetSourceText(), DesignerControl.GetResourceFile(), condition);
            }
            catch (Exception exp)
            {
                ErrorDialog f = new ErrorDialog();
                f.ShowException(exp);
                f.ShowDialog(this);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Disposes the container, which owns the menu and image list built with it, and then lets
        /// the base form dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus, the toolbar and the split layout. splitter1 holds the designer surface
        /// in its left pane and splitter2 in its right pane. splitter2's lower pane holds the
        /// property grid taken from the surface, and its upper pane receives the toolbox later, in
        /// PlaceToolbox. Several menu items and toolbar buttons share a handler; for example, Save
        /// serves both the Ctrl+S menu item and the save button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.fileMenuItem = new System.Windows.Forms.MenuItem();
            this.newFileMenuItem = new System.Windows.Forms.MenuItem();
            this.openFileMenuItem = new System.Windows.Forms.MenuItem();
            this.saveFileMenuItem = new System.Windows.Forms.MenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.pageSetupMenuItem = new System.Windows.Forms.MenuItem();
            this.printPreviewMenuItem = new System.Windows.Forms.MenuItem();
            this.printMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem24 = new System.Windows.Forms.MenuItem();
            this.compilerMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.exitMenuItem = new System.Windows.Forms.MenuItem();
            this.mActionItem = new System.Windows.Forms.MenuItem();
            this.cutFileMenuItem = new System.Windows.Forms.MenuItem();
            this.copyFileMenuItem = new System.Windows.Forms.MenuItem();
            this.pasteFileMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.deleteFileMenuItem = new System.Windows.Forms.MenuItem();
            this.viewMenuItem = new System.Windows.Forms.MenuItem();
            this.expandMenuItem = new System.Windows.Forms.MenuItem();
            this.collapseMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.zoomFileMenuItem = new System.Windows.Forms.MenuItem();
            this.zoom400MenuItem = new System.Windows.Forms.MenuItem();
            this.zoom300MenuItem = new System.Windows.Forms.MenuItem();
            this.zoom200MenuItem = new System.Windows.Forms.MenuItem();
            this.zoom150MenuItem = new System.Windows.Forms.MenuItem();
            this.zoom100MenuItem = new System.Windows.Forms.MenuItem();
            this.zoom75MenuItem = new System.Windows.Forms.MenuItem();
            this.zoom50MenuItem = new System.Windows.Forms.MenuItem();
            this.customZoomMenuItem = new System.Windows.Forms.MenuItem();
            this.showAllMenuItem = new System.Windows.Forms.MenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.newToolButton = new System.Windows.Forms.ToolStripButton();
            this.openToolButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolButton = new System.Windows.Forms.ToolStripButton();
            this.printToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolButton = new System.Windows.Forms.ToolStripButton();
            this.copyToolButton = new System.Windows.Forms.ToolStripButton();
            this.pasteToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ZoomInButton = new System.Windows.Forms.ToolStripButton();
            this.ZoomOutButton = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.viewRatio = new System.Windows.Forms.ToolStripComboBox();
            this.toolSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.expandToolButton = new System.Windows.Forms.ToolStripButton();
            this.collapseToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.splitter1 = new System.Windows.Forms.SplitContainer();
            this.splitter2 = new System.Windows.Forms.SplitContainer();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.toolBar1 = new System.Windows.Forms.ToolStrip();
            this.newFileButton = new System.Windows.Forms.ToolStripButton();
            this.openFileButton = new System.Windows.Forms.ToolStripButton();
            this.saveFileButton = new System.Windows.Forms.ToolStripButton();
            this.printButton = new System.Windows.Forms.ToolStripButton();
            this.ButtonSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.cutButton = new System.Windows.Forms.ToolStripButton();
            this.Copy = new System.Windows.Forms.ToolStripButton();
            this.pasteButton = new System.Windows.Forms.ToolStripButton();
            this.ViewSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.handTool = new System.Windows.Forms.ToolStripButton();
            this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripButton();
            this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripButton();
            this.toolbarSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.viewRatioToolStripTextBox = new System.Windows.Forms.ToolStripComboBox();
            this.ExpandSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.ExpandButton = new System.Windows.Forms.ToolStripButton();
            this.CollapseButton = new System.Windows.Forms.ToolStripButton();
            this.collapseSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.DesignerControl = new DesignSite(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitter1)).BeginInit();
            this.splitter1.Panel2.SuspendLayout();
            this.splitter1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitter2)).BeginInit();
            this.splitter2.Panel2.SuspendLayout();
            this.splitter2.SuspendLayout();
            this.toolBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenuItem,
            this.mActionItem,
            this.viewMenuItem});
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.Index = 0;
            this.fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.newFileMenuItem,
            this.openFileMenuItem,
            this.saveFileMenuItem,
            this.saveAsMenuItem,
            this.menuItem7,
            this.pageSetupMenuItem,
            this.printPreviewMenuItem,
            this.printMenuItem,
            this.menuItem24,
            this.compilerMenuItem,
            this.menuItem2,
            this.exitMenuItem});
            this.fileMenuItem.Text = "文件(F)";
            // 
            // newFileMenuItem
            // 
            this.newFileMenuItem.Index = 0;
            this.newFileMenuItem.Text = "新建(&N)";
            this.newFileMenuItem.Click += new System.EventHandler(this.NewFile);
            // 
            // openFileMenuItem
            // 
            this.openFileMenuItem.Index = 1;
            this.openFileMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.openFileMenuItem.Text = "打开(&O)...";
            this.openFileMenuItem.Click += new System.EventHandler(this.OpenFile);
            // 
            // saveFileMenuItem
            // 
            this.saveFileMenuItem.Index = 2;
            this.saveFileMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.saveFileMenuItem.Text = "保存(&S)...";
            this.saveFileMenuItem.Click += new System.EventHandler(this.Save);
            // 
            // saveAsMenuItem
            // 
            this.saveAsMenuItem.Index = 3;
            this.saveAsMenuItem.Text = ResourceStrings.GetString(17244);
            this.saveAsMenuItem.Click += new System.EventHandler(this.SaveFile);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 4;
            this.menuItem7.Text = "-";
            // 
            // pageSetupMenuItem
            // 
            this.pageSetupMenuItem.Index = 5;
            this.pageSetupMenuItem.Text = "页面设置..";
            this.pageSetupMenuItem.Click += new System.EventHandler(this.OnPageSetup);
            // 
            // printPreviewMenuItem
            // 
            this.printPreviewMenuItem.Index = 6;
            this.printPreviewMenuItem.Text = "打印预览";
            this.printPreviewMenuItem.Click += new System.EventHandler(this.OnViewTogglePrintPreview);
            // 
            // printMenuItem
            // 
            this.printMenuItem.Index = 7;
            this.printMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.printMenuItem.Text = "打印(&P)";
            this.printMenuItem.Click += new System.EventHandler(this.OnFilePrint);
            // 
            // menuItem24
            // 
            this.menuItem24.Index = 8;
            this.menuItem24.Text = "-";
            // 
            // compilerMenuItem
            // 
            this.compilerMenuItem.Index = 9;
            this.compilerMenuItem.Text = "校验规则";
            this.compilerMenuItem.Click += new System.EventHandler(this.OnVerifyClick);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 10;
            this.menuItem2.Text = ResourceStrings.GetString(17356);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Index = 11;
            this.exitMenuItem.Text = ResourceStrings.GetString(17362);
            this.exitMenuItem.Click += new System.EventHandler(this.OnCloseClick);
            // 
            // mActionItem
            // 
            this.mActionItem.Index = 1;
            this.mActionItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.cutFileMenuItem,
            this.copyFileMenuItem,
            this.pasteFileMenuItem,
            this.menuItem1,
            this.deleteFileMenuItem});
            this.mActionItem.Text = "编辑(E)";
            // 
            // cutFileMenuItem
            // 
            this.cutFileMenuItem.Index = 0;
            this.cutFileMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.cutFileMenuItem.Text = "剪切";
            this.cutFileMenuItem.Click += new System.EventHandler(this.OnEditCutClick);
            // 
            // copyFileMenuItem
            // 
            this.copyFileMenuItem.Index = 1;
            this.copyFileMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.copyFileMenuItem.Text = "复制";
            this.copyFileMenuItem.Click += new System.EventHandler(this.OnEditCopyClick);
            // 
            // pasteFileMenuItem
            // 
            this.pasteFileMenuItem.Index = 2;
            this.pasteFileMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.pasteFileMenuItem.Text = "粘贴";
            this.pasteFileMenuItem.Click += new System.EventHandler(this.OnEditPasteClick);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 3;
            this.menuItem1.Text = "-";
            // 
            // deleteFileMenuItem
            // 
            this.deleteFileMenuItem.Index = 4;
            this.deleteFileMenuItem.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.deleteFileMenuItem.Text = "清除";
            this.deleteFileMenuItem.Click += new System.EventHandler(this.OnEditDeleteClick);
            // 
            // viewMenuItem
            // 
            this.viewMenuItem.Index = 2;
            this.viewMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.expandMenuItem,
            this.collapseMenuItem,
            this.menuItem3,
            this.zoomFileMenuItem});
            this.viewMenuItem.Text = "视图(&V)";
            // 
            // expandMenuItem
            // 
            this.expandMenuItem.Index = 0;
            this.expandMenuItem.Text = "展开";
            this.expandMenuItem.Click += new System.EventHandler(this.OnViewExpandClick);
            // 
            // collapseMenuItem
            // 
            this.collapseMenuItem.Index = 1;
            this.collapseMenuItem.Text = "折叠";
            this.collapseMenuItem.Click += new System.EventHandler(this.OnViewCollapseClick);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = ResourceStrings.GetString(17510);
            // 
            // zoomFileMenuItem
            // 
            this.zoomFileMenuItem.Index = 3;
            this.zoomFileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.zoom400MenuItem,
            this.zoom300MenuItem,
            this.zoom200MenuItem,
            this.zoom150MenuItem,
            this.zoom100MenuItem,
            this.zoom75MenuItem,
            this.zoom50MenuItem,
            this.customZoomMenuItem,
            this.showAllMenuItem});
            this.zoomFileMenuItem.Text = "缩放(&Z)...";
            // 
            // zoom400MenuItem
            // 
            this.zoom400MenuItem.Index = 0;
            this.zoom400MenuItem.Text = "400%";
            this.zoom400MenuItem.Click += new System.EventHandler(this.OnViewZoom400Click);
            // 
            // zoom300MenuItem
            // 
            this.zoom300MenuItem.Index = 1;
            this.zoom300MenuItem.Text = "300%";
            this.zoom300MenuItem.Click += new System.EventHandler(this.OnViewZoom300Click);
            // 
            // zoom200MenuItem
            // 
            this.zoom200MenuItem.Index = 2;
            this.zoom200MenuItem.Text = "200%";
            this.zoom200MenuItem.Click += new System.EventHandler(this.OnViewZoom200Click);
            // 
            // zoom150MenuItem
            // 
            this.zoom150MenuItem.Index = 3;
            this.zoom150MenuItem.Text = "150%";
            this.zoom150MenuItem.Click += new System.EventHandler(this.OnViewZoom150Click);
            // 
            // zoom100MenuItem
            // 
            this.zoom100MenuItem.Index = 4;
            this.zoom100MenuItem.Text = "100%";
            this.zoom100MenuItem.Click += new System.EventHandler(this.OnViewZoom100Click);
            // 
            // zoom75MenuItem
            // 
            this.zoom75MenuItem.Index = 5;
            this.zoom75MenuItem.Text = "75%";
            this.zoom75MenuItem.Click += new System.EventHandler(this.OnViewZoom75Click);
            // 
            // zoom50MenuItem
            // 
            this.zoom50MenuItem.Index = 6;
            this.zoom50MenuItem.Text = "50%";
            this.zoom50MenuItem.Click += new System.EventHandler(this.OnViewZoom50Click);
            // 
            // customZoomMenuItem
            // 
            this.customZoomMenuItem.Index = 7;
            this.customZoomMenuItem.Text = "按比例";
            this.customZoomMenuItem.Click += new System.EventHandler(this.OnViewCustomZoomClick);
            // 
            // showAllMenuItem
            // 
            this.showAllMenuItem.Index = 8;
            this.showAllMenuItem.Text = "合适大小";
            this.showAllMenuItem.Click += new System.EventHandler(this.OnViewShowAllClick);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            // 
            // newToolButton
            // 
            this.newToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.newToolButton.Name = ResourceStrings.GetString(17656);
            this.newToolButton.Size = new System.Drawing.Size(23, 22);
            this.newToolButton.Text = ResourceStrings.GetString(17696);
            this.newToolButton.Click += new System.EventHandler(this.NewFile);
            // 
            // openToolButton
            // 
            this.openToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openToolButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.openToolButton.Name = ResourceStrings.GetString(17708);
            this.openToolButton.Size = new System.Drawing.Size(23, 22);
            this.openToolButton.Text = ResourceStrings.GetString(17750);
            this.openToolButton.Click += new System.EventHandler(this.OpenFile);
            // 
            // saveToolButton
            // 
            this.saveToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.saveToolButton.Name = ResourceStrings.GetString(17764);
            this.saveToolButton.Size = new System.Drawing.Size(23, 22);
            this.saveToolButton.Text = ResourceStrings.GetString(17806);
            this.saveToolButton.Click += new System.EventHandler(this.Save);
            // 
            // printToolButton
            // 
            this.printToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printToolButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.printToolButton.Name = ResourceStrings.GetString(17820);
            this.printToolButton.Size = new System.Drawing.Size(23, 22);
            this.printToolButton.Text = ResourceStrings.GetString(17864);
            this.printToolButton.Click += new System.EventHandler(this.OnFilePrint);
            // 
            // toolSeparator1
            // 
            this.toolSeparator1.Name = ResourceStrings.GetString(17880);
            this.toolSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // cutToolButton
            // 
            this.cutToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cutToolButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.cutToolButton.Name = ResourceStrings.GetString(17920);
            this.cutToolButton.Size = new System.Drawing.Size(23, 22);
            this.cutToolButton.Text = ResourceStrings.GetString(17960);
            this.cutToolButton.Click += new System.EventHandler(this.OnEditCutClick);
            // 
            // copyToolButton
            // 
            this.copyToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyToolButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.copyToolButton.Name = ResourceStrings.GetString(17972);
            this.copyToolButton.Size = new System.Drawing.Size(23, 22);
            this.copyToolButton.Text = ResourceStrings.GetString(18014);
            this.copyToolButton.Click += new System.EventHandler(this.OnEditCopyClick);
            // 
            // pasteToolButton
            // 
            this.pasteToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pasteToolButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.pasteToolButton.Name = ResourceStrings.GetString(18028);
            this.pasteToolButton.Size = new System.Drawing.Size(23, 22);
            this.pasteToolButton.Text = ResourceStrings.GetString(18072);
            this.pasteToolButton.Click += new System.EventHandler(this.OnEditPasteClick);
            // 
            // toolSeparator2
            // 
            this.toolSeparator2.Name = ResourceStrings.GetString(18088);
            this.toolSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // ZoomInButton
            // 
            this.ZoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZoomInButton.Name = ResourceStrings.GetString(18130);
            this.ZoomInButton.Size = new System.Drawing.Size(23, 22);
            this.ZoomInButton.Text = ResourceStrings.GetString(18166);
            this.ZoomInButton.Click += new System.EventHandler(this.OnViewZoomInClick);
            // 
            // ZoomOutButton
            // 
            this.ZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZoomOutButton.Name = ResourceStrings.GetString(18184);
            this.ZoomOutButton.Size = new System.Drawing.Size(23, 22);
            this.ZoomOutButton.Text = ResourceStrings.GetString(18202);
            this.ZoomOutButton.Click += new System.EventHandler(this.OnViewZoomOutClick);
            // 
            // toolSeparator3
            // 
            this.toolSeparator3.Name = ResourceStrings.GetString(18222);
            this.toolSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // viewRatio
            // 
            this.viewRatio.Items.AddRange(new object[] {
            "400%",
            "300%",
            "200%",
            "150%",
            "100%",
            "75%",
            "50%"});
            this.viewRatio.Name = ResourceStrings.GetString(18356);
            this.viewRatio.Size = new System.Drawing.Size(121, 25);
            this.viewRatio.SelectedIndexChanged += new System.EventHandler(this.viewRatio_SelectedIndexChanged);
            this.viewRatio.Leave += new System.EventHandler(this.sc_viewRatio_Leave);
            this.viewRatio.KeyDown += new System.Windows.Forms.KeyEventHandler(this.viewRatioToolStripTextBox_KeyDown);
            this.viewRatio.KeyUp += new System.Windows.Forms.KeyEventHandler(this.viewRatioToolStripTextBox_KeyUp);
            // 
            // toolSeparator4
            // 
            this.toolSeparator4.Name = ResourceStrings.GetString(18408);
            this.toolSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // expandToolButton
            // 
            this.expandToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.expandToolButton.Name = ResourceStrings.GetString(18460);
            this.expandToolButton.Size = new System.Drawing.Size(23, 22);
            this.expandToolButton.Text = ResourceStrings.GetString(18506);
            this.expandToolButton.Click += new System.EventHandler(this.OnViewExpandClick);
            // 
            // collapseToolButton
            // 
            this.collapseToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.collapseToolButton.Name = ResourceStrings.GetString(18522);
            this.collapseToolButton.Size = new System.Drawing.Size(23, 22);
            this.collapseToolButton.Text = ResourceStrings.GetString(18572);
            this.collapseToolButton.Click += new System.EventHandler(this.OnViewCollapseClick);
            // 
            // toolSeparator5
            // 
            this.toolSeparator5.Name = ResourceStrings.GetString(18592);
            this.toolSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitter1.Location = new System.Drawing.Point(0, 25);
            this.splitter1.Name = "splitter1";
            // 
            // splitter1.Panel1
            // 
            this.splitter1.Panel1.Controls.Add(this.DesignerControl);
            // 
            // splitter1.Panel2
            // 
            this.splitter1.Panel2.Controls.Add(this.splitter2);
            this.splitter1.Size = new System.Drawing.Size(829, 572);
            this.splitter1.SplitterDistance = 584;
            this.splitter1.TabIndex = 1;
            this.splitter1.Text = ResourceStrings.GetString(18684);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitter2.Location = new System.Drawing.Point(0, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitter2.Panel2
            // 
            this.splitter2.Panel2.Controls.Add(this.DesignerControl.GetPropertyGrid());
            this.splitter2.Size = new System.Drawing.Size(241, 572);
            this.splitter2.SplitterDistance = 301;
            this.splitter2.TabIndex = 0;
            this.splitter2.Text = "splitContainer2";
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(241, 267);
            this.propertyGrid1.TabIndex = 1;
            // 
            // toolBar1
            // 
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newFileButton,
            this.openFileButton,
            this.saveFileButton,
            this.printButton,
            this.ButtonSeparator,
            this.cutButton,
            this.Copy,
            this.pasteButton,
            this.ViewSeparator,
            this.handTool,
            this.zoomInToolStripMenuItem,
            this.zoomOutToolStripMenuItem,
            this.toolbarSeparator,
            this.viewRatio,
            this.ExpandSeparator,
            this.ExpandButton,
            this.CollapseButton,
            this.collapseSeparator});
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.Size = new System.Drawing.Size(950, 25);
            this.toolBar1.TabIndex = 3;
            this.toolBar1.Text = ResourceStrings.GetString(18850);
            // 
            // newFileButton
            // 
            this.newFileButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newFileButton.Image = WFResources.New;
            this.newFileButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.newFileButton.Name = "newFileButton";
            this.newFileButton.Size = new System.Drawing.Size(23, 22);
            this.newFileButton.Text = "新建";
            this.newFileButton.Click += new System.EventHandler(this.NewFile);
            // 
            // openFileButton
            // 
            this.openFileButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openFileButton.Image = WFResources.open;
            this.openFileButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.openFileButton.Name = "openFileButton";
            this.openFileButton.Size = new System.Drawing.Size(23, 22);
            this.openFileButton.Text = "打开";
            this.openFileButton.Click += new System.EventHandler(this.OpenFile);
            // 
            // saveFileButton
            // 
            this.saveFileButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveFileButton.Image = WFResources.save;
            this.saveFileButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.saveFileButton.Name = "saveFileButton";
            this.saveFileButton.Size = new System.Drawing.Size(23, 22);
            this.saveFileButton.Text = "保存";
            this.saveFileButton.Click += new System.EventHandler(this.Save);
            // 
            // printButton
            // 
            this.printButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printButton.Image = WFResources.print;
            this.printButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(23, 22);
            this.printButton.Text = "打印";
            this.printButton.Click += new System.EventHandler(this.OnFilePrint);
            // 
            // ButtonSeparator
            // 
            this.ButtonSeparator.Name = "ButtonSeparator";
            this.ButtonSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // cutButton
            // 
            this.cutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cutButton.Image = WFResources.cut;
            this.cutButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.cutButton.Name = "cutButton";
            this.cutButton.Size = new System.Drawing.Size(23, 22);
            this.cutButton.Text = "剪切";
            this.cutButton.Click += new System.EventHandler(this.OnEditCutClick);
            // 
            // Copy
            // 
            this.Copy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Copy.Image = WFResources.copy;
            this.Copy.ImageTransparentColor = System.Drawing.Color.Lime;
            this.Copy.Name = "Copy";
            this.Copy.Size = new System.Drawing.Size(23, 22);
            this.Copy.Text = "复制";
            this.Copy.Click += new System.EventHandler(this.OnEditCopyClick);
            // 
            // pasteButton
            // 
            this.pasteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pasteButton.Image = WFResources.paste;
            this.pasteButton.ImageTransparentColor = System.Drawing.Color.Lime;
            this.pasteButton.Name = "pasteButton";
            this.pasteButton.Size = new System.Drawing.Size(23, 22);
            this.pasteButton.Text = "粘贴";
            this.pasteButton.Click += new System.EventHandler(this.OnEditPasteClick);
            // 
            // ViewSeparator
            // 
            this.ViewSeparator.Name = "ViewSeparator";
            this.ViewSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // handTool
            // 
            this.handTool.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.handTool.Image = BpmResources.cursor;
            this.handTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.handTool.Name = "handTool";
            this.handTool.Size = new System.Drawing.Size(23, 22);
            this.handTool.Text = "放大或缩小";
            this.handTool.Click += new System.EventHandler(this.OnViewDefaultFilterClick);
            // 
            // zoomInToolStripMenuItem
            // 
            this.zoomInToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomInToolStripMenuItem.Image = WFResources.zoomIn;
            this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
            this.zoomInToolStripMenuItem.Size = new System.Drawing.Size(23, 22);
            this.zoomInToolStripMenuItem.Text = "放大";
            this.zoomInToolStripMenuItem.Click += new System.EventHandler(this.OnViewZoomInClick);
            // 
            // zoomOutToolStripMenuItem
            // 
            this.zoomOutToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomOutToolStripMenuItem.Image = WFResources.zoomOut;
            this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            this.zoomOutToolStripMenuItem.Size = new System.Drawing.Size(23, 22);
            this.zoomOutToolStripMenuItem.Text = "缩小";
            this.zoomOutToolStripMenuItem.Click += new System.EventHandler(this.OnViewZoomOutClick);
            // 
            // ViewSeparator2
            // 
            this.toolbarSeparator.Name = "ViewSeparator2";
            this.toolbarSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // viewRatioToolStripTextBox
            // 
            this.viewRatioToolStripTextBox.Items.AddRange(new object[] {
            "400%",
            "300%",
            "200%",
            "150%",
            "100%",
            "75%",
            "50%"});
            this.viewRatioToolStripTextBox.Name = "viewRatio";
            this.viewRatioToolStripTextBox.Size = new System.Drawing.Size(121, 25);
            this.viewRatioToolStripTextBox.SelectedIndexChanged += new System.EventHandler(this.viewRatio_SelectedIndexChanged);
            this.viewRatioToolStripTextBox.Leave += new System.EventHandler(this.sc_viewRatio_Leave);
            // 
            // ExpandSeparator
            // 
            this.ExpandSeparator.Name = ResourceStrings.GetString(19570);
            this.ExpandSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripExpand
            // 
            this.ExpandButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExpandButton.Image = WFResources.expand;
            this.ExpandButton.Name = "toolStripExpand";
            this.ExpandButton.Size = new System.Drawing.Size(23, 22);
            this.ExpandButton.Text = "展开";
            this.ExpandButton.Click += new System.EventHandler(this.OnViewExpandClick);
            // 
            // toolStripCollapse
            // 
            this.CollapseButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CollapseButton.Image = WFResources.collapse;
            this.CollapseButton.Name = "toolStripCollapse";
            this.CollapseButton.Size = new System.Drawing.Size(23, 22);
            this.CollapseButton.Text = "折叠";
            this.CollapseButton.Click += new System.EventHandler(this.OnViewCollapseClick);
            // 
            // collapseSeparator
            // 
            this.collapseSeparator.Name = ResourceStrings.GetString(19704);
            this.collapseSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // designerControl
            // 
            this.DesignerControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DesignerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DesignerControl.SetResourceName("");
            this.DesignerControl.Location = new System.Drawing.Point(0, 25);
            this.DesignerControl.Name = ResourceStrings.GetString(19746);
            this.DesignerControl.DesignerTag = ResourceStrings.GetString(19780);
            this.DesignerControl.SetResourceFile("");
            this.DesignerControl.Size = new System.Drawing.Size(950, 498);
            this.DesignerControl.TabIndex = 4;
            this.DesignerControl.LayoutName = "AutomaticLayout";
            this.DesignerControl.SetSourceText("");
            // 
            // ProcessPartnerFormX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(950, 523);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.toolBar1);
            this.Menu = this.mainMenu1;
            this.Name = "ProcessPartnerFormX";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "流 程 设 计 器";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.splitter1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitter1)).EndInit();
            this.splitter1.ResumeLayout(false);
            this.splitter2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitter2)).EndInit();
            this.splitter2.ResumeLayout(false);
            this.toolBar1.ResumeLayout(false);
            this.toolBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
