/*
 * Reacts to industry-module domain events by writing to stock, physical stock, production order
 * and schedule repositories. When a company is persisted with the industry system type, it seeds
 * the default cost incidences and social charge incidences, skipping any whose Id is already
 * stored. Production stage and order events reserve raw-material quantities, adjust those
 * reservations, move stock and add physical stock entries. The two disassembly events run the same
 * movement steps with return quantities. The class keeps no state beyond its injected
 * repositories, and it never waits for the stock-structure continuations it attaches to stock
 * movements.
 */
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasCusto;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasEncargoSocial;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Domain.Main.Events.IndustriasEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// One instance serves seven event types, and each Handle method works only from its event
    /// payload and the repositories below.
    /// </summary>
    [DoNotVirtualize]
    public class IndustriaHandler :
        IDomainEventHandler<PersistiuEmitenteDomainEvent>,
        IDomainEventHandler<IniciouEtapaProducaoEvent>,
        IDomainEventHandler<ConcluiuEtapaProducaoEvent>,
        IDomainEventHandler<IniciouOrdemProducaoEvent>,
        IDomainEventHandler<TerminouOrdemProducaoEvent>,
        IDomainEventHandler<DesmontouOrdemProducaoEvent>,
        IDomainEventHandler<DesmontouOrdemDesmontagemEvent>
    {
        /// <summary>
        /// Read and write repositories come in pairs per aggregate. Readers are used for existence
        /// checks and lookups by reference, and writers for inserts, updates and stock movements.
        /// </summary>
        private readonly IRepositoryWrite<IncidenciaCusto> _incidenciaCustoRepositoryWrite;
        private readonly IRepositoryRead<IncidenciaCusto> _incidenciaCustoRepositoryRead;
        private readonly IRepositoryWrite<IncidenciaEncargoSocial> _incidenciaEncargoSocialRepositoryWrite;
        private readonly IRepositoryRead<IncidenciaEncargoSocial> _incidenciaEncargoSocialRepositoryRead;
        private readonly IEstoqueRepositoryWrite _estoqueRepositoryWrite;
        private readonly IRepositoryRead<ProdutoServicoEmpresa> _produtoServicoEmpresaRepositoryRead;
        private readonly IEstoqueFisicoQuantidadeRepositoryWrite _estoqueFisicoQuantidadeRepositoryWrite;
        private readonly IRepositoryWrite<OrdemProducao> _ordemProducaoRepositoryWrite;
        private readonly IOrdemProducaoRepositoryRead _ordemProducaoRepositoryRead;
        private readonly IRepositoryRead<ProgramacaoIndustria> _programacaoIndustriaRepositoryRead;
        private readonly IRepositoryBaseWrite<ProgramacaoIndustria> _programacaoIndustriaRepositoryWrite;

        /// <summary>
        /// Construtor.
        /// </summary>
        public IndustriaHandler(
            IRepositoryWrite<IncidenciaCusto> incidenciaCustoRepositoryWrite,
            IRepositoryRead<IncidenciaCusto> incidenciaCustoRepositoryRead,
            IRepositoryWrite<IncidenciaEncargoSocial> incidenciaEncargoSocialRepositoryWrite,
            IRepositoryRead<IncidenciaEncargoSocial> incidenciaEncargoSocialRepositoryRead,
            IEstoqueRepositoryWrite estoqueRepositoryWrite,
            IRepositoryRead<ProdutoServicoEmpresa> produtoServicoEmpresaRepositoryRead,
            IEstoqueFisicoQuantidadeRepositoryWrite estoqueFisicoQuantidadeRepositoryWrite,
            IRepositoryWrite<OrdemProducao> ordemProducaoRepositoryWrite,
            IOrdemProducaoRepositoryRead ordemProducaoRepositoryRead,
            IRepositoryRead<ProgramacaoIndustria> programacaoIndustriaRepositoryRead,
            IRepositoryBaseWrite<ProgramacaoIndustria> programacaoIndustriaRepositoryWrite
        )
        {
            _incidenciaCustoRepositoryWrite = incidenciaCustoRepositoryWrite;
            _incidenciaCustoRepositoryRead = incidenciaCustoRepositoryRead;
            _incidenciaEncargoSocialRepositoryWrite = incidenciaEncargoSocialRepositoryWrite;
            _incidenciaEncargoSocialRepositoryRead = incidenciaEncargoSocialRepositoryRead;
            _estoqueRepositoryWrite = estoqueRepositoryWrite;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _estoqueFisicoQuantidadeRepositoryWrite = estoqueFisicoQuantidadeRepositoryWrite;
            _ordemProducaoRepositoryWrite = ordemProducaoRepositoryWrite;
            _ordemProducaoRepositoryRead = ordemProducaoRepositoryRead;
            _programacaoIndustriaRepositoryRead = programacaoIndustriaRepositoryRead;
            _programacaoIndustriaRepositoryWrite = programacaoIndustriaRepositoryWrite;
        }

        /// <summary>
        /// Evento disparado para persistir incidências de custo padrão para a nova empresa.
        /// </summary>
        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            // Companies of any other system type return here without touching a repository.
            if (domainEvent.Emitente.Sistema.Tipo != Sistema.Industria) return;

            this.CarregarIncidenciaCustoPadrao();
            this.CarregarIncidenciaEncargoSocialPadrao();
        }

        private void CarregarIncidenciaCustoPadrao()
        {
            // Seeding can be repeated without duplicates. For example, if the defaults are A, B
            // and C and B is already stored, only A and C are added.
            foreach (var incidenciaCusto in IncidenciaCustoPadrao.Itens)
            {
                // The existence check is by the default item's Id alone.
                if (!HelperObject.IsNull(_incidenciaCustoRepositoryRead.GetById(incidenciaCusto.Id))) continue;
                _incidenciaCustoRepositoryWrite.Add(incidenciaCusto);
            }
        }

        private void CarregarIncidenciaEncargoSocialPadrao()
        {
            // Follows the same skip-if-present rule as the cost incidences, against its own
            // repository pair.
            foreach (var incidenciaEncargoSocial in IncidenciaEncargoSocialPadrao.Itens)
            {
                if (!HelperObject.IsNull(_incidenciaEncargoSocialRepositoryRead.GetById(incidenciaEncargoSocial.Id))) continue;
                _incidenciaEncargoSocialRepositoryWrite.Add(incidenciaEncargoSocial);
            }
        }

        /// <summary>
        /// Evento disparado para atualizar os dados de um movimento de estoque.
        /// </summary>
        public void Handle(IniciouEtapaProducaoEvent domainEvent)
        {
            // The raw materials' product references are gathered so that GetIn can load all
            // matching company products in one query.
            var produtosIdReferencia = domainEvent.EtapaProducao.MateriasPrimas.Select(x => x.ProdutoReferencia);
            var produtos = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.ProdutoServicoReferencia, produtosIdReferencia);
            // OfType keeps only ProdutoEmpresa entries, so references that resolve to another
            // ProdutoServicoEmpresa subtype add no quantity.
            var quantidades = domainEvent.EtapaProducao.ObterQuantidadesProducao(produtos.OfType<ProdutoEmpresa>());
            _estoqueRepositoryWrite.SalvarQuantidadeReservada(quantidades);
        }

        /// <summary>
        /// Evento disparado quando for concluído a etapa de produção.
        /// </summary>
        public void Handle(ConcluiuEtapaProducaoEvent domainEvent)
        {
            // Works from the stage's predicted raw materials rather than the stage's item list,
            // which the loop below uses.
            var produtosIdReferencia = domainEvent.EtapaOrdemProducao.ObterMateriasPrimasPrevistas().Select(x => x.ProdutoReferencia);
            var produtos = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.ProdutoServicoReferencia, produtosIdReferencia);
            var quantidades = domainEvent.EtapaOrdemProducao.ObterQuantidadesProducao(produtos.OfType<ProdutoEmpresa>());
            // Repeats the stage-start computation, but each quantity goes through Decrementar
            // before it is saved as reserved.
            _estoqueRepositoryWrite.SalvarQuantidadeReservada(quantidades.Select(x => x.Decrementar()));

            foreach (var materiaPrima in domainEvent.EtapaOrdemProducao.Itens)
            {
                // This must run before ObterQuantidadesEfetivar, because both the emptiness check
                // and the movement read what it builds.
                materiaPrima.CriarQuantidadesEfetivar();
                // Items with nothing to effect are skipped, so they get neither a stock movement
                // nor a physical stock entry.
                if (!materiaPrima.ObterQuantidadesEfetivar().Any()) continue;
                // UpdateEstrutura is chained as a continuation of the movement. The cast with as
                // passes null when the item's Estoque is not an IEstoqueBase.
                _estoqueRepositoryWrite.MovimentarEstoque(materiaPrima.ObterQuantidadesEfetivar())
                    .ContinueWith(task => _estoqueRepositoryWrite.UpdateEstrutura(materiaPrima.Estoque as IEstoqueBase));
                // The physical stock entry is written right away, without waiting for the
                // continuation above.
                _estoqueFisicoQuantidadeRepositoryWrite.AdicionarEstoqueProducao(materiaPrima, domainEvent.EmpresaReferencia);
            }
        }

        /// <summary>
        /// Dispara ao iniciar a produção.
        /// </summary>
        public void Handle(IniciouOrdemProducaoEvent domainEvent)
        {
            // The produced product must exist as a ProdutoEmpresa. Otherwise produto is null and
            // reading EstoqueReferencia on the next line throws.
            var produto = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.ProdutoServicoReferencia, domainEvent.OrdemProducao.ProdutoProduzidoReferencia) as ProdutoEmpresa;
            // Adds the order's in-production quantity record against the produced product's stock.
            _estoqueRepositoryWrite.Add(domainEvent.OrdemProducao.ObterEstoqueQuantidadeEmProducao(produto.EstoqueReferencia));
        }

        /// <summary>
        /// Dispara ao terminar o processo de produção.
        /// </summary>
        public void Handle(TerminouOrdemProducaoEvent domainEvent)
        {
            // Same record as at order start, but the stock Id comes from the order's
            // ProdutoProduzidoEstoque instead of a product lookup.
            _estoqueRepositoryWrite.Add(domainEvent.OrdemProducao.ObterEstoqueQuantidadeEmProducao(domainEvent.OrdemProducao.ProdutoProduzidoEstoque.Id));
            // The order's quantities to effect are built before the event is handed to
            // AtualizarEstoqueProdutoProduzido.
            domainEvent.OrdemProducao.CriarQuantidadesEfetivar();
            _estoqueRepositoryWrite.AtualizarEstoqueProdutoProduzido(domainEvent);

            _estoqueFisicoQuantidadeRepositoryWrite.AdicionarEstoqueProducao(domainEvent.OrdemProducao, domainEvent.OrdemProducao.EmpresaReferencia);

            // Linked schedules are updated last, after all stock writes for the finished order.
            this.AtualizarQuantidadeProgramadaFabricacao(domainEvent);
        }

        private void AtualizarQuantidadeProgramadaFabricacao(TerminouOrdemProducaoEvent domainEvent)
        {
            // The company filter is combined with the order filter, so only schedules of the
            // order's own company that point to this order are found.
            var programacoesIndustriaVinculadas = _programacaoIndustriaRepositoryRead.Find(
                ProgramacaoIndustriaSpecification.PorOrdemProducao(
                    EntityBaseEmpresaSpecification<ProgramacaoIndustria>.PorEmpresa(domainEvent.OrdemProducao.EmpresaReferencia),
                    domainEvent.OrdemProducao.Id
                )
            );
            // Select is deferred, so AtualizarOrdemProducao runs on each schedule only as Update
            // enumerates the sequence. When nothing is found, Update receives an empty sequence.
            _programacaoIndustriaRepositoryWrite.Update(programacoesIndustriaVinculadas.Select(x => x.AtualizarOrdemProducao(domainEvent.OrdemProducao)));
        }

        /// <summary>
        /// Dispara ao desmontar ordem de produção.
        /// </summary>
        public void Handle(DesmontouOrdemProducaoEvent domainEvent)
        {
            // Order of steps: reverse the produced product's movement, return the raw materials,
            // then unlock the linked orders.
            this.AtualizarMovimentacaoEstoqueProdutoProduzido(domainEvent);
            this.RetornarItensMovimentadoComoMateriaPrima(domainEvent);
            this.DesvincularOrdensProducaoVinculadas(domainEvent);
        }

        private void DesvincularOrdensProducaoVinculadas(DesmontouOrdemProducaoEvent domainEvent)
        {
            var ordensProducaoVinculadas = domainEvent.OrdemProducao.ObterOrdensProducaoVinculadas();
            // An order with no linked orders returns before querying the repository.
            if (!ordensProducaoVinculadas.Any()) return;
            var ordensProducao = _ordemProducaoRepositoryRead.GetIn(x => x.Id, ordensProducaoVinculadas);
            // Each linked order is loaded by Id and passed through SetarPodeDesmontar, and all of
            // them are saved in one Update call.
            _ordemProducaoRepositoryWrite.Update(ordensProducao.Select(x => x.SetarPodeDesmontar()));
        }

        private void AtualizarMovimentacaoEstoqueProdutoProduzido(DesmontouOrdemProducaoEvent domainEvent)
        {
            // Quantities built by CriarQuantidadesRetornar are read back below through
            // ObterQuantidadesEfetivar.
            domainEvent.OrdemProducao.Desmontagem.CriarQuantidadesRetornar();

            // Unlike the item loops, the produced product's movement has no emptiness check and
            // always runs.
            _estoqueRepositoryWrite.MovimentarEstoque(domainEvent.OrdemProducao.Desmontagem.ObterQuantidadesEfetivar())
                .ContinueWith(task => _estoqueRepositoryWrite.UpdateEstrutura(domainEvent.OrdemProducao.Desmontagem.ProdutoProduzido.Estoque as IEstoqueBase));

            // The physical stock entry for the disassembly is written without waiting for the
            // structure update.
            _estoqueFisicoQuantidadeRepositoryWrite.AdicionarEstoqueProducao(domainEvent.OrdemProducao.Desmontagem, domainEvent.OrdemProducao.EmpresaReferencia);
        }

        private void RetornarItensMovimentadoComoMateriaPrima(DesmontouOrdemProducaoEvent domainEvent)
        {
            // Uses the same loop as stage conclusion, but each item builds return quantities
            // instead of quantities to effect.
            foreach (var materiaPrima in domainEvent.OrdemProducao.Desmontagem.Itens)
            {
                materiaPrima.CriarQuantidadesRetornar();
                // Items with no return quantities are skipped entirely.
                if (!materiaPrima.ObterQuantidadesEfetivar().Any()) continue;
                _estoqueRepositoryWrite.MovimentarEstoque(materiaPrima.ObterQuantidadesEfetivar())
                    .ContinueWith(task => _estoqueRepositoryWrite.UpdateEstrutura(materiaPrima.Estoque as IEstoqueBase));
                _estoqueFisicoQuantidadeRepositoryWrite.AdicionarEstoqueProducao(materiaPrima, domainEvent.OrdemProducao.EmpresaReferencia);
            }
        }

        /// <summary>
        /// Evento disparado quando excluir ordem de desmontagem.
        /// </summary>
        public void Handle(DesmontouOrdemDesmontagemEvent domainEvent)
        {
            // Runs the same two stock steps as order disassembly, but against the disassembly
            // order's data and company. No linked orders are unlocked here.
            this.RetornarMovimentacaoEstoqueProdutoProduzido(domainEvent);
            this.RemoverItensMovimentadoComoMateriaPrima(domainEvent);
        }

        private void RetornarMovimentacaoEstoqueProdutoProduzido(DesmontouOrdemDesmontagemEvent domainEvent)
        {
            // The return quantities must be built before the movement below reads them.
            domainEvent.OrdemDesmontagem.Desmontagem.CriarQuantidadesRetornar();

            // The produced product's stock structure is refreshed only as a continuation of this
            // movement.
            _estoqueRepositoryWrite.MovimentarEstoque(domainEvent.OrdemDesmontagem.Desmontagem.ObterQuantidadesEfetivar())
                .ContinueWith(task => _estoqueRepositoryWrite.UpdateEstrutura(domainEvent.OrdemDesmontagem.Desmontagem.ProdutoProduzido.Estoque as IEstoqueBase));

            // Uses the disassembly order's company reference for the physical stock entry.
            _estoqueFisicoQuantidadeRepositoryWrite.AdicionarEstoqueProducao(domainEvent.OrdemDesmontagem.Desmontagem, domainEvent.OrdemDesmontagem.EmpresaReferencia);
        }

        private void RemoverItensMovimentadoComoMateriaPrima(DesmontouOrdemDesmontagemEvent domainEvent)
        {
            foreach (var materiaPrima in domainEvent.OrdemDesmontagem.Desmontagem.Itens)
            {
                // Each item builds its return quantities first, and items left with none are
                // skipped.
                materiaPrima.CriarQuantidadesRetornar();
                if (!materiaPrima.ObterQuantidadesEfetivar().Any()) continue;
                // The movement and the chained UpdateEstrutura follow the same pattern as in
                // RetornarItensMovimentadoComoMateriaPrima.
                _estoqueRepositoryWrite.MovimentarEstoque(materiaPrima.ObterQuantidadesEfetivar())
                    .ContinueWith(task => _estoqueRepositoryWrite.UpdateEstrutura(materiaPrima.Estoque as IEstoqueBase));
                // The physical stock entry for each returned item uses the disassembly order's
                // company.
                _estoqueFisicoQuantidadeRepositoryWrite.AdicionarEstoqueProducao(materiaPrima, domainEvent.OrdemDesmontagem.EmpresaReferencia);
            }
        }
    }
}
