using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// The base of the ICMS tax situations: code, text and how the item is treated. Each code is a
    /// class of its own; the interface it implements says which values its tax-rate records hold.
    /// </summary>
    public abstract class SituacaoTributaria : CodigoDescricao, ISituacaoTributaria
    {
        protected SituacaoTributaria()
        {
        }

        protected SituacaoTributaria(int codigo, string descricao, Tributacao tipo) : base(codigo, descricao)
        {
            Tipo = tipo;
        }

        public Tributacao Tipo { get; protected set; }

        public CSTICMS ToCSTICMS() => this as CSTICMS;

        public CSOSN ToCSOSN() => this as CSOSN;

        public abstract ISituacaoTributaria ObterSituacaoTributariaInversa();
    }
}
