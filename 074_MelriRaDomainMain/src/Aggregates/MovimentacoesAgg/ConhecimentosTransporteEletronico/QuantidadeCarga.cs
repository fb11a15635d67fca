/*
 * Holds one cargo quantity: a measurement unit, a quantity, a value and a measure type string. An
 * instance is made either through the four-argument constructor or by starting from Criar, setting
 * fields with the chained Com methods, and finishing with Build. Build copies the current values
 * into a new instance.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class QuantidadeCarga
    {
        #region Construtor
        /// <summary>
        /// This constructor leaves every property at its default: null for UnidadeMedidaCarga and
        /// TipoMedida, and zero for Quantidade and Valor. Criar is the only shown path to it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				private QuantidadeCarga() {
        }

        /// <summary>
        /// Assigns the four arguments unchanged, with no checks, so a null type or a zero or
        /// negative amount is stored as given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public QuantidadeCarga(UnidadeMedidaCarga unidadeMedidaCarga, decimal quantidade, decimal valor, string tipoMedida)
        {
            this.UnidadeMedidaCarga = unidadeMedidaCarga;
            this.Quantidade = quantidade;
            this.Valor = valor;
            this.TipoMedida = tipoMedida;
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// Setters are protected, so after construction only the Com methods or subclasses can
        /// change these values.
        /// </summary>
        public virtual UnidadeMedidaCarga UnidadeMedidaCarga { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected set; }

        public virtual decimal Quantidade { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected set; }

        public virtual decimal Valor { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected set; }

        public virtual string TipoMedida { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected set; }
        #endregion

        #region Métodos Auxiliares Para Facilitar a Testabilidade da Construção da Entidade

        #region Factory

        /// <summary>
        /// Returns an empty instance meant to be filled by the Com methods before Build.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public static QuantidadeCarga Criar()
        {
            return new QuantidadeCarga();
        }

        #endregion


        /// <summary>
        /// Each Com method changes this same instance and returns it so calls can chain. Calling
        /// one twice keeps the last value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public virtual QuantidadeCarga ComUnidadeMedidaCarga(UnidadeMedidaCarga unidadeMedidaCarga) {
			this.UnidadeMedidaCarga = unidadeMedidaCarga;
			return this;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public virtual QuantidadeCarga ComQuantidade(decimal quantidade) {
			this.Quantidade = quantidade;
			return this;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public virtual QuantidadeCarga ComValor(decimal valor) {
			this.Valor = valor;
			return this;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public virtual QuantidadeCarga ComTipoMedida(string tipoMedida) {
			this.TipoMedida = tipoMedida;
			return this;
		}


        /// <summary>
        /// Creates a separate object through the public constructor, so later Com calls on this
        /// instance do not change the result. For example,
        /// Criar().ComQuantidade(10).ComValor(2.5m).Build() gives Quantidade 10 and Valor 2.5, with
        /// a null TipoMedida.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public virtual QuantidadeCarga Build() {
			return new QuantidadeCarga(
			            	this.UnidadeMedidaCarga,
			            	this.Quantidade,
			            	this.Valor,
			            	this.TipoMedida
			            	);
		}
		#endregion Métodos Auxiliares Para Facilitar a Testabilidade da Construção da Entidade
    }
}
