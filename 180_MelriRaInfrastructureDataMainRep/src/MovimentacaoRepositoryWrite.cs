/*
 * Persists movements in MongoDB and keeps stock reservations in step with them through the estoque
 * repository. Add saves the movement and then applies its reservation. Update first reads the
 * stored copy of the document. From that copy it carries over partial-import items for a DAV, but
 * only on ERP or PDV installations. It also reverses the stored copy's reservation. Only then does
 * it save the new version and apply that version's reservation. A maintenance routine rewrites
 * every NotaFiscalServico with rebuilt search data.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using MelriRa.Domain.Main;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Domain.Main.Projections;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Extensions;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Logging;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MelriRa.Infrastructure.Data.Core;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MongoDB.Driver;
    using System;
    using System.Linq;

    public class MovimentacaoRepositoryWrite : RepositoryWrite<Movimentacao>, IMovimentacaoRepositoryWrite
    {
        readonly IEstoqueRepositoryWrite _estoqueRepositoryWrite;
        readonly Habilitacao _habilitacao;

#region Constructors
        public MovimentacaoRepositoryWrite(IEstoqueRepositoryWrite estoqueRepositoryWrite, Habilitacao habilitacao)
        {
            _estoqueRepositoryWrite = estoqueRepositoryWrite;
            _habilitacao = habilitacao;
        }
#endregion

#region Methods
        /// <summary>
        /// Only movements that implement IMovimentacaoSaidaReservaEstoque change reservations. Any
        /// exception is logged and rethrown unchanged.
        /// </summary>
        public override void Add(Movimentacao entity)
        {
            try
            {
                base.Add(entity);
                // This runs after base.Add, so the reservation is saved only if the insert did not
                // throw.
                this.AdicionarReservaEstoque(entity as Domain.Main.Aggregates.MovimentacoesAgg.Saidas.IMovimentacaoSaidaReservaEstoque);
                entity.Adicionar();
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError(ex.Message, ex);
                throw;
            }
        }
#pragma warning restore CS1591

        /// <summary>
        /// A null input, such as a movement of another type, is a no-op.
        /// </summary>
        private void AdicionarReservaEstoque(IMovimentacaoSaidaReservaEstoque movimentacaoSaidaReservaEstoque)
        {
            if (movimentacaoSaidaReservaEstoque.IsNull())
                return;

            _estoqueRepositoryWrite.SalvarQuantidadeReservada(movimentacaoSaidaReservaEstoque.IncrementarQuantidadesReservadas());
        }

        /// <summary>
        /// Order matters. The reversal step and the partial-import step both read the stored
        /// document, so they must run before base.Update overwrites it. For example, if the stored
        /// version reserved 5 units and the edit reserves 3, the stored 5 is decremented first and
        /// the new 3 is incremented after the save.
        /// </summary>
        public override void Update(Movimentacao entity)
        {
            this.AtualizarItensImportacaoParcial(entity as DocumentoAuxiliarVenda);
            this.AtualizarReservaEstoque(entity as IMovimentacaoSaidaReservaEstoque);

            base.Update(entity);
            this.AdicionarReservaEstoque(entity as IMovimentacaoSaidaReservaEstoque);

            entity.Atualizar();
        }

        /// <summary>
        /// Loads the whole collection into memory and filters by type on the client. It calls
        /// base.Update directly, so no reservation logic runs.
        /// </summary>
        public void RecriarInformacoesPesquisaNotaFiscalServico()
        {
            var listaNotaFiscalServico = this.GetCollection<Movimentacao>().AsQueryable().ToEnumerable().OfType<NotaFiscalServico>().ToListEmptyWhenNull();
            var listaSelecionada = listaNotaFiscalServico;
            foreach (var item in listaSelecionada)
            {
                base.Update((item as Movimentacao).RecriarInformacoesPesquisa());
            }
        }

        private void AtualizarItensImportacaoParcial(DocumentoAuxiliarVenda dav)
        {
            if (dav.IsNull())
                return;

            // Installations other than ERP and PDV keep the partial-import items exactly as sent
            // by the caller.
            if (_habilitacao.DadosArquivoHabilitacao.Sistema != Sistema.ERP && _habilitacao.DadosArquivoHabilitacao.Sistema != Sistema.PDV)
                return;

            // Looks up the persisted version by Id. If it is missing or is not a DAV, nothing is
            // merged.
            var davAtual = this.Collection.Find(x => x.Id.Equals(dav.Id)).FirstOrDefault() as DocumentoAuxiliarVenda;
            if (davAtual.IsNotNull() && davAtual.ItensImportacaoParcial.Any())
            {
                dav.AtualizarItensImportacaoParcial(davAtual);
            }
        }

        private void AtualizarReservaEstoque(IMovimentacaoSaidaReservaEstoque movimentacaoSaidaReservaEstoque)
        {
            if (movimentacaoSaidaReservaEstoque.IsNull())
                return;

            var movimentacaoSaidaReservaEstoqueAtual = this.Collection.Find(x => x.Id.Equals(movimentacaoSaidaReservaEstoque.Id)).FirstOrDefault() as IMovimentacaoSaidaReservaEstoque;
            // If no stored document matches, or it is not a reserving movement, the
            // null-conditional passes null to SalvarQuantidadeReservada.
            _estoqueRepositoryWrite.SalvarQuantidadeReservada(movimentacaoSaidaReservaEstoqueAtual?.DecrementarQuantidadesReservadas());
        }
#pragma warning restore CS1591
#endregion
    }
}
