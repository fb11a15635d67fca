using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração SolicitarQuantidadeItemUnidade.
    /// </summary>
    public class SolicitarQuantidadeItemUnidade : Boleano
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="SolicitarQuantidadeItemUnidade"/>
        /// </summary>
        /// <param name="valor">O valor da configuração SolicitarQuantidadeItemUnidade</param>
        public SolicitarQuantidadeItemUnidade(bool valor)
            : base(valor, "Solicitar quantidade quando o item for unidade")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="SolicitarQuantidadeItemUnidade"/>
        /// </summary>
        public SolicitarQuantidadeItemUnidade()
            : this(false)
        {

        }
    }
}
