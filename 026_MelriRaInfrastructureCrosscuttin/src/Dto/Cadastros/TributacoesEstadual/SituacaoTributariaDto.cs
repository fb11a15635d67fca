namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual
{
    /// <summary>
    /// The ICMS tax situation of an item, a CST or a CSOSN by its code, with what the code means
    /// for the calculation.
    /// </summary>
    public class SituacaoTributariaDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual bool IsTributado { get; set; }
        public virtual bool IsNaoTributado { get; set; }
        public virtual bool IsTributadoComSubstituicaoTributaria { get; set; }
        public virtual bool IsSubstituicaoTributaria { get; set; }
        public virtual bool IsTributadoComDiferimentoEReducaoBaseCalculo { get; set; }
        public virtual bool IsTributadoSimplesNacional { get; set; }
        public virtual bool IsSubstituicaoTributariaSimplesNacional { get; set; }
        public virtual bool IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional { get; set; }
    }
}
