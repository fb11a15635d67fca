/*
 * Builds a container adjustment quantity for a given stock and keeps that stock alongside the
 * entered quantity.
 */
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public partial class EstoqueQuantidadeAjusteVasilhame : EstoqueQuantidade
    {
        public virtual Estoque Estoque { get; protected set; }

        public EstoqueQuantidadeAjusteVasilhame()
        {
        }

        public static EstoqueQuantidadeAjusteVasilhame Criar(Estoque estoque, decimal quantidadeInformada)
        {
            // The stock's Id fills both reference arguments.
            return new EstoqueQuantidadeAjusteVasilhame(quantidadeInformada, estoque.Id, estoque.Id, estoque);
        }
    }
}
