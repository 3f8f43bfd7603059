namespace Daldadex.Reporting
{
    using System;

    /// <summary>
    /// Conversions the report builders share.
    /// </summary>
    public static class SupportMethod
    {
        /// <summary>
        /// The whole number in value, or defaultValue when value is null or not a number.
        /// </summary>
        public static int ToInt(string value, int defaultValue)
        {
            int result;
            return int.TryParse(value, out result) ? result : defaultValue;
        }

        /// <summary>
        /// The id as Firebird's UUID_TO_CHAR prints it.
        /// </summary>
        public static string ToFireBird(this Guid id)
        {
            return id.ToString().ToUpper();
        }
    }
}
