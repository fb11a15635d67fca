/*
 * Fuel item made of a code, a value and a quantity. It can be built through the constructor or
 * fluently: Criar returns an empty instance, each Com method sets one field and returns that same
 * object, and Build copies the current values into a new instance.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public class TefCombustivel
    {
        public TefCombustivel()
        {
        }

        public TefCombustivel(String codigoCombustivel, Decimal valorCombustivel, Decimal quantidadeCombustivel)
        {
            this.CodigoCombustivel = codigoCombustivel;
            this.ValorCombustivel = valorCombustivel;
            this.QuantidadeCombustivel = quantidadeCombustivel;
        }

        public String CodigoCombustivel { get; set; }

        public Decimal ValorCombustivel { get; set; }

        public Decimal QuantidadeCombustivel { get; set; }

        public static TefCombustivel Criar()
        {
            return new TefCombustivel();
        }

        /// <summary>
        /// Changes this instance in place and returns it, so calls can be chained.
        /// </summary>
        public TefCombustivel ComCodigoCombustivel(String codigoCombustivel)
        {
            this.CodigoCombustivel = codigoCombustivel;
            return this;
        }

        public TefCombustivel ComValorCombustivel(Decimal valorCombustivel)
        {
            this.ValorCombustivel = valorCombustivel;
            return this;
        }

        public TefCombustivel ComQuantidadeCombustivel(Decimal quantidadeCombustivel)
        {
            this.QuantidadeCombustivel = quantidadeCombustivel;
            return this;
        }

        /// <summary>
        /// Returns a separate object, so further Com calls on the builder do not change instances
        /// that were already built.
        /// </summary>
        public TefCombustivel Build()
        {
            return new TefCombustivel(this.CodigoCombustivel,
                this.ValorCombustivel,
                this.QuantidadeCombustivel);
        }
    }
}
