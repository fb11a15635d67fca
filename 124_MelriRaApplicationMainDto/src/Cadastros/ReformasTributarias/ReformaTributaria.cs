/*
 * Holds a regular IBS/CBS rate set: a tax situation, a tax classification, and the AliquotaIbsUf,
 * AliquotaIbsMunicipio and AliquotaCbs rates. The regular DTO starts both references at null
 * objects and rejects null on set, while PercentualRegularDtoNull returns fresh null objects and
 * zero rates.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias
{
    public class PercentualRegularDtoNull : PercentualRegularDto
    {
        /// <summary>
        /// Each read builds a new null object, so values set through the inherited setters are
        /// never seen.
        /// </summary>
        public override SituacaoTributariaReformaTributariaDto SituacaoTributariaRegularIbsCbs => new CSTIBSCBSDtoNull();
        public override ClassificacaoTributariaIbsCbsDto ClassificacaoTributariaRegularIbsCbs => new ClassificacaoTributariaIbsCbsDtoNull();
        public override decimal AliquotaIbsUf => decimal.Zero;
        public override decimal AliquotaIbsMunicipio => decimal.Zero;
        public override decimal AliquotaCbs => decimal.Zero;
    }

    [KnownType(typeof(PercentualRegularDtoNull))]
    public class PercentualRegularDto
    {
        private SituacaoTributariaReformaTributariaDto _cstIbsCbs = new CSTIBSCBSDtoNull();
        private ClassificacaoTributariaIbsCbsDto _cClassTribIbsCbsDto = new ClassificacaoTributariaIbsCbsDtoNull();

        public virtual SituacaoTributariaReformaTributariaDto SituacaoTributariaRegularIbsCbs { get => _cstIbsCbs; set => _cstIbsCbs = value ?? throw new ArgumentNullException(nameof(value)); }
        public virtual ClassificacaoTributariaIbsCbsDto ClassificacaoTributariaRegularIbsCbs { get => _cClassTribIbsCbsDto; set => _cClassTribIbsCbsDto = value ?? throw new ArgumentNullException(nameof(value)); }
        public virtual decimal AliquotaIbsUf { get; set; }
        public virtual decimal AliquotaIbsMunicipio { get; set; }
        public virtual decimal AliquotaCbs { get; set; }
        /// <summary>
        /// Formats the situation's Codigo with the "00" pattern, so a numeric code of 5 reads "05".
        /// It reads through the virtual getter, so on the null type it uses the null situation's
        /// code.
        /// </summary>
        public string ToText => $"{SituacaoTributariaRegularIbsCbs.Codigo:00}";
    }
}
