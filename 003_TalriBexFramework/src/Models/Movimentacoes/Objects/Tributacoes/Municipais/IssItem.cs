using System;
using TalriBex.Framework.Models.Cadastros.TributacoesMunicipais.Objects;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Municipais
{
    /// <summary>
    /// ISS of a service item: the municipal tax rule with the item's base and value. The IRRF
    /// withheld is the base times the IRRF rate, and nothing when it does not exceed the waiver.
    /// </summary>
    public class IssItem : TributacaoIss
    {
        /// <summary>
        /// Default ISS: no CST, rates or values.
        /// </summary>
        public IssItem() : this(0, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero)
        {
        }

        public IssItem(int codigoCstIss, decimal percentual, decimal percentualBaseCalculo, decimal percentualIrrf,
            decimal valorDispensaIrrf, decimal valorBaseCalculo, decimal valor)
            : base(codigoCstIss, percentual, percentualBaseCalculo, percentualIrrf, valorDispensaIrrf, valorBaseCalculo)
        {
            Valor = valor;
        }

        public decimal Valor { get; }

        public decimal ValorIrrf
        {
            get
            {
                var valorIrrf = Math.Round(ValorBaseCalculo * PercentualIrrf / 100, 2);
                return valorIrrf <= ValorDispensaIrrf ? decimal.Zero : valorIrrf;
            }
        }
    }
}
