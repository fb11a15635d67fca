using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais.Interfaces;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais
{
    /// <summary>
    /// The IPI of an incoming item: the incoming rule, by the rules of IpiEntrada, with the item's base and
    /// value. Without IPI data the item gets the rule of no code, which IpiEntrada turns into the exempt
    /// one.
    /// </summary>
    public class IpiItemEntrada : IpiEntrada, IIpiItem
    {
        public IpiItemEntrada() : this(TipoCstIpi.Entrada, null, 0, 0, 0, 0, 0, 0)
        {
        }

        public IpiItemEntrada(TipoCstIpi tipoCst, int? codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade,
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
