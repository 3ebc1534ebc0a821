namespace BaseLibrary {
  using System.Diagnostics.CodeAnalysis;
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  ///     A dialog that shows a large text field and the 'agree' and 'cancel' buttons.
  ///     Used by licensing logic.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public partial class EulaDialog : BaseLibrary.WinForms.CommonDialogBase {
    /// <summary>
    ///     Shows the specified message.
    /// </summary>
    /// <param name="owner">The owner.</param>
    /// <param name="agreementText">The EULA text to show to the user.</param>
    /// <returns>
    ///     TRUE if the user agrees with the terms; FALSE otherwise.
    /// </returns>
    public static bool Show(IWin32Window owner, string agreementText) {
      using (var dialog = new EulaDialog()) {
        dialog.AgreementText = agreementText;
        // Only the Agree button returns Yes. Decline, Escape and closing the window all count as
        // refusal.
        return dialog.ShowDialog(owner) == DialogResult.Yes;
      }
    }

    /// <summary>
    ///     Shows the dialog without an owner window.
    /// </summary>
    /// <param name="agreementText">The EULA text.</param>
    /// <returns>TRUE if the user agrees to the terms; FALSE otherwise.</returns>
    public static bool Show(string agreementText) {
      return Show(null, agreementText);
    }

    public EulaDialog() {
      InitializeComponent();
      this.Font = SystemFonts.MessageBoxFont;
      this.StartPosition = (this.ParentForm == null) ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MinimizeBox = false;
      this.MaximizeBox = false;

      // The clipboard needs an STA thread, so the copy button is hidden on any other apartment.
      var isSTAThread = System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA;
      this.cmdCopyToClipboard.Visible = isSTAThread;
    }

    /// <summary>
    ///     Gets or sets the message to show within the dialog.
    /// </summary>
    public string AgreementText {
      get {
        return this.rtfLongText.Text;
      }
      set {
        this.rtfLongText.Text = value;
      }
    }

    private void EulaDialog_Load(object sender, System.EventArgs e) {
      this.SetDefaultCaption();
      this.Text = this.Text + " License Agreement";
      // Decline gets focus so that pressing Enter does not accept the terms.
      this.cmdDecline.Focus();
    }

    private void cmdCopyToClipboard_Click(object sender, System.EventArgs e) {
      var dataObject = new DataObject();
      // Line breaks become the platform newline for plain-text targets; RTF is also offered so
      // formatting survives.
      dataObject.SetText(this.rtfLongText.Text.Replace("\n", System.Environment.NewLine));
      dataObject.SetData(DataFormats.Rtf, this.rtfLongText.Rtf);
      Clipboard.SetDataObject(dataObject);
    }
  }
}
