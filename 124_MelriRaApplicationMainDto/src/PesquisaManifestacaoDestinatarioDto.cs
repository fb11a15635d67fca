/*
 * Carries search criteria made of two code-description pairs, a date range, a date-type selector
 * and free text. Reference properties start non-null, and the range starts unset.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto
{
    public class PesquisaManifestacaoDestinatarioDto : InformacaoBaseDto
    {
        #region Propriedades
        public CodigoDescricaoDto Situacao { get; set; } = new CodigoDescricaoDto();
        public CodigoDescricaoDto Historico { get; set; } = new CodigoDescricaoDto();
        /// <summary>
        /// Both bounds default to DateTime.MinValue, so no range is set until the caller assigns
        /// one.
        /// </summary>
        public DateTime DataHoraInicial { get; set; } = DateTime.MinValue;
        public DateTime DataHoraFinal { get; set; } = DateTime.MinValue;
        public string Informacao { get; set; } = string.Empty;
        public int TipoData { get; set; }
        #endregion
    }
}
