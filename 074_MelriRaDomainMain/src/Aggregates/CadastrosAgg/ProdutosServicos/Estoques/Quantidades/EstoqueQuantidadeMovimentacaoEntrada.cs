/*
 * Extends the movement stock quantity with a CompoeCustoMedio flag, kept in a private field, that
 * any caller can read but only this class or its subclasses can set.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class EstoqueQuantidadeMovimentacaoEntrada : EstoqueQuantidadeMovimentacao
    {
        private bool compoeCustoMedio;

        public virtual bool CompoeCustoMedio
        {
            get
            {
                return this.compoeCustoMedio;
            }
            protected set
            {
                this.compoeCustoMedio = value;
            }
        }
    }
}
