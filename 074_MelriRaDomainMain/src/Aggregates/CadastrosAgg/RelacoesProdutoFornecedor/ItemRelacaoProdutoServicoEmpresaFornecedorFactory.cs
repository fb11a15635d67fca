/*
 * Builds a supplier-product relation item through chained setters, then creates either the plain
 * item or its removal subtype. Each Setar method stores one value in a private field and returns
 * the same factory instance, so calls can be chained in any order before Criar. Criar reads every
 * field at once and passes them with the inherited Id to the chosen constructor; any value never
 * set is passed as null or its default. The tax situation is the one value transformed on the way
 * in: an integer code is resolved to an object when it is set.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor
{
    public class ItemRelacaoProdutoServicoEmpresaFornecedorFactory : EntityBaseFactory<ItemRelacaoProdutoServicoEmpresaFornecedorFactory>
    {
        private string _codigoFornecedor;
        private ProdutoServicoEmpresa _produtoServicoEmpresa;
        private FatorConversao _fatorConversao;
        private OperacaoFiscal _operacaoFiscal;
        private Pessoa _fornecedor;
        /// <summary>
        /// Defaults to false, so Criar builds the plain item unless SetarRemover(true) is called.
        /// </summary>
        private bool _remover = false;
        private SituacaoTributaria _situacaoTributaria;
        private string _unidadeMedidaFornecedor;


        public virtual ItemRelacaoProdutoServicoEmpresaFornecedorFactory SetarCodigoFornecedor(string codigoFornecedor)
        {
            this._codigoFornecedor = codigoFornecedor;
            return this;
        }

        public virtual ItemRelacaoProdutoServicoEmpresaFornecedorFactory SetarFornecedor(Pessoa fornecedor)
        {
            this._fornecedor = fornecedor;
            return this;
        }

        public virtual ItemRelacaoProdutoServicoEmpresaFornecedorFactory SetarProdutoServicoEmpresa(ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            this._produtoServicoEmpresa = produtoServicoEmpresa;
            return this;
        }

        public virtual ItemRelacaoProdutoServicoEmpresaFornecedorFactory SetarFatorConversao(FatorConversao fatorConversao)
        {
            this._fatorConversao = fatorConversao;
            return this;
        }

        public virtual ItemRelacaoProdutoServicoEmpresaFornecedorFactory SetarOperacaoFiscal(OperacaoFiscal operacaoFiscal)
        {
            this._operacaoFiscal = operacaoFiscal;
            return this;
        }

        public virtual ItemRelacaoProdutoServicoEmpresaFornecedorFactory SetarRemover(bool remover)
        {
            this._remover = remover;
            return this;
        }

        public virtual ItemRelacaoProdutoServicoEmpresaFornecedorFactory SetarCodigoSituacaoTributaria(int codigoSituacaoTributaria)
        {
            // The lookup runs here, not in Criar, so the field holds the resolved object rather
            // than the integer; the result is whatever ObterPorCodigo returns for that code.
            this._situacaoTributaria = SituacaoTributariaValueObjectService.ObterPorCodigo(codigoSituacaoTributaria);
            return this;
        }

        public virtual ItemRelacaoProdutoServicoEmpresaFornecedorFactory SetarUnidadeMedidaFornecedor(string unidadeMedidaFornecedor)
        {
            this._unidadeMedidaFornecedor = unidadeMedidaFornecedor;
            return this;
        }

        /// <summary>
        /// Fields are not cleared after creation, so calling Criar again yields another item with
        /// the same values and Id.
        /// </summary>
        public virtual ItemRelacaoProdutoServicoEmpresaFornecedor Criar()
        {
            // Both branches pass the same eight arguments in the same order, so a change to the
            // item's constructor parameters has to be made in both calls.
            if (this._remover)
            {
                return new ItemRelacaoProdutoServicoEmpresaFornecedorRemover(this._codigoFornecedor, this._fornecedor, this._produtoServicoEmpresa, this._fatorConversao,
                    this._operacaoFiscal, this._situacaoTributaria, this._unidadeMedidaFornecedor, this.Id);
            }

            return new ItemRelacaoProdutoServicoEmpresaFornecedor(this._codigoFornecedor, this._fornecedor, this._produtoServicoEmpresa, this._fatorConversao,
                this._operacaoFiscal, this._situacaoTributaria, this._unidadeMedidaFornecedor, this.Id);
        }
    }
}
