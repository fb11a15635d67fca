using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração NaoDescontarTaraProduto.
    /// </summary>
    public class NaoDescontarTaraProduto : Boleano
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="NaoDescontarTaraProduto"/>
        /// </summary>
        /// <param name="valor">O valor da configuração NaoDescontarTaraProduto</param>
        public NaoDescontarTaraProduto(bool valor)
            : base(valor, "Não descontar tara do produto se a substituição de produtos estiver desativada")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="NaoDescontarTaraProduto"/>
        /// </summary>
        public NaoDescontarTaraProduto()
            : this(false)
        {

        }
    }
}
