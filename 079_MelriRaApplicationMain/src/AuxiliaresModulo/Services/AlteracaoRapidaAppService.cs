/*
 * Records a quick bulk change requested by a user, applies it in the background and lets callers
 * read back its state. The public Executar maps the incoming DTO to an AlteracaoRapida entity,
 * submits it to the write repository, and hands it to the private Executar. The private Executar
 * starts a dedicated thread that branches on the change's Origem to the product, receivable,
 * person or XML-import handlers. It then marks the entity concluded with the item count, or stores
 * an error message, and saves it again in every case. Consultar reloads the stored entity by id,
 * so a caller can follow a change after Executar has already returned.
 */
#region

using System;
using System.Data.Common;
using System.Linq;
using System.Reactive;
using System.Threading;
using MelriRa.Application.Core.Contracts.AlteracoesRapidasModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

#endregion

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class AlteracaoRapidaAppService : IAlteracaoRapidaAppService, IReferenciaEmpresaAppService<AlteracaoRapidaDto>
    {
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositoryWrite;
        private readonly IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;
        private readonly IEstoqueRepositoryWrite _estoqueRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;
        /// <summary>
        /// Holds the unwrapped domain service, taken from the Instancia property of the injected
        /// wrapper in the constructor.
        /// </summary>
        private readonly INCMNBSService _ncmnbsService;
        private readonly IRepositoryBaseWrite<AlteracaoRapida> _alteracaoRapidaRepositoryWrite;
        private readonly IRepositoryRead<AlteracaoRapida> _alteracaoRapidaRepositoryRead;
        private readonly IRepositoryRead<UnidadeMedida> _unidadeMedidaRepositoryRead;
        private readonly IRepositoryRead<Estoque> _estoqueRepositoryRead;
        private readonly IPrecoRepositoryRead _precoRepositoryRead;
        private readonly IRepositoryWrite<ParcelaRecebimento> _parcelaRecebimentoRepositoryWrite;
        private readonly IRepositoryBaseWrite<ProdutoServicoEmpresa> _produtoEmpresaRepositoryBaseWrite;
        private readonly IRepositoryBaseWrite<Preco> _precoRepositoryWrite;
        private readonly IRepositoryBaseWrite<ItemCreditoDebitoCashback> _itemDebitoCreditoCashbackRepositoryWrite;
        private readonly IRepositoryRead<ItemCreditoDebitoCashback> _itemDebitoCreditoCashbackRepositoryRead;
        private readonly IRepositoryRead<TipoSegmentacao> _tipoSegmentacaoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        /// <summary>
        /// Only stores the injected dependencies; no work or validation happens here.
        /// </summary>
        public AlteracaoRapidaAppService(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IProdutoServicoEmpresaRepositoryWrite produtoServicoEmpresaRepositoryWrite,
            IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryBaseWrite<AlteracaoRapida> alteracaoRapidaRepositoryWrite,
            IDomainService<NCMNBSService> ncmnbsService,
            IRepositoryRead<UnidadeMedida> unidadeMedidaRepositoryRead,
            IRepositoryRead<Estoque> estoqueRepositoryRead,
            IPrecoRepositoryRead precoRepositoryRead,
            IRepositoryWrite<ParcelaRecebimento> parcelaRecebimentoRepositoryWrite,
            IRepositoryRead<AlteracaoRapida> alteracaoRapidaRepositoryRead,
            IRepositoryBaseWrite<ProdutoServicoEmpresa> produtoEmpresaRepositoryBaseWrite,
            IRepositoryBaseWrite<Preco> precoRepositoryWrite,
            IPessoaRepositoryWrite pessoaRepositoryWrite,
            IEstoqueRepositoryWrite estoqueRepositoryWrite,
            IRepositoryBaseWrite<ItemCreditoDebitoCashback> itemDebitoCreditoCashbackRepositoryWrite,
            IRepositoryRead<ItemCreditoDebitoCashback> itemDebitoCreditoCashbackRepositoryRead,
            IRepositoryRead<TipoSegmentacao> tipoSegmentacaoRepositoryRead,
            IContaRepositoryRead contaRepositoryRead)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
            _alteracaoRapidaRepositoryWrite = alteracaoRapidaRepositoryWrite;
            // The wrapper is unwrapped once here, so every later call uses the same Instancia.
            _ncmnbsService = ncmnbsService.Instancia;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _unidadeMedidaRepositoryRead = unidadeMedidaRepositoryRead;
            _estoqueRepositoryRead = estoqueRepositoryRead;
            _precoRepositoryRead = precoRepositoryRead;
            _parcelaRecebimentoRepositoryWrite = parcelaRecebimentoRepositoryWrite;
            _alteracaoRapidaRepositoryRead = alteracaoRapidaRepositoryRead;
            _produtoEmpresaRepositoryBaseWrite = produtoEmpresaRepositoryBaseWrite;
            _precoRepositoryWrite = precoRepositoryWrite;
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
            _estoqueRepositoryWrite = estoqueRepositoryWrite;
            _itemDebitoCreditoCashbackRepositoryWrite = itemDebitoCreditoCashbackRepositoryWrite;
            _itemDebitoCreditoCashbackRepositoryRead = itemDebitoCreditoCashbackRepositoryRead;
            _tipoSegmentacaoRepositoryRead = tipoSegmentacaoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
        }
        #region Métodos Públicos

        /// <summary>
        /// The returned DTO is projected right after the worker thread is started, so it shows the
        /// state at that moment and not necessarily the final outcome. Pass its id to Consultar to
        /// see whether the change concluded or failed.
        /// </summary>
        public async System.Threading.Tasks.Task<AlteracaoRapidaResultadoDto> Executar(AlteracaoRapidaDto dto,IUsuarioIdentity usuarioIdentity)
        {
            // The setup runs as a task, and the await finishes once the projection is built, not
            // when the change has been applied.
            return await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // The user's company id is parsed into a reference and used to load the issuing
                // Pessoa, which only the product branches receive.
                var pessoaEmitente = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());
                // Builds the entity from the DTO, stamped with the caller's company id and user
                // name.
                var alteracaoRapida = AlteracaoRapidaProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
                // The entity is submitted to the store before the worker starts; the worker later
                // saves this same instance through UpdateAsync.
                _alteracaoRapidaRepositoryWrite.AddAsync(alteracaoRapida);

                // Returns as soon as the thread has been started, so the work continues after this
                // method and the outer task complete.
                Executar(alteracaoRapida, usuarioIdentity, pessoaEmitente);

                return AlteracaoRapidaProjection.ProjectedAsDto(alteracaoRapida);
            });
        }
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Runs on its own Thread rather than on the calling task. All exceptions are caught inside
        /// the thread body, so a failure is recorded on the entity instead of escaping the thread.
        /// </summary>
        private void Executar(AlteracaoRapida alteracaoRapida, IUsuarioIdentity usuarioIdentity, Pessoa emitente)
        {
            new Thread(() =>
            {
                try
                {
                    // Each branch assigns this count, and the default branch throws, so Concluir
                    // never receives an unassigned value.
                    long qtdItensAlterar;
                    switch (alteracaoRapida.Origem)
                    {
                        case OrigensAlteracoesRapidas.OpcaoOrigemDadosAlteracaoRapida.Produtos:
                            // Products are selected from the change's own criteria within the
                            // user's scope, then changed with the issuer and user name.
                            var produtosServicosEmpresas = ObterProdutosServicosEmpresa(usuarioIdentity, alteracaoRapida);
                            AplicarAlteracao(alteracaoRapida, produtosServicosEmpresas, emitente, usuarioIdentity.NomeUsuario);
                            qtdItensAlterar= produtosServicosEmpresas.Count();
                            break;
                        case OrigensAlteracoesRapidas.OpcaoOrigemDadosAlteracaoRapida.Recebimentos:
                            // The receivables handler both applies the change and returns the
                            // count itself, unlike the other branches, which count their loaded
                            // collection.
                            qtdItensAlterar = ExecutarAlteracaoRecebimentos(usuarioIdentity, alteracaoRapida);
                            break;
                        case OrigensAlteracoesRapidas.OpcaoOrigemDadosAlteracaoRapida.Pessoas:
                            var pessoas = ObterPessoas(alteracaoRapida);
                            AplicarAlteracaoPessoas(alteracaoRapida, pessoas);
                            qtdItensAlterar = pessoas.Count();
                            break;
                        case OrigensAlteracoesRapidas.OpcaoOrigemDadosAlteracaoRapida.ProdutosImportarXML:
                            // Loads only the products whose ids appear in
                            // IdsProdutosServicosSelecionados, each parsed to a reference and
                            // scoped to the user. For example, three selected ids yield at most
                            // three products, and the count recorded is the number found, not the
                            // number requested.
                            var produtosServicosEmpresasImportarXml = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, alteracaoRapida.IdsProdutosServicosSelecionados.Select(x => x.TryParseReferencia()), usuarioIdentity);
                            AplicarAlteracao(alteracaoRapida, produtosServicosEmpresasImportarXml, emitente, usuarioIdentity.NomeUsuario);
                            qtdItensAlterar = produtosServicosEmpresasImportarXml.Count();
                            break;
                        default:
                            // An unhandled origin ends up in the catch below, so the entity is
                            // saved with this message, built from the enum's description, as its
                            // error.
                            throw new Exception($"Origem '{HelperEnum.RetornarDescricao(alteracaoRapida.Origem)}' não foi implementada!");
                    }
                    // Reached only when the selected branch finished without throwing; the count
                    // tells the reader how many items the change covered.
                    alteracaoRapida.Concluir(qtdItensAlterar);
                }
                catch (Exception ex)
                {
                    // Only the message of the exception returned by
                    // HelperException.GetLastException is kept on the entity; the stack trace is
                    // not stored.
                    alteracaoRapida.SetarErro(HelperException.GetLastException(ex).Message);
                }
                finally
                {
                    // Runs after both success and failure, so the stored record always gets either
                    // the concluded state or the error set above.
                    _alteracaoRapidaRepositoryWrite.UpdateAsync(alteracaoRapida);
                }
            }).Start();
        }
        #endregion

        /// <summary>
        /// Parses the id with TryParseReferencia, loads the stored entity and projects it to the
        /// same result DTO that Executar returns.
        /// </summary>
        public AlteracaoRapidaResultadoDto Consultar(string id)
        {
            return AlteracaoRapidaProjection.ProjectedAsDto(_alteracaoRapidaRepositoryRead.GetById(id.TryParseReferencia()));
        }
    }
}
