/*
 * Flat row for a printed report about one animal's stay, with its details and its current state.
 * Two computed properties choose a heading and a date from the Alta and Obito flags, and Alta is
 * checked first.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Auxiliares.Internacoes
{
    public class InternacaoRelatorioDto
    {
        public string AnimalDescricao { get; set; } = string.Empty;
        public string AnimalReferencia { get; set; } = string.Empty;
        public string Idade { get; set; } = string.Empty;
        public string Especie { get; set; } = string.Empty;
        public string Raca { get; set; } = string.Empty;
        public string Sexo { get; set; } = string.Empty;

        public DateTime DataHoraInternacao { get; set; } = DateTime.MinValue;
        public bool Alta { get; set; }
        public DateTime DataAlta { get; set; } = DateTime.MinValue;
        public string SituacaoAtualInternacao { get; set; } = string.Empty;

        public bool Obito { get; set; }
        public DateTime DataObito { get; set; } = DateTime.MinValue;

        /// <summary>
        /// When neither flag is set, the free-text current situation becomes the heading.
        /// </summary>
        public string TituloAltaObito => Alta ? "Alta:" : Obito ? "Óbito:" : $"{SituacaoAtualInternacao}";

        /// <summary>
        /// Uses the same precedence as TituloAltaObito, so the heading and date always match.
        /// Example: Alta true and Obito true gives DataAlta formatted to the minute. Neither flag
        /// set gives an empty string.
        /// </summary>
        public string DataAltaObito
        {
            get
            {
                if (Alta)
                {
                    // There is no MinValue check here, so an unset DataAlta is still formatted.
                    return $"{HelperDate.FormatarData(DataAlta, FormatoData.DataHoraMinuto)}";
                }
                if (Obito)
                {
                    return $"{HelperDate.FormatarData(DataObito, FormatoData.DataHoraMinuto)}";
                }
                return string.Empty;
            }
        }
    }
}
