/*
 * Displays an exception in a fixed-size dialog with a read-only text box and a single Ignore
 * button. The constructor builds the controls. ShowException then records the exception and fills
 * the text box, expanding a workflow validation failure into its message followed by each
 * validation error's text. GetLastException returns whatever was last passed in, null included.
 * Static helpers each wrap a single property set or call on a control passed as object.
 */
namespace ErrorReporting
{
    /// <summary>
    /// Form to show error messages.
    /// </summary>
    internal sealed partial class ErrorDialog : System.Windows.Forms.Form
    {
        #region Fields

        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.RichTextBox messageTextBox;
        private System.Windows.Forms.Button ignoreButton;
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// Container that owns the tooltip; disposing it in Dispose also disposes the tooltip.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Last value given to ShowException, including null; read back by GetLastException.
        /// </summary>
        private System.Exception lastException;
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="ErrorDialog"/>.
        /// </summary>
        public ErrorDialog()
        {
            // Both calls run before InitializeComponent, so no child controls exist yet when they
            // execute.
            Startup.Bootstrapper.LtthT7AzZOmBo();
            NwG45ZphQXLTTYLOSht(this);
            InitializeComponent();
        }

        // The protector's hook: nothing to do here.
        internal static void NwG45ZphQXLTTYLOSht(object o)
        {
        }
        #endregion
        #region Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not when called with
            // disposing false.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            // The base Form dispose runs in both cases.
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = null;
            components = new System.ComponentModel.Container();
            resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorDialog));
            messageLabel = new System.Windows.Forms.Label();
            messageTextBox = new System.Windows.Forms.RichTextBox();
            ignoreButton = new System.Windows.Forms.Button();
            toolTip = new System.Windows.Forms.ToolTip(components);
            SuspendLayout();
            messageLabel.BackColor = System.Drawing.SystemColors.Control;
            messageLabel.Location = new System.Drawing.Point(8, 8);
            messageLabel.Name = Localization.ResourceStrings.GetString(13314);
            messageLabel.Size = new System.Drawing.Size(168, 16);
            messageLabel.TabIndex = 0;
            messageLabel.Text = Localization.ResourceStrings.GetString(13330);
            messageTextBox.BackColor = System.Drawing.SystemColors.Window;
            messageTextBox.ForeColor = System.Drawing.Color.Black;
            messageTextBox.Location = new System.Drawing.Point(10, 24);
            messageTextBox.Name = Localization.ResourceStrings.GetString(13364);
            messageTextBox.ReadOnly = true;
            messageTextBox.Size = new System.Drawing.Size(471, 312);
            messageTextBox.TabIndex = 1;
            messageTextBox.Text = Localization.ResourceStrings.GetString(13374);
            ignoreButton.Name = Localization.ResourceStrings.GetString(13400);
            ignoreButton.Size = new System.Drawing.Size(75, 23);
            ignoreButton.TabIndex = 3;
            ignoreButton.BackColor = System.Drawing.SystemColors.Control;
            ignoreButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            ignoreButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            ignoreButton.Location = new System.Drawing.Point(406, 344);
            ignoreButton.Text = Localization.ResourceStrings.GetString(13428);
            toolTip.SetToolTip(ignoreButton, Localization.ResourceStrings.GetString(13444));
            ignoreButton.UseVisualStyleBackColor = false;
            ignoreButton.Click += new System.EventHandler(OnIgnoreButtonClick);
            Controls.Add(ignoreButton);
            Controls.Add(messageTextBox);
            Controls.Add(messageLabel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(490, 375);
            ControlBox = false;
            Icon = ((System.Drawing.Icon)(resources.GetObject(Localization.ResourceStrings.GetString(13490))));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = Localization.ResourceStrings.GetString(13514);
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = Localization.ResourceStrings.GetString(13534);
            ResumeLayout(false);
        }

        /// <summary>
        /// Gets the exception shown.
        /// </summary>
        internal System.Exception GetLastException()
        {
            return lastException;
        }

        /// <summary>
        /// Sets the exception to show and displays its message.
        /// </summary>
        internal void ShowException(System.Exception value)
        {
            // Stored before the null check, so passing null clears the remembered exception while
            // the text box keeps its previous text.
            lastException = value;
            if (value != null)
            {
                string message = null;
                // A workflow validation failure is expanded. With two errors the text becomes
                // Message, the first separator string, then each ErrorText followed by the second
                // separator string.
                if (value is System.Workflow.ComponentModel.Compiler.WorkflowValidationFailedException)
                {
                    System.Workflow.ComponentModel.Compiler.WorkflowValidationFailedException ex = value as System.Workflow.ComponentModel.Compiler.WorkflowValidationFailedException;
                    message = ex.Message + Localization.ResourceStrings.GetString(13560);
                    // The enumerator is walked by hand and disposed in finally, so it is released
                    // even if reading an error throws.
                    System.Collections.Generic.IEnumerator<System.Workflow.ComponentModel.Compiler.ValidationError> enumerator = ex.Errors.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            System.Workflow.ComponentModel.Compiler.ValidationError ver = enumerator.Current;
                            message += ver.ErrorText + Localization.ResourceStrings.GetString(13568);
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                            enumerator.Dispose();
                    }
                    messageTextBox.Text = message;
                }
                else
                    messageTextBox.Text = value.Message;
            }
        }

        /// <summary>
        /// The button also carries DialogResult.Ignore, which closes the form only when it is shown
        /// modally. The explicit Close also closes it when shown modelessly. With ControlBox false
        /// the form has no title-bar close button, so this is the on-screen way to dismiss it.
        /// </summary>
        private void OnIgnoreButtonClick(object sender, System.EventArgs e)
        {
            Close();
        }
        #endregion
        #region Helpers
        /// <summary>
        /// Returns a fixed value regardless of any state.
        /// </summary>
        internal static bool AlwaysTrue()
        {
            return true;
        }
        internal static bool AlwaysFalse()
        {
            return false;
        }

        #endregion
        #region Helpers
        /// <summary>
        /// Each helper casts its object argument to the control type it needs, so a different type
        /// throws InvalidCastException. Value arguments typed object are cast the same way, and a
        /// null passes through a string cast.
        /// </summary>
        internal static void SuspendControlLayout(object control)
        {
            ((System.Windows.Forms.Control)control).SuspendLayout();
        }
        internal static void SetTabIndex(object control, int value)
        {
            ((System.Windows.Forms.Control)control).TabIndex = value;
        }
        internal static void SetText(object control, object value)
        {
            ((System.Windows.Forms.Control)control).Text = (string)value;
        }
        internal static void SetName(object control, object value)
        {
            ((System.Windows.Forms.Control)control).Name = (string)value;
        }
        internal static void SetReadOnly(object control, bool value)
        {
            ((System.Windows.Forms.TextBoxBase)control).ReadOnly = value;
        }
        internal static void SetBackColor(object control, System.Drawing.Color value)
        {
            ((System.Windows.Forms.Control)control).BackColor = value;
        }
        internal static void SetDialogResult(object control, System.Windows.Forms.DialogResult value)
        {
            ((System.Windows.Forms.Button)control).DialogResult = value;
        }
        internal static void SetSize(object control, System.Drawing.Size value)
        {
            ((System.Windows.Forms.Control)control).Size = value;
        }
        internal static void SetUseVisualStyleBackColor(object control, bool value)
        {
            ((System.Windows.Forms.ButtonBase)control).UseVisualStyleBackColor = value;
        }
        internal static void SetAutoScaleBaseSize(object control, System.Drawing.Size value)
        {
            ((System.Windows.Forms.Form)control).AutoScaleBaseSize = value;
        }
        /// <summary>
        /// Returns the control's child collection typed as object.
        /// </summary>
        internal static object GetControls(object control)
        {
            return ((System.Windows.Forms.Control)control).Controls;
        }
        internal static void SetIcon(object control, object value)
        {
            ((System.Windows.Forms.Form)control).Icon = (System.Drawing.Icon)value;
        }
        internal static void SetMaximizeBox(object control, bool value)
        {
            ((System.Windows.Forms.Form)control).MaximizeBox = value;
        }
        internal static void SetMinimizeBox(object control, bool value)
        {
            ((System.Windows.Forms.Form)control).MinimizeBox = value;
        }
        /// <summary>
        /// string.Concat treats null as empty, so ConcatStrings("Error", null) returns "Error". A
        /// non-string argument throws on the cast.
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }
        internal static void CloseForm(object control)
        {
            ((System.Windows.Forms.Form)control).Close();
        }
        #endregion
    }
}
