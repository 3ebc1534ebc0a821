namespace BaseLibrary {
  partial class EulaDialog {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.lblPrompt = new System.Windows.Forms.Label();
      this.cmdDecline = new System.Windows.Forms.Button();
      this.cmdAgree = new System.Windows.Forms.Button();
      this.rtfLongText = new System.Windows.Forms.RichTextBox();
      this.cmdCopyToClipboard = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // lblPrompt
      // 
      this.lblPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblPrompt.Location = new System.Drawing.Point(12, 9);
      this.lblPrompt.Name = "lblPrompt";
      this.lblPrompt.Size = new System.Drawing.Size(401, 19);
      this.lblPrompt.TabIndex = 0;
      this.lblPrompt.Text = "Please read this text carefully:";
      // 
      // cmdDecline
      // 
      this.cmdDecline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cmdDecline.CausesValidation = false;
      this.cmdDecline.DialogResult = System.Windows.Forms.DialogResult.No;
      this.cmdDecline.Location = new System.Drawing.Point(338, 279);
      this.cmdDecline.Name = "cmdDecline";
      this.cmdDecline.Size = new System.Drawing.Size(75, 23);
      this.cmdDecline.TabIndex = 2;
      this.cmdDecline.Text = "Decline";
      this.cmdDecline.UseVisualStyleBackColor = true;
      // 
      // cmdAgree
      // 
      this.cmdAgree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cmdAgree.DialogResult = System.Windows.Forms.DialogResult.Yes;
      this.cmdAgree.Location = new System.Drawing.Point(257, 279);
      this.cmdAgree.Name = "cmdAgree";
      this.cmdAgree.Size = new System.Drawing.Size(75, 23);
      this.cmdAgree.TabIndex = 3;
      this.cmdAgree.Text = "Agree";
      this.cmdAgree.UseVisualStyleBackColor = true;
      // 
      // rtfLongText
      // 
      this.rtfLongText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.rtfLongText.BackColor = System.Drawing.SystemColors.Window;
      this.rtfLongText.Location = new System.Drawing.Point(15, 31);
      this.rtfLongText.Name = "rtfLongText";
      this.rtfLongText.ReadOnly = true;
      this.rtfLongText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
      this.rtfLongText.Size = new System.Drawing.Size(398, 233);
      this.rtfLongText.TabIndex = 1;
      this.rtfLongText.TabStop = false;
      this.rtfLongText.Text = "";
      // 
      // cmdCopyToClipboard
      // 
      this.cmdCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.cmdCopyToClipboard.Location = new System.Drawing.Point(15, 279);
      this.cmdCopyToClipboard.Name = "cmdCopyToClipboard";
      this.cmdCopyToClipboard.Size = new System.Drawing.Size(75, 23);
      this.cmdCopyToClipboard.TabIndex = 4;
      this.cmdCopyToClipboard.Text = "&Copy Text";
      this.cmdCopyToClipboard.UseVisualStyleBackColor = true;
      this.cmdCopyToClipboard.Click += new System.EventHandler(this.cmdCopyToClipboard_Click);
      // 
      // EulaDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cmdDecline;
      this.ClientSize = new System.Drawing.Size(425, 314);
      this.Controls.Add(this.cmdCopyToClipboard);
      this.Controls.Add(this.lblPrompt);
      this.Controls.Add(this.cmdDecline);
      this.Controls.Add(this.cmdAgree);
      this.Controls.Add(this.rtfLongText);
      this.Name = "EulaDialog";
      this.Text = "EulaDialog";
      this.Load += new System.EventHandler(this.EulaDialog_Load);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Label lblPrompt;
    private System.Windows.Forms.Button cmdDecline;
    private System.Windows.Forms.Button cmdAgree;
    private System.Windows.Forms.RichTextBox rtfLongText;
    private System.Windows.Forms.Button cmdCopyToClipboard;
  }
}
