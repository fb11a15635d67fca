/*
 * Holds federal classification codes along with the PIS/COFINS and IPI rule groups. The Null
 * subclass returns empty codes and newly built Null groups, so a chain such as
 * GrupoRegraFiscal.PisCofins on a Null federal DTO never hits a null reference.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class TributacaoFederalIMendesGrupoRegraFiscalDtoNull : TributacaoFederalIMendesGrupoRegraFiscalDto
    {
        public override string Ncm { get { return string.Empty; } }
        public override string Cest { get { return string.Empty; } }
        public override string CodigoAnp { get { return string.Empty; } }
        /// <summary>
        /// A new object is created on each read, so changes made to a returned group are lost on
        /// the next read.
        /// </summary>
        public override GrupoRegraFiscalPisCofinsDto PisCofins { get { return new GrupoRegraFiscalPisCofinsDtoNull(); } }
        public override GrupoRegraFiscalIpiDto Ipi { get { return new GrupoRegraFiscalIpiDtoNull(); } }
    }

    [KnownType(typeof(TributacaoFederalIMendesGrupoRegraFiscalDtoNull))]
    public class TributacaoFederalIMendesGrupoRegraFiscalDto
    {
        public virtual string Ncm { get; set; }
        public virtual string Cest { get; set; }
        public virtual string CodigoAnp { get; set; }
        public virtual GrupoRegraFiscalPisCofinsDto PisCofins { get; set; }
        public virtual GrupoRegraFiscalIpiDto Ipi { get; set; }
    }
}
