/*
 * Describes a unit conversion factor for output: the factor, whether it multiplies or divides,
 * area and volume flags, an optional alternative price, and dimensions. Two properties build
 * display labels from these fields. The Setar methods store double inputs as decimals, and the
 * Obter properties divide those stored quantities by the factor, rounding to four decimals.
 * FatorConversaoSaidaDtoNull redeclares the settable properties with the same defaults.
 */
#region

using System;
using System.Runtime.Serialization;
using NullGuard;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;

#endregion

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof (FatorConversaoSaidaDtoNull))]
    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class FatorConversaoSaidaDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual double FatorConversaoQuantidade { get; set; }
        /// <summary>
        /// Defaults to multiplication, which the labels show as "*". When false, they show "/".
        /// </summary>
        public virtual bool Multiplicacao { get; set; } = true;
        public virtual bool CalculaMetrosQuadrados { get; set; }
        public virtual bool CalculaMetrosCubicos { get; set; }
        public virtual bool Arredondar { get; set; }
        public virtual bool UtilizaPrecoAlternativo { get; set; }
        public virtual decimal PrecoAlternativo { get; set; }
        public virtual string CodigoBarras { get; set; } = string.Empty;
        public virtual decimal QuantidadeSaldo { get; set; }
        public virtual decimal Comprimento { get; set; }
        public virtual decimal Largura { get; set; }
        public virtual decimal Profundidade { get; set; }
        public virtual decimal QuantidadeAreavolume { get; set; }

        public string DescricaoFator
        {
            get
            {
                var descricaoMultiplicacao = Multiplicacao ? "*" : "/";
                // The price gets at least two and at most ten decimals, and the current culture
                // sets the separator. For example, Descricao "Caixa", factor 12, multiply and
                // price 5.5 give "Caixa | Fator * 12 | 5.50".
                var descricaoPreco = UtilizaPrecoAlternativo ? $" | {PrecoAlternativo:0.00########}" : "";

                return $"{Descricao} | Fator {descricaoMultiplicacao} {FatorConversaoQuantidade}{descricaoPreco}";
            }
        }

        public string DescricaoFatorSimplificada
        {
            get
            {
                var descricaoMultiplicacao = Multiplicacao ? "*" : "/";

                // Same as DescricaoFator but never includes the alternative price.
                return $"{Descricao} | Fator {descricaoMultiplicacao} {FatorConversaoQuantidade}";
            }
        }

        /// <summary>
        /// Returns 0 when the balance is zero; otherwise it divides the balance by the factor and
        /// rounds midpoints away from zero. For example, a balance of 10 and a factor of 3 give
        /// 3.3333.
        /// </summary>
        public double ObterSaldoPorFatorConversao => QuantidadeSaldo != 0 ? Math.Round(Convert.ToDouble(QuantidadeSaldo) / FatorConversaoQuantidade, 4, MidpointRounding.AwayFromZero) : 0;

        /// <summary>
        /// Uses the same divide-and-round steps on the value stored by SetarQuantidade.
        /// </summary>
        public double ObterPorFatorConversao => QuantidadeAreavolume != 0 ? Math.Round(Convert.ToDouble(QuantidadeAreavolume) / FatorConversaoQuantidade, 4, MidpointRounding.AwayFromZero) : 0;

        public void SetarQuantidadeSaldo(double quantidadeSaldo)
        {
            // Convert.ToDecimal throws OverflowException for NaN, infinity or values outside the
            // decimal range.
            QuantidadeSaldo = Convert.ToDecimal(quantidadeSaldo);
        }

        public void SetarQuantidade(double quantidade)
        {
            QuantidadeAreavolume = Convert.ToDecimal(quantidade);
        }
    }

    /// <summary>
    /// Does not redeclare QuantidadeSaldo, so that property and both Obter properties come from the
    /// base class unchanged.
    /// </summary>
    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class FatorConversaoSaidaDtoNull : FatorConversaoSaidaDto
    {
        public override string Descricao { get; set; } = string.Empty;
        public override double FatorConversaoQuantidade { get; set; }
        public override bool Multiplicacao { get; set; } = true;
        public override bool CalculaMetrosQuadrados { get; set; }
        public override bool CalculaMetrosCubicos { get; set; }
        public override bool Arredondar { get; set; }
        public override bool UtilizaPrecoAlternativo { get; set; }
        public override decimal PrecoAlternativo { get; set; }
        public override string CodigoBarras { get; set; } = string.Empty;
        public override decimal QuantidadeAreavolume { get; set; }
        public override decimal Comprimento { get; set; }
        public override decimal Largura { get; set; }
        public override decimal Profundidade { get; set; }
    }
}
