/*
 * Builds a manual stock-quantity adjustment entry that keeps the user name, the quantity before
 * the adjustment and the quantity typed in, all settable only by the class and its subclasses.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public partial class EstoqueQuantidadeAjusteManual : EstoqueQuantidade
    {
        public virtual string NomeUsuario { get; protected set; }

        public virtual decimal QuantidadeAnterior { get; protected set; }
        public virtual decimal QuantidadeInformada { get; protected set; }
        public static EstoqueQuantidadeAjusteManual Criar(Estoque estoque, decimal quantidadeInformada, string nomeUsuario)
        {
            // The first argument is the change, informed minus current: a stock at 10 set to 7
            // gives -3, while the current and informed values are also kept as given.
            var estoqueQuantidadeAjusteManual = new EstoqueQuantidadeAjusteManual(quantidadeInformada - estoque.Quantidade, estoque.Id, estoque.Id, nomeUsuario, estoque.Quantidade, quantidadeInformada);
            return estoqueQuantidadeAjusteManual;
        }
       
        public EstoqueQuantidadeAjusteManual() : base()
        {
        }
    }
}
