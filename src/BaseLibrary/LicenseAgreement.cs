namespace BaseLibrary {
  using System;
  using System.Diagnostics.CodeAnalysis;

  using Microsoft.Win32;

  /// <summary>
  ///     Helper for managing the IEulaProvider.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class LicenseAgreement : IEulaProvider {
    /// <summary>
    ///     Gets the AgreementText that was passed to the constructor.
    /// </summary>
    public readonly string AgreementText;

    /// <summary>
    /// Consent is stored per application under HKCU\Software\&lt;name&gt;, as a hash of the
    /// agreement text in the value EulaAccepted.
    /// </summary>
    private readonly string ApplicationName;

    private readonly string AgreementHash;

    private const string REG_KEY = @"Software\{0}";
    private const string REG_NAME = "EulaAccepted";

    /// <summary>
    ///     Initializes a new instance of the <see cref="LicenseAgreement" /> class.
    /// </summary>
    /// <param name="applicationName">Name of the application.</param>
    /// <param name="agreementText">The EULA text.</param>
    public LicenseAgreement(string applicationName, string agreementText) {
      if (string.IsNullOrEmpty(applicationName))
        throw new ArgumentNullException("applicationName");
      if (string.IsNullOrEmpty(agreementText))
        throw new ArgumentNullException("agreementText");
      this.ApplicationName = applicationName;
      this.AgreementText = agreementText;
      // Because the stored value is this hash, any change to the agreement text makes earlier
      // consent no longer match.
      this.AgreementHash = new MD5HashCalculator().CalculateHash(this.AgreementText);
    }

    /// <summary>
    ///     Determines whether the user has already been shown and agreed to the EULA.
    /// </summary>
    /// <returns>TRUE if the user already consented.</returns>
    public bool HasUserGivenConsent() {
      // A missing key, a missing value or any registry error counts as no consent.
      try {
        var regKey = Registry.CurrentUser.OpenSubKey(this.RegistryKey, false);
        if (regKey == null)
          return false;
        return Convert.ToString(regKey.GetValue(REG_NAME)).Equals(this.AgreementHash);
      } catch {
        return false;
      }
    }

    /// <summary>
    ///     Stores the users agreement to the EULA.
    /// </summary>
    public void RememberUserHasGivenConsent() {
      // CreateSubKey opens the key if it exists, so consenting again just overwrites the stored
      // hash.
      var regKey = Registry.CurrentUser.CreateSubKey(this.RegistryKey);
      regKey.SetValue(REG_NAME, this.AgreementHash, RegistryValueKind.String);
    }

    private string RegistryKey {
      get {
        return string.Format(REG_KEY, this.ApplicationName);
      }
    }

    /// <summary>
    ///     Shows the UI to ask the user for consent.
    /// </summary>
    /// <returns>TRUE if the user agreed.</returns>
    public bool ShowConsentUI() {
      if (EulaDialog.Show(this.AgreementText)) {
        this.RememberUserHasGivenConsent();
        return true;
      }
      return false;
    }
  }
}
