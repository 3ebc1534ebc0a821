/*
 * Reads a named manifest resource of an assembly as text; it returns null when no such resource
 * exists and throws when the name is null or empty.
 */
namespace BaseLibrary {
  using System;
  using System.IO;
  using System.Reflection;

  public static class AssemblyExtensions {
    public static string GetTextFromResource(this Assembly asm, string resourceName) {
      if (string.IsNullOrEmpty(resourceName)) {
        throw new ArgumentNullException("resourceName");
      }

      using (var stream = asm.GetManifestResourceStream(resourceName)) {
        if (stream == null) {
          return null;
        }

        using (var reader = new StreamReader(stream)) {
          return reader.ReadToEnd();
        }
      }
    }
  }
}
