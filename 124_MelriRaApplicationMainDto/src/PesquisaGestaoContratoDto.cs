/*
 * Carries the criteria for a contract search as one object. Every string and code-description
 * property starts non-null, and Ativo and PesquisaAvancada start true, so a new instance can be
 * used without further setup.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto
{
    public class PesquisaGestaoContratoDto : InformacaoBaseDto
    {
        #region Propriedades
        public CodigoDescricaoDto StatusContrato { get; set; } = new CodigoDescricaoDto();
        public int TipoFaturamento { get; set; }
        /// <summary>
        /// Unset date bounds stay at DateTime.MinValue, because DateTime is a value type and cannot
        /// be null.
        /// </summary>
        public DateTime DataHoraInicial { get; set; } = DateTime.MinValue;
        public DateTime DataHoraFinal { get; set; } = DateTime.MinValue;
        public int Situacao { get; set; }
        public string PessoaReferencia { get; set; } = string.Empty;
        public string Informacao { get; set; } = string.Empty;
        public int TipoData { get; set; }
        public string Texto { get; set; } = string.Empty;        
        public bool Ativo { get; set; } = true;
        public bool PesquisaAvancada { get; set; } = true;
        #endregion
    }
}
