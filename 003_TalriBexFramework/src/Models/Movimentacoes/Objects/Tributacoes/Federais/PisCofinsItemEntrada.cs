using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais.Interfaces;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais
{
    /// <summary>
    /// The PIS or COFINS of an incoming item: the incoming rule, by the rules of PisCofinsEntrada, with the item's
    /// bases and values. Without PIS/COFINS data the item gets the rule of no code, which PisCofinsEntrada
    /// turns into the exempt one.
    /// </summary>
    public class PisCofinsItemEntrada : PisCofinsEntrada, IPisCofinsItem
    {
        public PisCofinsItemEntrada() : this(TipoCstPisCofins.Entrada, null, 0, 0, 0, 0, 0, 0, 0, 0, 0)
        {
        }

        public PisCofinsItemEntrada(TipoCstPisCofins tipoCst, int? codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade,
            decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, decimal valorBaseCalculo,
            decimal valor, decimal valorBaseCalculoSt, decimal valorSt)
            : base(tipoCst, codigoCst, percentualBaseCalculo, percentual, valorUnidade, percentualBaseCalculoSubstituicaoTributaria,
                percentualSubstituicaoTributaria)
        {
            ValorBaseCalculo = valorBaseCalculo;
            Valor = valor;
            ValorBaseCalculoSt = valorBaseCalculoSt;
            ValorSt = valorSt;
        }

        public decimal ValorBaseCalculo { get; }
        public decimal Valor { get; }
        public decimal ValorBaseCalculoSt { get; }
        public decimal ValorSt { get; }
    }
}
