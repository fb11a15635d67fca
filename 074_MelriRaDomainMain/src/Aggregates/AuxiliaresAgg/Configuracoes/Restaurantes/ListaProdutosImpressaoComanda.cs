using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração ListaProdutosImpressaoComanda.
    /// </summary>
    public class ListaProdutosImpressaoComanda : Lista
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ListaProdutosImpressaoComanda"/>
        /// </summary>
        /// <param name="valor">O valor da configuração ListaProdutosImpressaoComanda</param>
        public ListaProdutosImpressaoComanda(System.Collections.IEnumerable valor)
            : base(valor, "Lista de itens para adicionar ao impresso da comanda")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ListaProdutosImpressaoComanda"/>
        /// </summary>
        public ListaProdutosImpressaoComanda()
            : this(new System.Object[] { })
        {

        }
    }
}
