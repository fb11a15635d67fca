/*
 * Extension methods read one element of a string array by index and convert it, and every method
 * catches all exceptions. An out-of-range index, a null array or an unparsable value gives an
 * empty string, DateTime.MinValue or decimal zero instead of an error, so callers cannot tell a
 * missing field from a real empty or zero value.
 */
using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions
{
    public static class SatFunctions
    {
        public static string ToStringOrEmpty(this string[] retornoSat, int indice)
        {
            try
            {
                return retornoSat[indice];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string ToStringOrEmptyBase64(this string[] retornoSat, int indice)
        {
            try
            {
                return HelperString.DecodificarBase64ParaString(retornoSat[indice]);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static DateTime ToDateTimeOrMinValue(this string[] retornoSat, int indice, string formato)
        {
            try
            {
                // ParseExact needs the text to match the format string exactly, so any mismatch
                // returns MinValue.
                return DateTime.ParseExact(retornoSat[indice], formato, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        public static decimal ToDecimalOrZero(this string[] retornoSat, int indice)
        {
            try
            {
                // decimal.Parse uses the current culture, so the decimal separator it accepts
                // depends on the machine's settings.
                return decimal.Parse(retornoSat[indice]);
            }
            catch (Exception)
            {
                return decimal.Zero;
            }
        }
    }
}
