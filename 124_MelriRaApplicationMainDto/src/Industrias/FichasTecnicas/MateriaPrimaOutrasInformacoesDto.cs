/*
 * Shows a raw material's available, needed and producible quantities. When the unit is hours, the
 * needed quantity can be read or written as an hours:minutes text. The getter splits the decimal
 * into whole hours and minutes, and the setter parses the text back into fractional hours.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Industrias.FichasTecnicas
{
    public class MateriaPrimaOutrasInformacoesDto
    {
        public string Descricao { get; set; } = string.Empty;
        public string UnidadeMedida { get; set; } = string.Empty;
        public decimal QuantidadeDisponivel { get; set; }
        public decimal QuantidadeNecessaria { get; set; }
        public decimal QuantidadePossivelProduzir { get; set; }

        public string QuantidadeEmHorasDisplay
        {
            get
            {
                // The cast truncates toward zero, keeping the whole hours. The remaining fraction
                // times 60 is rounded away from zero into minutes. For example, 2.75 gives 2 and
                // 45.
                int inteiro = (int)QuantidadeNecessaria;
                decimal multiplicador = 60;
                int quantidadeNumeros = 3;

                var minutos = (int)System.Math.Round((QuantidadeNecessaria - inteiro) * multiplicador, System.MidpointRounding.AwayFromZero);
                // The hours are formatted to width 3 and the minutes to width 2 by the helper.
                return $"{HelperInteger.ToStringLeftZero(inteiro, quantidadeNumeros)}:{HelperInteger.ToStringLeftZero(minutos, 2)}";
            }
            set
            {
                // Takes the leftmost 3 characters as hours and the rightmost 2 as minutes. For
                // example, "002:30" gives 2 × 60 + 30 = 150 minutes, stored as 2.5.
                var textoHora = HelperString.CopiarTexto(value, Sentido.Esquerda, 3);
                var hora = HelperString.ToInt(textoHora);

                var textoMinuto = HelperString.CopiarTexto(value, Sentido.Direita, 2);
                var minuto = HelperString.ToInt(textoMinuto);

                int totalMinutos = (hora * 60) + minuto;
                QuantidadeNecessaria = (decimal)totalMinutos / 60;
            }
        }
        /// <summary>
        /// True only for a unit exactly equal to "H" in a case-sensitive comparison. A null unit
        /// gives false.
        /// </summary>
        public bool MostrarQuantidadeEmHora => (UnidadeMedida?.Equals("H") ?? false);
    }
}
