/*
 * Converts a value with Convert.ChangeType and unwraps Nullable<T> targets, so the string "5" with
 * int? yields the int 5; a null value for a nullable target throws InvalidCastException.
 */
namespace BaseLibrary {
  using System;
  using System.ComponentModel;

  public static class ConvertEx {
    public static object ChangeType(object value, Type conversionType) {
      if (conversionType == null)
        throw new ArgumentNullException("conversionType");

      // Handle nullable types (i.e. int? with string to int?)
      if (conversionType.IsGenericType && conversionType.GetGenericTypeDefinition().Equals(typeof(Nullable<>))) {
        if (value == null) {
          throw new InvalidCastException();
        }

        var nullableConverter = new NullableConverter(conversionType);
        conversionType = nullableConverter.UnderlyingType;
      }

      return Convert.ChangeType(value, conversionType);
    }
  }
}
