/*
 * Base of the IBS/CBS tax situation codes, carried as plain settable properties: the code and its
 * text plus one flag per kind of treatment the calculation can apply. CSTIBSCBSDto inherits from
 * it and adds no members, so every flag here reaches it unchanged.
 */
namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria
{
    /// <summary>
    /// A tax situation of the IBS/CBS tax reform by its code, with what the code means for the
    /// calculation.
    /// </summary>
    public class SituacaoTributariaReformaTributariaDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        /// <summary>
        /// Each flag is an independent bool that starts false. Nothing here ties the flags to
        /// Codigo or stops several from being true at once, so whoever fills the object decides
        /// which ones hold.
        /// </summary>
        public virtual bool IsTributadoIntegralmente { get; set; }
        public virtual bool IsTributadoAliquotaUniforme { get; set; }
        public virtual bool IsTributadoAliquotaUniformeReduzida { get; set; }
        public virtual bool IsAliquotaReduzida { get; set; }
        public virtual bool IsReducaoAliquotaRedutorBaseCalculo { get; set; }
        public virtual bool IsAliquotaFixa { get; set; }
        public virtual bool IsAliquotaFixaProporcional { get; set; }
        public virtual bool IsReducaoBaseCalculo { get; set; }
        public virtual bool IsDiferimento { get; set; }
        public virtual bool IsDiferimentoAliquotaReduzida { get; set; }
        public virtual bool IsSuspensao { get; set; }
        public virtual bool IsIsencao { get; set; }
        public virtual bool IsImunidade { get; set; }
        public virtual bool IsTributadoMonofasica { get; set; }
        public virtual bool IsTransferenciaCredito { get; set; }
        public virtual bool IsAjuste { get; set; }
        public virtual bool IsAjusteIbsNaZfm { get; set; }
        public virtual bool IsTributacaoRegimeEspecifico { get; set; }
        public virtual bool IsExclusaoBaseCalculo { get; set; }
    }
}
