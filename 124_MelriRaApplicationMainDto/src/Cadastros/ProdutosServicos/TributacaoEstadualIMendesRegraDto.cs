/*
 * Holds one state tax rule keyed by Uf, with ICMS, ICMS-ST, FCP, IVA, CFOP and legal-basis values.
 * The Null subclass stands in with empty strings and zeros, so callers can read every field
 * without checking for null.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    /// <summary>
    /// Only the getters are overridden, so assignments go to the inherited backing fields while
    /// reads keep returning the fixed values. As a result, a Null instance can never be filled in.
    /// </summary>
    public class TributacaoEstadualIMendesRegraDtoNull : TributacaoEstadualIMendesRegraDto
    {
        public override string Uf { get { return string.Empty; } }
        public override decimal PercentualIcmsPdv { get { return 0; } }
        public override string TributacaoEcf { get { return string.Empty; } }
        public override string CodigoSituacaoTributaria { get { return string.Empty; } }
        public override decimal PercentualIcms { get { return 0; } }
        public override decimal ReducaoBaseCalculoIcms { get { return 0; } }
        public override decimal ReducaoBaseCalculoIcmsSt { get { return 0; } }
        public override decimal PercentualIcmsSt { get { return 0; } }
        public override decimal Iva { get { return 0; } }
        public override decimal Fcp { get { return 0; } }
        public override string CodigoBeneficioFiscal { get { return string.Empty; } }
        public override int CfopVenda { get { return 0; } }
        public override decimal ReducaoBaseCalculoIcmsEfetivo { get { return 0; } }
        public override decimal PercentualIcmsEfetivo { get { return 0; } }
        public override string AmparoLegal { get { return string.Empty; } }
    }

    /// <summary>
    /// Nothing in the base class is initialized, so its string properties start as null and its
    /// numbers as zero. Only the Null subclass guarantees empty strings.
    /// </summary>
    [KnownType(typeof(TributacaoEstadualIMendesRegraDtoNull))]
    public class TributacaoEstadualIMendesRegraDto
    {
        public virtual string Uf { get; set; }
        public virtual decimal PercentualIcmsPdv { get; set; }
        public virtual string TributacaoEcf { get; set; }
        public virtual string CodigoSituacaoTributaria { get; set; }
        public virtual decimal PercentualIcms { get; set; }
        public virtual decimal ReducaoBaseCalculoIcms { get; set; }
        public virtual decimal ReducaoBaseCalculoIcmsSt { get; set; }
        public virtual decimal PercentualIcmsSt { get; set; }
        public virtual decimal Iva { get; set; }
        public virtual decimal Fcp { get; set; }
        public virtual string CodigoBeneficioFiscal { get; set; }
        /// <summary>
        /// Because CfopVenda is an int, the Null value 0 looks the same as an unset field on a base
        /// instance.
        /// </summary>
        public virtual int CfopVenda { get; set; }
        public virtual decimal ReducaoBaseCalculoIcmsEfetivo { get; set; }
        public virtual decimal PercentualIcmsEfetivo { get; set; }
        public virtual string AmparoLegal { get; set; }
    }
}
