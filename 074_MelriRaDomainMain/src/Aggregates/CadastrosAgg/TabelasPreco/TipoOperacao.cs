/*
 * Abstract base that stores a percentage and a price-table calculation base; both are set only
 * through the protected constructor, or left at their defaults by the parameterless one.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco
{
    public abstract class TipoOperacao
    {
        #region Construtor
        protected TipoOperacao(Decimal percentual, BaseCalculoTabelaPreco baseCalculoTabelaPreco)
        {
            this.Percentual = percentual;
            this.BaseCalculoTabelaPreco = baseCalculoTabelaPreco;
        }

        public TipoOperacao()
        {
        }
        #endregion 

        #region Propriedades
        public virtual Decimal Percentual { get; protected set; }

        public virtual BaseCalculoTabelaPreco BaseCalculoTabelaPreco { get; protected set; }
        #endregion

    }
}
