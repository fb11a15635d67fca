/*
 * Abstract base for a fee that holds a percentage, the days until receipt and a TipoTaxa.
 * Subclasses supply Descricao, and the Debito and DebitoParcelado flags come from the runtime
 * type.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas {
    public abstract class Taxa {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Taxa(decimal percentualtaxa, int diasrecebimento, TipoTaxa tipoTaxa) {
            PercentualTaxa = percentualtaxa;
            DiasRecebimento = diasrecebimento;
            TipoTaxa = tipoTaxa;
        }

        /// <summary>
        /// Leaves PercentualTaxa and DiasRecebimento at 0 and TipoTaxa at its enum default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Taxa() {
        }

        public abstract string Descricao { get; }

        /// <summary>
        /// Percentual da taxa
        /// </summary>
        public virtual decimal PercentualTaxa { get; protected set; }

        /// <summary>
        /// Dias para recebimento do valor da taxa
        /// </summary>
        public virtual int DiasRecebimento { get; protected set; }
        public virtual TipoTaxa TipoTaxa { get; protected set; }

        /// <summary>
        /// True when the instance is a Debito or derives from it; a type test decides this, not a
        /// stored field.
        /// </summary>
        public virtual bool Debito => this is Debito;
        public virtual bool DebitoParcelado => this is DebitoParcelado;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarTipoTaxa(TipoTaxa tipoTaxa) {
            TipoTaxa = tipoTaxa;
        }
    }
}
