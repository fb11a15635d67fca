/*
 * Extension methods that turn strings, numbers and dates into fixed-width Sintegra fields, all
 * ending in the shared Formatar helper. Alphanumeric variants call it with Direcao.Direita and a
 * space filler, while numeric variants use Direcao.Esquerda and a '0' filler. Int, long and
 * decimal values are first turned into text with the pt-BR culture.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Types
{
    public static class Formatos
    {
        public static string FormatarAlfanumericoSintegra(this string valor, int tamanho, bool removerFormatacao = true)
        {
            return valor.Formatar(tamanho, removerFormatacao, false, true, Direcao.Direita, ' ');
        }

        public static string FormatarAlfanumericoSintegra(this int valor, int tamanho)
        {
            CultureInfo ci = new CultureInfo("pt-BR");

            return valor.ToString(ci).Formatar(tamanho, true, false, false, Direcao.Direita, ' ');
        }

        public static string FormatarAlfanumericoSintegra(this int? valor, int tamanho)
        {
            // A null value becomes an empty string, so the field holds only filler. A non-null
            // value uses ToString() with the current culture rather than pt-BR.
            return (!valor.HasValue ? string.Empty : valor.ToString()).Formatar(tamanho, true, false, false, Direcao.Direita, ' ');
        }

        public static string FormatarAlfanumericoSintegra(this decimal valor, int tamanho)
        {
            CultureInfo ci = new CultureInfo("pt-BR");

            // pt-BR uses a comma as the decimal separator, so 12.5m becomes "12,5" before Formatar
            // runs.
            return valor.ToString(ci).Formatar(tamanho, true, false, false, Direcao.Direita, ' ');
        }

        public static string FormatarNumericoSintegra(this string valor, int tamanho, bool removerFormatacao = true)
        {
            return valor.Formatar(tamanho, removerFormatacao, true, false, Direcao.Esquerda, '0');
        }

        public static string FormatarNumericoSintegra(this decimal valor, int tamanho, int casasDecimais, bool removerFormatacao = true)
        {
            // FormatarCampoValor first renders the value with casasDecimais decimal places. Its
            // text then goes through the string numeric overload, and removerFormatacao is passed
            // to both calls.
            return valor.FormatarCampoValor(casasDecimais, tamanho, removerFormatacao).FormatarNumericoSintegra(tamanho, removerFormatacao);
        }

        public static string FormatarNumericoSintegra(this int valor, int tamanho)
        {
            CultureInfo ci = new CultureInfo("pt-BR");

            return valor.ToString(ci).FormatarNumericoSintegra(tamanho);
        }

        public static string FormatarNumericoSintegra(this long valor, int tamanho)
        {
            CultureInfo ci = new CultureInfo("pt-BR");

            return valor.ToString(ci).FormatarNumericoSintegra(tamanho);
        }

        public static string FormatarDataSintegra(this System.DateTime data)
        {
            // A date equal to DateTime.MinValue is treated as having no value. Instead of
            // formatting the date, the number 0 is sent through the int numeric path at width 8.
            if (data.Date != System.DateTime.MinValue.Date)
                return data.FormatarData(FormatoData.AaaaMmDd);
            else
                return FormatarNumericoSintegra(0, 8);
        }
    }
}
