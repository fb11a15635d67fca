/*
 * Groups a federal tax setup's description with its TributacaoIpi and TributacaoPisCofins parts,
 * which start as null objects so callers can read through them without null checks.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal
{
    [KnownType(typeof(TributacaoFederalDtoNull))]
    public class TributacaoFederalDto : EntityDto
    {
        public virtual string Descricao
        {
            get => descricao;
            set => descricao = value;
        }

        public virtual TributacaoIpiDto TributacaoIpi
        {
            get => tributacaoIpi;
            set => tributacaoIpi = value;
        }

        public virtual TributacaoPisCofinsDto TributacaoPisCofins
        {
            get => tributacaoPisCofins;
            set => tributacaoPisCofins = value;
        }

        /// <summary>
        /// Display text is just the description, so an unnamed setup shows as an empty string.
        /// </summary>
        public override string ToText => Descricao;
        private string descricao = string.Empty;
        /// <summary>
        /// Each instance gets its own null-object instances here, created at construction.
        /// </summary>
        private TributacaoIpiDto tributacaoIpi = new TributacaoIpiDtoNull();
        private TributacaoPisCofinsDto tributacaoPisCofins = new TributacaoPisCofinsDtoNull();
    }
}
