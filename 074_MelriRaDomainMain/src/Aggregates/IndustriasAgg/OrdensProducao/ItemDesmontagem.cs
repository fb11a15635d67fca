/*
 * Builds the stock-entry quantities that a disassembly item returns to stock for one product. An
 * instance comes from Criar and is set up with ComProdutoReferencia and ComEstoqueRetornado, then
 * linked to a production order, a disassembly order or both. CriarQuantidadesRetornar turns each
 * quantity of the returned movement into an entry tied to that order, and ObterQuantidadesEfetivar
 * hands the result back. PreencherProdutosEmpresa picks the matching company product from a
 * supplied list.
 */
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao {
    public class ItemDesmontagem : IItemEstoqueFisicoOrdemProducao {
        /// <summary>
        /// Stays null until CriarQuantidadesRetornar runs with an order linked, and
        /// ObterQuantidadesEfetivar returns it as it is.
        /// </summary>
        private IEnumerable<EstoqueQuantidadeOrdemProducao> qtds;
        private OrdemProducao ordemProducao;
        private ProdutoEmpresa produtoEmpresa;
        private OrdemDesmontagem ordemDesmontagem;
        private ObjectId _produtoReferencia;
        private EstoqueMovimentacao _estoque;

        private ItemDesmontagem() { }

        public virtual ObjectId ProdutoReferencia {
            get { return this._produtoReferencia; }
            protected set { this._produtoReferencia = value; }
        }

        public virtual EstoqueMovimentacao Estoque {
            get { return this._estoque; }
            protected set { this._estoque = value; }
        }

        public static ItemDesmontagem Criar() {
            return new ItemDesmontagem();
        }

        public virtual ItemDesmontagem ComProdutoReferencia(ObjectId produtoReferencia) {
            this.ProdutoReferencia = produtoReferencia;
            return this;
        }

        public virtual ItemDesmontagem ComEstoqueRetornado(EstoqueMovimentacao estoqueRetornado) {
            this.Estoque = estoqueRetornado;
            return this;
        }

        /// <summary>
        /// Estoque must be set beforehand, because its Quantidades are read here. If both orders
        /// are linked, the disassembly block runs second and its list replaces the production
        /// order's list. If neither order is linked, qtds is left unchanged.
        /// </summary>
        public virtual void CriarQuantidadesRetornar() {
            if (HelperObject.IsNotNull(this.ordemProducao)) {
                var data = this.ordemProducao.ObterDataFimEtapaConcluida();
                // Keeps the same clock fields down to whole seconds and marks them as UTC without
                // converting them, so 10:15:30.750 becomes 10:15:30 UTC. DateTime.MinValue is kept
                // as a marker for having no date.
                data = data.Equals(DateTime.MinValue) ? data : new DateTime(data.Year, data.Month, data.Day, data.Hour, data.Minute, data.Second, DateTimeKind.Utc);

                // Each entry gets a new ObjectId whose timestamp is the order's end date when one
                // exists, and the current time otherwise. The flag is true only when the order's
                // Situacao is Desmontado.
                this.qtds = this.Estoque.Quantidades.Select(x => new EstoqueQuantidadeOrdemProducaoEntrada(x, this.ordemProducao.Id, this.ordemProducao.EmpresaReferencia, this.ordemProducao.Situacao is Desmontado, data.Equals(DateTime.MinValue) ? ObjectId.GenerateNewId() : ObjectId.GenerateNewId(data))).ToListEmptyWhenNull();

            }

            if (HelperObject.IsNotNull(this.ordemDesmontagem)) {
                var data = this.ordemDesmontagem.ObterDataFim();
                data = data.Equals(DateTime.MinValue) ? data : new DateTime(data.Year, data.Month, data.Day, data.Hour, data.Minute, data.Second, DateTimeKind.Utc);

                this.qtds = this.Estoque.Quantidades.Select(x => new EstoqueQuantidadeOrdemProducaoEntrada(x, this.ordemDesmontagem.Id, this.ordemDesmontagem.EmpresaReferencia, this.ordemDesmontagem.Situacao is Desmontado, data.Equals(DateTime.MinValue) ? ObjectId.GenerateNewId() : ObjectId.GenerateNewId(data))).ToListEmptyWhenNull();
            }
        }

        public virtual void ComOrdemProducao(OrdemProducao ordemProducao) {
            this.ordemProducao = ordemProducao;
        }

        public virtual void ComOrdemDesmontagem(OrdemDesmontagem ordemDesmontagem) {
            this.ordemDesmontagem = ordemDesmontagem;
        }

        public virtual IEnumerable<EstoqueQuantidadeOrdemProducao> ObterQuantidadesEfetivar() {
            return this.qtds;
        }

        public virtual ProdutoEmpresa ProdutoEmpresa {
            get { return this.produtoEmpresa; }
        }

        public virtual void PreencherProdutosEmpresa(IEnumerable<ProdutoEmpresa> produtos) {
            // Matches on ProdutoServicoReferencia, takes the first match if there are duplicates,
            // and leaves the field null when nothing matches.
            this.produtoEmpresa = produtos.FirstOrDefault(a => a.ProdutoServicoReferencia.Equals(this.ProdutoReferencia));
        }
    }
}
