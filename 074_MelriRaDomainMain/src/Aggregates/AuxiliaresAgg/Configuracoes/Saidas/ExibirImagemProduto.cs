/*
 * Boolean setting for showing the product image during a sale, built on Boleano with a fixed
 * description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ExibirImagemProduto : Boleano
    {
        public ExibirImagemProduto(bool valor) : base(valor, "Exibir imagem do produto ao vender") { }

        /// <summary>
        /// Leaves setup to Boleano.
        /// </summary>
        public ExibirImagemProduto()
        {
        }
    }
}
