/*
 * Builds a fixed-size dialog that hosts a WorkflowExecuteControl above a bottom strip with OK and
 * Cancel buttons. InitializeComponent creates and arranges the controls, setting most properties
 * through small static helpers that cast an object argument to the needed WinForms type and assign
 * one property. InstanceID reads from and writes to the hosted control, so it only works once the
 * constructor has run InitializeComponent. The buttons carry DialogResult values, and AcceptButton
 * and CancelButton map Enter and Esc to them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dialogs
{
	internal class MainDialog : Form
	{
		public MainDialog()
		{
			// Must run before InstanceID is used, because that property dereferences
			// workflowExecuteControl, which is created here.
			InitializeComponent();
		}

		public string InstanceID
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return workflowExecuteControl.InstanceID;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Routed through SetInstanceId, which casts the value to string; a null value
				// passes through as null.
				SetInstanceId(workflowExecuteControl, value);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// The null check lets Dispose run even when no component container was ever assigned.
			if (disposing && components != null)
			{
				DisposeObject(components);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended on both panels and the form while properties are set, then resumed
		/// without an immediate layout pass. Sizes add up: the client area is 664x412, made of the
		/// 364-high content panel plus the 48-high bottom panel. contentPanel is added before
		/// bottomPanel because docked controls are laid out from the end of the collection, so the
		/// bottom strip takes its 48 pixels first and Fill takes the rest. Cancel spans x 563–638
		/// and OK spans 464–539, both anchored top-right.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			bottomPanel = new global::System.Windows.Forms.Panel();
			cancelButton = new global::System.Windows.Forms.Button();
			okButton = new global::System.Windows.Forms.Button();
			contentPanel = new global::System.Windows.Forms.Panel();
			workflowExecuteControl = new global::WorkflowExecuteViews.WorkflowExecuteControl();
			bottomPanel.SuspendLayout();
			contentPanel.SuspendLayout();
			base.SuspendLayout();
			bottomPanel.Controls.Add(cancelButton);
			AddControl(GetControls(bottomPanel), okButton);
			SetDock(bottomPanel, DockStyle.Bottom);
			bottomPanel.Location = new global::System.Drawing.Point(0, 364);
			SetControlName(bottomPanel, Localization.ResourceStrings.GetString(21518));
			SetSize(bottomPanel, new global::System.Drawing.Size(664, 48));
			SetTabIndex(bottomPanel, 0);
			SetAnchor(cancelButton, (AnchorStyles.Top | AnchorStyles.Right));
			SetDialogResult(cancelButton, DialogResult.Cancel);
			cancelButton.Location = new global::System.Drawing.Point(563, 13);
			cancelButton.Name = Localization.ResourceStrings.GetString(21534);
			SetSize(cancelButton, new global::System.Drawing.Size(75, 24));
			cancelButton.TabIndex = 4;
			cancelButton.Text = Localization.ResourceStrings.GetString(21554);
			SetUseVisualStyleBackColor(cancelButton, true);
			SetAnchor(okButton, (AnchorStyles.Top | AnchorStyles.Right));
			SetLocation(okButton, new global::System.Drawing.Point(464, 13));
			okButton.Name = Localization.ResourceStrings.GetString(21570);
			okButton.Size = new global::System.Drawing.Size(75, 24);
			okButton.TabIndex = 3;
			SetText(okButton, Localization.ResourceStrings.GetString(21584));
			okButton.UseVisualStyleBackColor = true;
			SetDialogResult(okButton, DialogResult.OK);
			AddControl(GetControls(contentPanel), workflowExecuteControl);
			contentPanel.Dock = DockStyle.Fill;
			SetLocation(contentPanel, new global::System.Drawing.Point(0, 0));
			contentPanel.Name = Localization.ResourceStrings.GetString(21600);
			SetSize(contentPanel, new global::System.Drawing.Size(664, 364));
			SetTabIndex(contentPanel, 1);
			workflowExecuteControl.Dock = DockStyle.Fill;
			SetInstanceId(workflowExecuteControl, "");
			workflowExecuteControl.Location = new global::System.Drawing.Point(0, 0);
			SetControlName(workflowExecuteControl, Localization.ResourceStrings.GetString(21616));
			SetSize(workflowExecuteControl, new global::System.Drawing.Size(664, 364));
			workflowExecuteControl.TabIndex = 0;
			AcceptButton = okButton;
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cancelButton;
			SetClientSize(this, new global::System.Drawing.Size(664, 412));
			this.Controls.Add(contentPanel);
			this.Controls.Add(bottomPanel);
			SetBorderStyle(this, FormBorderStyle.FixedSingle);
			MaximizeBox = false;
			MinimizeBox = false;
			SetFormName(this, Localization.ResourceStrings.GetString(21654));
			StartPosition = FormStartPosition.CenterParent;
			SetText(this, Localization.ResourceStrings.GetString(21684));
			bottomPanel.ResumeLayout(false);
			ResumeControlLayout(contentPanel, false);
			ResumeFormLayout(this, false);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Start()
		{
			// Forwards to the startup bootstrapper and touches no dialog instance.
			Startup.Bootstrapper.LtthT7AzZOmBo();
		}

		/// <summary>
		/// Throws InvalidCastException if control is not a WorkflowExecuteControl or value is not a
		/// string.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetInstanceId(object control, object value)
		{
			((WorkflowExecuteViews.WorkflowExecuteControl)control).InstanceID = (string)value;
		}

		/// <summary>
		/// Throws InvalidCastException when target does not implement IDisposable.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object target)
		{
			((global::System.IDisposable)target).Dispose();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetControls(object control)
		{
			// Returns the ControlCollection as object so it can be passed straight to AddControl.
			return ((Control)control).Controls;
		}

		/// <summary>
		/// collection must be a Control.ControlCollection, such as one returned by GetControls.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AddControl(object collection, object control)
		{
			((global::System.Windows.Forms.Control.ControlCollection)collection).Add((Control)control);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetDock(object control, DockStyle value)
		{
			((Control)control).Dock = value;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetControlName(object control, object value)
		{
			((Control)control).Name = (string)value;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetSize(object control, global::System.Drawing.Size value)
		{
			((Control)control).Size = value;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetTabIndex(object control, int value)
		{
			((Control)control).TabIndex = value;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetAnchor(object control, AnchorStyles value)
		{
			((Control)control).Anchor = value;
		}

		/// <summary>
		/// Clicking a button with a DialogResult other than None closes a modal form with that
		/// result.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetDialogResult(object button, DialogResult value)
		{
			((Button)button).DialogResult = value;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetUseVisualStyleBackColor(object button, bool value)
		{
			((ButtonBase)button).UseVisualStyleBackColor = value;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetLocation(object control, global::System.Drawing.Point value)
		{
			((Control)control).Location = value;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetText(object control, object value)
		{
			((Control)control).Text = (string)value;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetClientSize(object form, global::System.Drawing.Size value)
		{
			((Form)form).ClientSize = value;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetBorderStyle(object form, FormBorderStyle value)
		{
			((Form)form).FormBorderStyle = value;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetFormName(object control, object value)
		{
			((Control)control).Name = (string)value;
		}

		/// <summary>
		/// performLayout false defers the layout pass, matching the SuspendLayout calls in
		/// InitializeComponent.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ResumeControlLayout(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ResumeFormLayout(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		/// <summary>
		/// Disposed in Dispose only when it is non-null.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Docked to the bottom; holds the two buttons.
		/// </summary>
		private global::System.Windows.Forms.Panel bottomPanel;

		private global::System.Windows.Forms.Panel contentPanel;

		/// <summary>
		/// Source and target of the InstanceID property.
		/// </summary>
		private global::WorkflowExecuteViews.WorkflowExecuteControl workflowExecuteControl;

		private global::System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Also set as the form's AcceptButton, so Enter triggers it.
		/// </summary>
		private global::System.Windows.Forms.Button okButton;
	}
}
