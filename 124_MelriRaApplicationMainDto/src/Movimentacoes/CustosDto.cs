/*
 * Holds three decimal cost values, with a null-object subtype that always reports zero.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(CustosDtoNull))]
    public class CustosDto
    {
        public virtual Decimal ValorCusto { get; set; }
        public virtual Decimal ValorCustoMedio { get; set; }
        public virtual Decimal ValorPrecoUltimaCompra { get; set; } 
    }

    /// <summary>
    /// Only the getters are overridden, so writes through the inherited setters are stored but
    /// never read back.
    /// </summary>
    public class CustosDtoNull : CustosDto
    {
        public override Decimal ValorCusto => Decimal.Zero;
        public override Decimal ValorCustoMedio => Decimal.Zero;
        public override Decimal ValorPrecoUltimaCompra => Decimal.Zero;
    }
}
