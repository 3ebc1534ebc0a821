/*
 * Sets the current thread's culture to the given one on construction and restores the previous
 * culture on Dispose, so a using block scopes the change to that block on that thread.
 */
namespace BaseLibrary {
  using System;
  using System.Globalization;


  public class CultureContext : IDisposable {
    public CultureContext(CultureInfo culture) {
      if (culture == null) {
        throw new ArgumentNullException("culture");
      }
      this._prevCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
      System.Threading.Thread.CurrentThread.CurrentCulture = culture;
    }

    private CultureInfo _prevCulture;

    public void Dispose() {
      System.Threading.Thread.CurrentThread.CurrentCulture = this._prevCulture;
    }
  }
}
