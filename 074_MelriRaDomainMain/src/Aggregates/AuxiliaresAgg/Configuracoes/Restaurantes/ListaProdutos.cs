using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração ListaProdutos.
    /// </summary>
    public class ListaProdutos : Lista
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ListaProdutos"/>
        /// </summary>
        /// <param name="valor">O valor da configuração ListaProdutos</param>
        public ListaProdutos(System.Collections.IEnumerable valor)
            : base(valor, "Produtos")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ListaProdutos"/>
        /// </summary>
        public ListaProdutos()
            : this(new System.Object[] { })
        {

        }
    }
}
