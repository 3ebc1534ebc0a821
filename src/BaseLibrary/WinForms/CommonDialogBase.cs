/*
 * Base form for dialogs, with a fixed, non-resizable frame, no minimize or maximize buttons and
 * the system message-box font.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BaseLibrary.WinForms
{
	/// <summary>
	/// Generic base form for using it as a modal dialog or tool window.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class CommonDialogBase : Form
	{
		#region Constructors
		public CommonDialogBase()
		{
			Font = SystemFonts.MessageBoxFont;
			StartPosition = this.ParentForm == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
		}
		#endregion

		#region Public Methods/Properties
		public void SetDefaultCaption()
		{
			// Falls back to the executable's file name when the caption is empty or still equals
			// the class name, so derived forms show a name without setting Text.
			if (Text == GetType().Name || string.IsNullOrWhiteSpace(Text))
				Text = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
		}
		#endregion Public Methods/Properties
	}
}
