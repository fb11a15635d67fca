/*
 * Creates or repairs an emitter's configuration whenever a PersistiuEmitenteDomainEvent is
 * handled. Handle loads the configuration stored under the emitter id. If there is none, a default
 * one is built and added. If one exists but is not Valido, it is merged with a freshly built
 * default and updated. Building the default runs a get-or-create for each dependency: revenue and
 * expense chart-of-accounts entries, a general cost center, and one sequence per movement type.
 * Each dependency is written only when the lookup finds nothing, so handling the same emitter
 * again reuses the stored records.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class ConfiguracaoHandler : IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly IRepositoryBaseWrite<Configuracao> _configuracaoRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly IRepositoryTreeWrite<PlanoConta> _planoContaRepositoryWrite;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeWrite<CentroCusto> _centroCustoRepositoryWrite;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        /// <summary>
        /// Read only when the NFSe sequence is missing, to find the last service invoice number for
        /// seeding the new sequence.
        /// </summary>
        private readonly IRepositoryEmpresaRead<Movimentacao> _movimentacaoRepositoryRead;

        public ConfiguracaoHandler(IRepositoryBaseWrite<Configuracao> configuracaoRepositoryWrite,
                                   IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                   ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
                                   ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
                                   IRepositoryTreeWrite<PlanoConta> planoContaRepositoryWrite,
                                   IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
                                   IRepositoryTreeWrite<CentroCusto> centroCustoRepositoryWrite,
                                   IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead,
                                   IRepositoryEmpresaRead<Movimentacao> movimentacaoRepositoryRead)
        {
            _configuracaoRepositoryWrite = configuracaoRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _planoContaRepositoryWrite = planoContaRepositoryWrite;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryWrite = centroCustoRepositoryWrite;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
        }

        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            // The configuration is keyed by the emitter id in string form, and the result is cast
            // directly to Configuracao.
            var configuracaoExistente = (Configuracao)_configuracaoRepositoryRead.Get(domainEvent.Emitente.Id.ToString());

            // No stored configuration means this emitter has never been set up, so a complete
            // default is added and the update path is skipped.
            if (HelperObject.IsNull(configuracaoExistente))
            {
                AdicionarConfiguracao(domainEvent.Emitente);

                return;
            }

            AtualizarConfiguracao(domainEvent.Emitente, configuracaoExistente);
        }

        private void AdicionarConfiguracao(Emitente emitente)
        {
            _configuracaoRepositoryWrite.Add(ObterConfiguracao(emitente));
        }

        /// <summary>
        /// A valid configuration is left as is and ObterConfiguracao is never called, so no chart
        /// entries, cost center or sequences are created on that path.
        /// </summary>
        private void AtualizarConfiguracao(Emitente emitente, Configuracao configuracaoExistente)
        {
            if (configuracaoExistente.Valido)
            {
                return;
            }

            // AtualizarConfiguracaoPadrao receives the freshly built default. Building it may
            // already have added missing plans, cost center or sequences before this Update runs.
            _configuracaoRepositoryWrite.Update(configuracaoExistente.AtualizarConfiguracaoPadrao(ObterConfiguracao(emitente)));
        }

        /// <summary>
        /// Resolves every dependency first and then passes them to
        /// ConfiguracaoPadrao.ObterConfiguracaoPadrao. Most sequences are passed by Id. The NFSe
        /// sequence is passed as the whole entity because it comes from ObterSequenciaNfse.
        /// </summary>
        private Configuracao ObterConfiguracao(Emitente emitente)
        {
            var idEmitente = emitente.Id;
            var planoContaReceita = ObterPlanoContaDeReceita();
            var planoContaDespesa = ObterPlanoContaDeDespesa();
            var centroCusto = ObterCentroCusto("1", "Geral");
            // Each candidate is built with null and 0, the seed values for a fresh sequence. The
            // as cast relies on ConfiguracaoPadrao.ObterSequencia returning the subtype that
            // matches the enum value, otherwise null reaches ObterSequencia. The Id belongs to the
            // stored sequence when one exists, or to this candidate when it is added.
            var sequenciaDav = ObterSequencia(ConfiguracaoPadrao.ObterSequencia(idEmitente.ToString(), TipoSequenciaMovimentacao.Dav, null, 0) as SequenciaDav).Id;
            var sequenciaPedidoCompra = ObterSequencia(ConfiguracaoPadrao.ObterSequencia(idEmitente.ToString(), TipoSequenciaMovimentacao.PedidoCompra, null, 0) as SequenciaPedidoCompra).Id;
            var sequenciaControleEntrega = ObterSequencia(ConfiguracaoPadrao.ObterSequencia(idEmitente.ToString(), TipoSequenciaMovimentacao.ControleEntregas, null, 0) as SequenciaControleEntrega).Id;
            var sequenciaLoteNfse = ObterSequencia(ConfiguracaoPadrao.ObterSequencia(idEmitente.ToString(), TipoSequenciaMovimentacao.LoteNfse, null, 0) as SequenciaLoteNFSe).Id;
            // Unlike the other sequences, NFSe numbering may continue from invoices the company
            // has already issued, so it has its own resolution.
            var sequenciaNfse = ObterSequenciaNfse(emitente);
            var sequenciaRpsNfse = ObterSequencia(ConfiguracaoPadrao.ObterSequencia(idEmitente.ToString(), TipoSequenciaMovimentacao.RpsNfse, null, 0) as SequenciaRpsNFSe).Id;
            var sequenciaHospedagem = ObterSequencia(ConfiguracaoPadrao.ObterSequencia(idEmitente.ToString(), TipoSequenciaMovimentacao.Hospedagem, null, 0) as SequenciaHospedagem).Id;
            var sequenciaContrato = ObterSequencia(ConfiguracaoPadrao.ObterSequencia(idEmitente.ToString(), TipoSequenciaMovimentacao.Contrato, null, 0) as SequenciaContrato).Id;
            var sequenciaLocacao = ObterSequencia(ConfiguracaoPadrao.ObterSequencia(idEmitente.ToString(), TipoSequenciaMovimentacao.Locacao, null, 0) as SequenciaLocacao).Id;
            var sequenciaCotacao = ObterSequencia(ConfiguracaoPadrao.ObterSequencia(idEmitente.ToString(), TipoSequenciaMovimentacao.Cotacao, null, 0) as SequenciaCotacao).Id;

            var configuracao = ConfiguracaoPadrao.ObterConfiguracaoPadrao(idEmitente.ToString(),
                                                                          sequenciaPedidoCompra,
                                                                          sequenciaDav,
                                                                          planoContaReceita,
                                                                          planoContaDespesa,
                                                                          centroCusto,
                                                                          sequenciaControleEntrega,
                                                                          sequenciaLoteNfse,
                                                                          sequenciaNfse,
                                                                          sequenciaRpsNfse,
                                                                          sequenciaHospedagem,
                                                                          sequenciaContrato,
                                                                          sequenciaLocacao,
                                                                          sequenciaCotacao);

            return configuracao;
        }

        /// <summary>
        /// Returns the company's stored NFSe sequence if there is one. Otherwise it creates a
        /// sequence seeded from the highest-dated service invoice whose situation is not
        /// Aguardando.
        /// </summary>
        private SequenciaNFSe ObterSequenciaNfse(Emitente emitente)
        {
            var sequenciaNfse = _sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa<SequenciaNFSe>(emitente.Id) as SequenciaNFSe;

            if (HelperObject.IsNotNull(sequenciaNfse))
            {
                return sequenciaNfse;
            }

            // Restricts the search to this company's NotaFiscalServico movements and excludes
            // those still in the Aguardando situation.
            var specification = MovimentacaoSpecification.PorEmpresa(emitente.Id).PorTipo<NotaFiscalServico>().PorSituacaoDiferente<Aguardando>();

            // Sorting descending by DataHoraEmissao makes FindOne return the most recently issued
            // matching invoice.
            var movimentacao = _movimentacaoRepositoryRead.FindOne(specification,
                                                                   string.Empty,
                                                                   SortType.Descending,
                                                                   x => x.DataHoraEmissao);

            // When a matching invoice exists its Numero seeds the sequence, for example 57 gives a
            // candidate built with 57. With no invoice, the null-conditional and ?? give 0.
            // ObterSequencia then re-checks for a stored NFSe sequence before adding the
            // candidate.
            return (ObterSequencia(ConfiguracaoPadrao.ObterSequencia(emitente.Id.ToString(), TipoSequenciaMovimentacao.Nfse, "1", movimentacao?.Numero ?? 0) as SequenciaNFSe) as SequenciaNFSe);
        }

        private PlanoConta ObterPlanoContaDeReceita()
        {
            return ObterPlanoConta("1", "Receitas", TipoPlanoConta.Receita);
        }

        private PlanoConta ObterPlanoContaDeDespesa()
        {
            return ObterPlanoConta("2", "Despesas", TipoPlanoConta.Despesa);
        }

        /// <summary>
        /// Get-or-create keyed only by the unique code. Any existing entry with that code is
        /// returned unchanged, even if its description, type or visivelDre differ. visivelDre
        /// defaults to true for both callers.
        /// </summary>
        private PlanoConta ObterPlanoConta(string codigo, string descricao, TipoPlanoConta tipoPlanoConta, bool visivelDre = true)
        {
            var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(codigo);

            if (HelperObject.IsNull(planoConta))
            {
                planoConta =
                    FluentFactory<PlanoContaFactory>
                        .Init()
                        .SetarCodigoUnico(codigo)
                        .SetarDescricao(descricao)
                        .SetarTipo(tipoPlanoConta)
                        .SetarVisivelDre(visivelDre)
                        .Criar();

                // Persisted immediately so that the returned PlanoConta exists in storage before
                // the configuration refers to it.
                _planoContaRepositoryWrite.Add(planoConta);
            }

            return planoConta;
        }

        /// <summary>
        /// Looks the cost center up by code, but on creation the factory only receives the
        /// description. The code argument therefore affects the lookup alone.
        /// </summary>
        private CentroCusto ObterCentroCusto(string codigo, string descricao)
        {
            var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(codigo);

            if (HelperObject.IsNull(centroCusto))
            {
                centroCusto =
                    FluentFactory<CentroCustoFactory>
                        .Init()
                        .SetarDescricao(descricao)
                        .Criar();

                _centroCustoRepositoryWrite.Add(centroCusto);
            }

            return centroCusto;
        }

        /// <summary>
        /// Generic get-or-create for sequences, matched by type T and the candidate's
        /// EmpresaReferencia. The candidate must be non-null because its EmpresaReferencia is read
        /// first.
        /// </summary>
        private SequenciaMovimentacao ObterSequencia<T>(T sequenciaMovimentacao) where T : SequenciaMovimentacao
        {
            var valor = _sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa<T>(sequenciaMovimentacao.EmpresaReferencia);

            if (HelperObject.IsNotNull(valor))
            {
                // A stored sequence wins and the candidate is discarded, so its seed values never
                // overwrite an existing counter.
                return valor;
            }

            // Only reached when the company has no sequence of type T, so at most one is added per
            // type per call.
            _sequenciaMovimentacaoRepositoryWrite.Add(sequenciaMovimentacao);

            return sequenciaMovimentacao;
        }
    }
}
