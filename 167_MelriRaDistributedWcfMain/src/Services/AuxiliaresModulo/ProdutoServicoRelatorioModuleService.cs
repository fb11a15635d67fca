/*
 * Exposes the report queries of IProdutoServicoRelatorioAppService as WCF operations. Each
 * operation hands its arguments to the app service, usually adding the caller's IUsuarioIdentity,
 * and returns the result unchanged. The service keeps no state beyond the two references set in
 * its constructor, so operations need no particular call order. Methods take four shapes: wrapping
 * a synchronous call in Task.Factory.StartNew, awaiting an app-service Task, returning that Task
 * unawaited, or returning synchronously. Most operations declare the FinanceiroGeral reports
 * right. The four production operations declare the Fiscal reports right,
 * ObterAlteracoesEstoqueMei declares CadastrosProdutos, and three operations declare none.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.ValueObjects;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Utils.Constants;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall makes WCF build a fresh instance for every request, so the two readonly fields are
    /// never shared between requests. ConcurrencyMode.Multiple and UseSynchronizationContext =
    /// false mean operations are not dispatched through a captured synchronization context. As a
    /// result, the awaits below continue wherever the awaited task completes.
    /// </summary>
    [ApplicationErrorHandler]
    [NoProtectedAttribute]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class ProdutoServicoRelatorioModuleService : IProdutoServicoRelatorioModuleService
    {
        /// <summary>
        /// This computes every report; no operation here filters, sorts or reshapes what it
        /// returns.
        /// </summary>
        private readonly IProdutoServicoRelatorioAppService _produtoServicoRelatorioAppService;
        /// <summary>
        /// This is passed to most app-service calls. ObterConferenciaEstoques passes only its
        /// IdEmpresa. ObterProdutoComCondicaoEspecial, ObterListaPrecosProdutoServicoConsolidado
        /// and ObterAlteracoesEstoqueMei do not pass it at all.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Both references are stored as given. A null one fails only when an operation first
        /// dereferences it, and inside a StartNew lambda that failure appears as a faulted task.
        /// </summary>
        public ProdutoServicoRelatorioModuleService(IProdutoServicoRelatorioAppService produtoServicoRelatorioAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _produtoServicoRelatorioAppService = produtoServicoRelatorioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The synchronous app-service call is queued with Task.Factory.StartNew so the WCF
        /// contract can return a Task. The identity goes between the date range and the consolidado
        /// flag. An exception thrown by the app service surfaces through the returned task, not
        /// from this method. The other StartNew operations below follow the same pattern.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<LucroMovimentacaoProdutoDto>> ObterLucroMovimentacaoPorProduto(DateTime dataInicial,
         DateTime dataFinal, bool consolidado)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterLucroMovimentacaoPorProduto(dataInicial, dataFinal, _usuarioIdentity, consolidado);
            });
        }

        /// <summary>
        /// codigoTipoItem and the four filter strings keep their declared order, followed by the
        /// identity. Nothing is validated or defaulted here, so null or empty filters reach the app
        /// service unchanged. Note that marcaReferencia comes before subgrupoReferencia in this
        /// signature.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<CadastroProdutoServicoDto>> ObterCadastroProdutoServico(int codigoTipoItem, string codigoNcm, string codigoGenero, string marcaReferencia,
            string subgrupoReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterCadastroProdutoServico(codigoTipoItem, codigoNcm, codigoGenero, marcaReferencia, subgrupoReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The id string is forwarded as received, so any handling of an unknown or empty id
        /// belongs to the app service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ComposicaoDto>> ObterComposicoes(string idProdutoServicoEmpresa)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterComposicoes(idProdutoServicoEmpresa, _usuarioIdentity);
            });
        }

        /// <summary>
        /// This signature takes subGrupoReferencia before marcaReferencia and forwards them in that
        /// same order, which is the reverse of ObterCadastroProdutoServico. Swapping the two when
        /// editing would silently mix up the filters, since both are strings.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoGradeDto>> ObterProdutosGrade(string subGrupoReferencia,
          string marcaReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterProdutosGrade(subGrupoReferencia, marcaReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The lot number passes through unchanged together with the identity. An empty result is
        /// returned as the app service produced it.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<HistoricoMovimentacaoLoteDto>> ObterHistoricoMovimentacaoLote(string numeroLote)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterHistoricoMovimentacaoLote(numeroLote, _usuarioIdentity);
            });
        }

        /// <summary>
        /// This matches the lot operation, keyed by serial number instead.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<HistoricoMovimentacaoSerialDto>> ObterHistoricoMovimentacaoSerial(string numeroSerial)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterHistoricoMovimentacaoSerial(numeroSerial, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The five arguments keep their declared order. The integer options, such as
        /// codigoOpcaoVendavel and quantidadeEstoqueSaldo, pass as raw ints, so their meaning is
        /// decided only by the app service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoListaDto>> ObterListaProdutos(string tabelaPrecoReferencia, int codigoOpcaoVendavel,
            string fornecedorReferencia, int quantidadeEstoqueSaldo, int codigoOpcaoPesavel)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutos(tabelaPrecoReferencia, codigoOpcaoVendavel, fornecedorReferencia, quantidadeEstoqueSaldo, codigoOpcaoPesavel, _usuarioIdentity);
            });
        }

        /// <summary>
        /// Only the price table reference and the identity are forwarded.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ServicoListaDto>> ObterListaServicos(string tabelaPrecoReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaServicos(tabelaPrecoReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// Both integer codes pass unchanged. Zero or out-of-range values are not rejected here.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoTributosListaDto>> ObterListaProdutosComTributos(int codigoClassificacao, int codigoUf)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutosComTributos(codigoClassificacao, codigoUf, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The subgroup reference is forwarded with the identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoSubgrupoDto>> ObterListaProdutosSubgrupos(string subgrupoReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutosSubgrupos(subgrupoReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The group reference is forwarded with the identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoGrupoDto>> ObterListaProdutosGrupos(string grupoReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutosGrupos(grupoReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// codigoClasseTerapeutica passes as a raw int with no range check.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<MedicamentoControladoDto>> ObterMedicamentosControlados(int codigoClasseTerapeutica)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterMedicamentosControlados(codigoClasseTerapeutica, _usuarioIdentity);
            });
        }

        /// <summary>
        /// Unlike its neighbours, this calls the app service with no arguments. The caller's
        /// identity is therefore not part of the request, and the result can depend only on what
        /// the app service resolves by itself.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoServicoComCondicaoEspecialDto>> ObterProdutoComCondicaoEspecial()
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterProdutoComCondicaoEspecial();
            });
        }

        /// <summary>
        /// Here the identity is the first argument, ahead of diasParaVencer and the two flags. This
        /// order differs from the other calls and must match the app-service signature if either
        /// side changes.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoLoteValidadeDto>> ObterProdutosComValidadeEmXDias(int diasParaVencer, bool exibirItemSemQuantidade, bool exibirItemVencido)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterProdutosComValidadeEmXDias(_usuarioIdentity, diasParaVencer, exibirItemSemQuantidade, exibirItemVencido);
            });
        }

        /// <summary>
        /// The argument order is product id, date range, consolidado, then identity. The dates are
        /// not checked for dataInicial being before dataFinal.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<MovimentacaoProdutoServicoDto>> ObterMovimentacoesProdutoServico(string idProdutoServico, DateTime dataInicial, DateTime dataFinal, bool consolidado)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterMovimentacoesProdutoServico(idProdutoServico, dataInicial, dataFinal, consolidado, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The date range, consolidado flag and subgroup reference are forwarded before the
        /// identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoCurvaAbcDto>> ObterProdutosCurvaAbc(DateTime dataInicial, DateTime dataFinal, bool consolidado, string subgrupoReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterProdutosCurvaAbc(dataInicial, dataFinal, consolidado, subgrupoReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// This is the same as the product version without the subgroup filter.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<GrupoCurvaAbcDto>> ObterGruposCurvaAbc(DateTime dataInicial, DateTime dataFinal, bool consolidado)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterGruposCurvaAbc(dataInicial, dataFinal, consolidado, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The app service already returns a Task here, so it is awaited directly instead of going
        /// through StartNew. The method has no Permissao attribute, so no module right is declared
        /// for it.
        /// </summary>
        public async Task<IEnumerable<RotatividadeProdutoDto>> ObterRotatividadeProdutos(DateTime dataInicial, DateTime dataFinal, string marcaReferencia, string subgrupoReferencia, string fornecedorReferencia, bool consolidado)
        {
            var dados = await _produtoServicoRelatorioAppService.ObterRotatividadeProdutos(
                dataInicial, dataFinal, marcaReferencia, subgrupoReferencia, fornecedorReferencia, consolidado, _usuarioIdentity);
            return dados;
        }

        /// <summary>
        /// The anoA and anoB values keep their order, which decides which year the app service
        /// treats as which. The result is a single ComparativoAnualDto rather than a sequence. No
        /// Permissao attribute is declared.
        /// </summary>
        public async Task<ComparativoAnualDto> ComparativoAnualSaidasPorProduto(int anoA, int anoB, string produtoServicoEmpresaReferencia)
        {
            var dados = await _produtoServicoRelatorioAppService.ComparativoAnualSaidasPorProduto(anoA, anoB, produtoServicoEmpresaReferencia, _usuarioIdentity);
            return dados;
        }

        /// <summary>
        /// Only _usuarioIdentity.IdEmpresa is passed, not the whole identity. It is read inside the
        /// lambda, so it is evaluated when the task runs. No Permissao attribute is declared.
        /// </summary>
        public Task<IEnumerable<RelatorioConferenciaEstoqueDto>> ObterConferenciaEstoques(string produtoServicoEmpresaReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                var dados = _produtoServicoRelatorioAppService.ObterConferenciaEstoques(_usuarioIdentity.IdEmpresa, produtoServicoEmpresaReferencia);
                return dados;
            });
        }

        /// <summary>
        /// This is the only operation with a plain return type. It blocks the dispatching thread
        /// until the app service returns, and any exception is thrown straight from this method.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public IEnumerable<ItemRelatorioProdutoPorFornecedor> ObterProdutosPorFornecedor(string fornecedorReferencia)
        {
            return _produtoServicoRelatorioAppService.ObterProdutosPorFornecedor(fornecedorReferencia, _usuarioIdentity);
        }

        /// <summary>
        /// This operation and the three after it declare the Fiscal reports right instead of
        /// FinanceiroGeral. The app-service call returns a Task and is awaited directly.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.Fiscal, Direito = (int)ModuloFiscal.Relatorios)]
        public async Task<IEnumerable<ItemProduzidoDto>> ObterItensProduzidos(DateTime dataInicial,
            DateTime dataFinal, string ordemProducaoReferencia, string colaboradorReferencia)
        {
            var produzidos = await _produtoServicoRelatorioAppService.ObterItensProduzidos(dataInicial, dataFinal, ordemProducaoReferencia, colaboradorReferencia, _usuarioIdentity);
            return produzidos;
        }

        /// <summary>
        /// Only the date range and the identity are forwarded.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.Fiscal, Direito = (int)ModuloFiscal.Relatorios)]
        public async Task<IEnumerable<InsumoConsumidoDto>> ObterItensConsumidos(DateTime dataInicial,
            DateTime dataFinal)
        {
            var consumidos = await _produtoServicoRelatorioAppService.ObterItensConsumidos(dataInicial, dataFinal, _usuarioIdentity);
            return consumidos;
        }

        /// <summary>
        /// The order-of-production reference narrows the produced items. The app-service Task is
        /// awaited.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.Fiscal, Direito = (int)ModuloFiscal.Relatorios)]
        public async Task<IEnumerable<ItemProduzidoDto>> ObterItensProduzidosComInsumosUtilizados(DateTime dataInicial,
            DateTime dataFinal, string ordemProducaoReferencia)
        {
            var produzidos = await _produtoServicoRelatorioAppService.ObterItensProduzidosComInsumosUtilizados(dataInicial, dataFinal, ordemProducaoReferencia, _usuarioIdentity);
            return produzidos;
        }

        /// <summary>
        /// This has the same shape as the previous method but filters by the produced product's
        /// reference.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.Fiscal, Direito = (int)ModuloFiscal.Relatorios)]
        public async Task<IEnumerable<ItemProduzidoDto>> ObterItensProduzidosComInsumosUtilizadosPorProdutoProduzido(DateTime dataInicial,
            DateTime dataFinal, string produtoProduzidoReferencia)
        {
            var produzidos = await _produtoServicoRelatorioAppService.ObterItensProduzidosComInsumosUtilizadosPorProdutoProduzido(dataInicial, dataFinal, produtoProduzidoReferencia, _usuarioIdentity);
            return produzidos;
        }

        /// <summary>
        /// The federal taxation reference is forwarded with the identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoTributacaoDto>> ObterListaProdutosTributacaoFederal(string tributacaoFederalReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutosTributacaoFederal(tributacaoFederalReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The state taxation reference is forwarded with the identity, in the same shape as the
        /// federal variant.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoTributacaoDto>> ObterListaProdutosTributacaoEstadual(string tributacaoEstadualReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutosTributacaoEstadual(tributacaoEstadualReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The IBS/CBS taxation reference is forwarded with the identity, in the same shape as the
        /// other taxation lists.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoTributacaoDto>> ObterListaProdutosTributacaoIbsCbs(string tributacaoIbsCbsReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutosTributacaoIbsCbs(tributacaoIbsCbsReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The brand reference is forwarded with the identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoMarcaDto>> ObterListaProdutosPorMarca(string marcaReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutosPorMarca(marcaReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The line reference is forwarded with the identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoLinhaDto>> ObterListaProdutosPorLinha(string linhaReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutosPorLinha(linhaReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The collection of price table references is passed through as the same sequence. A null
        /// or empty collection is not handled here. TipoProdutoServico and codigoTipoItem follow it
        /// before the identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public async Task<IEnumerable<RelatorioProdutoServicoTabelaPrecoDto>> ObterRelatorioProdutosServicosTabelaPreco(IEnumerable<string> tabelasPrecoReferencia, TipoProdutoServico tipoProdutoServico, int codigoTipoItem)
        {
            var itens = await _produtoServicoRelatorioAppService.ObterRelatorioProdutosServicosTabelaPreco(
                tabelasPrecoReferencia, tipoProdutoServico, codigoTipoItem, _usuarioIdentity);

            return itens;
        }

        /// <summary>
        /// This awaits a StartNew task around a synchronous call. The caller receives the same
        /// sequence that returning the task directly would give, but exceptions travel through this
        /// method's async state machine.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public async Task<IEnumerable<SaldoStRetidoProdutoDto>> ObterSaldoStRetidoPorProduto(IEnumerable<string> tributacoesEstaduaisReferencia)
        {
            var itens = await Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterSaldoStRetidoPorProduto(tributacoesEstaduaisReferencia, _usuarioIdentity);
            });

            return itens;
        }

        /// <summary>
        /// The identity is not passed. Only the subgroup reference reaches the awaited app-service
        /// call.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public async Task<IEnumerable<ProdutoServicoPrecoEmpresaDto>> ObterListaPrecosProdutoServicoConsolidado(string subGrupoReferencia)
        {
            var itens = await _produtoServicoRelatorioAppService.ObterListaPrecosProdutoServicoConsolidado(subGrupoReferencia);

            return itens;
        }

        /// <summary>
        /// The three references keep their declared order: price table, brand, subgroup.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoListaCatalogoDto>> ObterListaProdutosCatalogo(string tabelaPrecoReferencia, string marcaReferencia, string subGrupoReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutosCatalogo(tabelaPrecoReferencia, marcaReferencia, subGrupoReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// Only the date range and the identity are forwarded. An inverted range is not rejected
        /// here.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoServicoEmpresaHistoricoAlteracaoPrecoDto>> ObterHistoricoAlteracaoPrecos(DateTime dataInicial, DateTime dataFinal)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterHistoricoAlteracaoPrecos(dataInicial, dataFinal, _usuarioIdentity);
            });
        }

        /// <summary>
        /// somenteInvalidos passes unchanged to the awaited app-service call.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public async Task<IEnumerable<RelatorioIntegridadeEstoqueDto>> ObterDadosRelatorioIntegridadeEstoque(bool somenteInvalidos)
        {
            var itens = await _produtoServicoRelatorioAppService.ObterDadosRelatorioIntegridadeEstoque(somenteInvalidos, _usuarioIdentity);

            return itens;
        }

        /// <summary>
        /// This declares the CadastrosProdutos right rather than a reports right. The identity is
        /// not passed. The synchronous call is wrapped in StartNew and then awaited.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.CadastrosProdutos)]
        public async Task<IEnumerable<AlteracaoEstoqueMeiDto>> ObterAlteracoesEstoqueMei(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia)
        {
            var itens = await Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterAlteracoesEstoqueMei(dataInicial, dataFinal, produtoServicoEmpresaReferencia);
            });

            return itens;
        }

        /// <summary>
        /// The identity is the only argument.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoListaCatalogoDto>> ObterListaProdutosBarrasInvalido()
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutosBarrasInvalido(_usuarioIdentity);
            });
        }

        /// <summary>
        /// The identity is the only argument, in the same shape as the barcode list above.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoListaCatalogoDto>> ObterListaProdutosNcmInvalido()
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutosNcmInvalido(_usuarioIdentity);
            });
        }

        /// <summary>
        /// opcaoMostrarProdutos passes as a raw int, so its allowed values are defined by the app
        /// service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoLoteValidadeDto>> ObterProdutosComControleLote(int opcaoMostrarProdutos)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterProdutosComControleLote(opcaoMostrarProdutos, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The price-index, brand and subgroup references keep their declared order, followed by
        /// the identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<CadastroProdutoServicoDto>> ObterListaProdutoServico(string indiceCalculoPrecoVendaReferencia, string marcaReferencia, string subGrupoReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterListaProdutoServico(indiceCalculoPrecoVendaReferencia, marcaReferencia, subGrupoReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The product reference is forwarded with the identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<ProdutoSerialDto>> ObterProdutosComControleSerial(string produtoServicoReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterProdutosComControleSerial(produtoServicoReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// The raw-material reference is forwarded with the identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<MateriaPrimaRelatorioDto>> ObterProdutosProduzidosPorMateriaPrimaUtilizada(string produtoServicoEmpresaReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return _produtoServicoRelatorioAppService.ObterProdutosProduzidosPorMateriaPrimaUtilizada(produtoServicoEmpresaReferencia, _usuarioIdentity);
            });
        }

        /// <summary>
        /// This returns the app-service Task as is, without StartNew or await. An exception the app
        /// service throws before producing its task propagates from this method instead of arriving
        /// as a faulted task.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.FinanceiroGeral, Direito = (int)ModuloFinanceiroGeral.Relatorios)]
        public Task<IEnumerable<LogAlteracaoComposicaoDto>> ObterLogAlteracaoComposicao(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia)
        {
            return _produtoServicoRelatorioAppService.ObterLogAlteracaoComposicao(dataInicial, dataFinal, produtoServicoEmpresaReferencia, _usuarioIdentity);
        }
    }
}
