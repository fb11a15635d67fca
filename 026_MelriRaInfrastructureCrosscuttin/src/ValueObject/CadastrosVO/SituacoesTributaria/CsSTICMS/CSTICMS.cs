using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// A CST (código de situação tributária) of ICMS in the normal regime, table B of the tax
    /// situation codes.
    /// </summary>
    public abstract class CSTICMS : SituacaoTributaria
    {
        protected CSTICMS()
        {
        }

        protected CSTICMS(int codigo, string descricao, Tributacao tipo, int codigoCsosn) : base(codigo, descricao, tipo)
        {
            CodigoCsosn = codigoCsosn;
        }

        /// <summary>
        /// The CSOSN of Simples Nacional that taxes the same way.
        /// </summary>
        public int CodigoCsosn { get; protected set; }

        public override ISituacaoTributaria ObterSituacaoTributariaInversa() => SituacaoTributariaValueObjectService.ObterPorCodigoCsosn(CodigoCsosn);
    }
}
