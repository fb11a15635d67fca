using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN
{
    /// <summary>
    /// A CSOSN (código de situação da operação no Simples Nacional) of ICMS.
    /// </summary>
    public abstract class CSOSN : SituacaoTributaria
    {
        protected CSOSN()
        {
        }

        protected CSOSN(int codigo, string descricao, Tributacao tipo, int codigoCst) : base(codigo, descricao, tipo)
        {
            CodigoCst = codigoCst;
        }

        /// <summary>
        /// The CST of the normal regime that taxes the same way.
        /// </summary>
        public int CodigoCst { get; protected set; }

        public override ISituacaoTributaria ObterSituacaoTributariaInversa() => SituacaoTributariaValueObjectService.ObterPorCodigo(CodigoCst);
    }
}
