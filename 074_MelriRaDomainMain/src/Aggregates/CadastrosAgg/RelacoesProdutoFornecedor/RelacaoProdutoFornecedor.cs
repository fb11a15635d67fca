/*
 * Holds a single supplier Pessoa, which is set only through the constructor and exposed read-only;
 * with the parameterless constructor it stays null.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor
{
    public class RelacaoProdutoFornecedor 
    {
        private readonly Pessoa _fornecedor;

        public RelacaoProdutoFornecedor(Pessoa fornecedor)
        {
            this._fornecedor = fornecedor;
        }

        public RelacaoProdutoFornecedor()
        {
        }

        /// <summary>
        /// There is no setter and the field is readonly, so the supplier cannot change after
        /// construction.
        /// </summary>
        public virtual Pessoa Fornecedor
        {
            get { return this._fornecedor; }
        }
    }
}
