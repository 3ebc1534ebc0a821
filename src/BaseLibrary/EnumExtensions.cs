/*
 * Returns an enum value's DescriptionAttribute text, or its name when it has none; a value not
 * defined in the enum, such as a combination of flags, throws ArgumentOutOfRangeException.
 */
namespace BaseLibrary {
  using System;
  using System.ComponentModel;


  public static class EnumExtensions {
    public static string GetDescription(this Enum e) {
      if (!Enum.IsDefined(e.GetType(), e)) {
        throw new ArgumentOutOfRangeException("e");
      }

      var fieldInfo = e.GetType().GetField(e.ToString());
      var attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

      if (attributes.Length == 0) {
        return e.ToString();
      }

      return attributes[0].Description;
    }
  }
}
