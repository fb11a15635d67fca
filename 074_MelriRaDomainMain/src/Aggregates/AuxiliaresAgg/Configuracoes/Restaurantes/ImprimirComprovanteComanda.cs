using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração ImprimirComprovanteComanda.
    /// </summary>
    public class ImprimirComprovanteComanda : Boleano
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ImprimirComprovanteComanda"/>
        /// </summary>
        /// <param name="valor">O valor da configuração ImprimirComprovanteComanda</param>
        public ImprimirComprovanteComanda(bool valor)
            : base(valor, "Imprimir comprovante da comanda")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ImprimirComprovanteComanda"/>
        /// </summary>
        public ImprimirComprovanteComanda()
            : this(false)
        {

        }
    }
}
