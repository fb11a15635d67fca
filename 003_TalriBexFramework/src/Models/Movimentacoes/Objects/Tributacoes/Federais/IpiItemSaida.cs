using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais.Interfaces;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais
{
    /// <summary>
    /// The IPI of an outgoing item: the outgoing rule, by the rules of IpiSaida, with the item's base and
    /// value. Without IPI data the item gets the rule of no code, which IpiSaida turns into the exempt
    /// one.
    /// </summary>
    public class IpiItemSaida : IpiSaida, IIpiItem
    {
        public IpiItemSaida() : this(TipoCstIpi.Saida, null, 0, 0, 0, 0, 0, 0)
        {
        }

        public IpiItemSaida(TipoCstIpi tipoCst, int? codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade,
            int codigoEnquadramento, decimal valorBaseCalculo, decimal valor)
            : base(tipoCst, codigoCst, percentualBaseCalculo, percentual, valorUnidade, codigoEnquadramento)
        {
            ValorBaseCalculo = valorBaseCalculo;
            Valor = valor;
        }

        public decimal ValorBaseCalculo { get; }
        public decimal Valor { get; }
    }
}
