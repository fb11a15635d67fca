/*
 * Holds the packaging data for a shipment: how many volumes, their kind, mark, numbering and net
 * and gross weight. Values are set once through the constructor, usually via VolumeFactory, and
 * the protected setters keep other code from changing them.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
	public class Volume
	{
		#region Propriedades
		public virtual int Quantidade { get; protected set; }
		public virtual string Especie { get; protected set; }
		public virtual string Marca { get; protected set; }
		public virtual string Numeracao { get; protected set; }
		public virtual decimal PesoLiquido { get; protected set; }
		public virtual decimal PesoBruto { get; protected set; }
		#endregion Propriedades

		#region Construtores
	    /// <summary>
	    /// Leaves every property at its default, so Quantidade and the weights are 0 and the
	    /// strings are null.
	    /// </summary>
	    public Volume()
        {
			
        }

        /// <summary>
        /// Copies each argument as given and does no checks, so negative quantities or a gross
        /// weight below the net weight are kept.
        /// </summary>
        public Volume(int quantidade, string especie, string marca, string numeracao, decimal pesoLiquido, decimal pesoBruto)
        {            
            this.Quantidade = quantidade;
            this.Especie = especie;
            this.Marca = marca;
            this.Numeracao = numeracao;
            this.PesoLiquido = pesoLiquido;
            this.PesoBruto = pesoBruto;            
        }
        #endregion Construtores

	}
}
