/*
 * Exposes sales and outgoing-movement report queries as a WCF service. Each operation passes its
 * date range and filters to the injected report application service and returns that service's
 * result unchanged, doing no computing of its own. Every operation carries the same
 * PermissaoAttribute values, and the class also carries ApplicationErrorHandlerAttribute and
 * ProtectedAttribute. The identity received at construction goes to the application service whole,
 * as its IdEmpresa value only, or not at all, depending on the operation. Operations also differ
 * in how they return. One answers synchronously, many wrap a blocking application-service call in
 * Task.Factory.StartNew, and the rest return or await a task the application service already
 * produces.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Security.Permissions;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;


namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall makes WCF build a new instance for every incoming call, so the two fields below are
    /// never shared between calls. Because each instance serves one call, ConcurrencyMode.Multiple
    /// cannot put two requests on the same instance, and the fields need no locking. The
    /// constructor runs once per call, so any cost it has is paid on every request.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [ProtectedAttribute]
    public class MovimentacaoSaidaRelatorioModuleService : IMovimentacaoSaidaRelatorioModuleService
    {
        /// <summary>
        /// Target of every operation in this class. Each method is a one-line delegation to a
        /// method of this service, so report behaviour, validation and result shape are decided
        /// there.
        /// </summary>
        private readonly IMovimentacaoSaidaRelatorioAppService _movimentacaoSaidaRelatorioAppService;
        /// <summary>
        /// Identity that is forwarded to the application service. Some operations pass the whole
        /// object, others only its IdEmpresa property, and a few pass neither.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Both dependencies are stored exactly as given, and nothing here checks them. Each
        /// instance keeps the identity it was built with for the whole of its single call.
        /// </summary>
        public MovimentacaoSaidaRelatorioModuleService(IMovimentacaoSaidaRelatorioAppService movimentacaoSaidaRelatorioAppService, IUsuarioIdentity usuarioIdentity)
        {
            _movimentacaoSaidaRelatorioAppService = movimentacaoSaidaRelatorioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The permission demand is declared per method rather than on the class. Each operation in
        /// this file repeats the same Modulo and Direito pair, so access to one operation can be
        /// changed without touching the others.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public TotalMovimentadoPorTributacaoDto TotalVendidoPorTributacao(DateTime dataInicial, DateTime dataFinal,
                                                                            string usuarioReferencia, int origemMovimentacao, int situacaoMovimentacao)
        {

            // This is the only operation that returns a plain DTO instead of a Task. The WCF call
            // therefore holds its thread until the application service returns, and any exception
            // surfaces directly to the error handling around the call.
            return _movimentacaoSaidaRelatorioAppService.TotalVendidoPorTributacao(dataInicial, dataFinal, usuarioReferencia, origemMovimentacao,
                                                                                        situacaoMovimentacao, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<ComposicaoVendidaDto>> ObterComposicoesVendidas(DateTime dataInicial, DateTime dataFinal)
        {
            // Task.Factory.StartNew queues the blocking application-service call on the current
            // task scheduler, and the returned task completes with its result. The task is
            // Task<IEnumerable<ComposicaoVendidaDto>>, so the service method must return the
            // sequence itself and not a task. An exception it throws is stored in the returned
            // task and does not escape this method synchronously. The lambda captures the
            // parameters and the identity field, which are read when the task runs.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterComposicoesVendidas(dataInicial, dataFinal, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidos(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado, bool agruparPorValorUnitario)
        {
            // The (bool) cast on consolidado leaves the value unchanged because the parameter is
            // already bool. agruparPorValorUnitario is passed along as received, with the identity
            // as the last argument.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterItensVendidos(dataInicial, dataFinal, tipo, (bool)consolidado, agruparPorValorUnitario, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosComTributacao(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado)
        {
            // Same StartNew wrapping as the items-sold query, but without the unit-value grouping
            // flag. The application service adds the tax data for each item.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterItensVendidosComTributacao(dataInicial, dataFinal, tipo, (bool)consolidado, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<ItemMovimentadoTributacaoPisCofinsDto>> ObterItensVendidosComTributacaoPisCofins(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado)
        {
            // This variant returns ItemMovimentadoTributacaoPisCofinsDto instead of
            // ItemMovimentadoDto, so callers of the PIS/COFINS report get a different element type
            // from the other item queries.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterItensVendidosComTributacaoPisCofins(dataInicial, dataFinal, tipo, (bool)consolidado, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosPorLocalizacao(DateTime dataInicial, DateTime dataFinal, string localizacaoReferencia, bool consolidado)
        {
            // localizacaoReferencia is forwarded as received, including null or an empty string.
            // How such a value filters is decided by the application service.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterItensVendidosPorLocalizacao(dataInicial, dataFinal,
                                                                                                                            localizacaoReferencia,(bool)consolidado, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<MovimentacaoPorConvenioDto>> ObterMovimentacoesPorConvenio(DateTime dataInicial, DateTime dataFinal, 
                                                                                                    string convenioReferencia, bool consolidado)
        {
            // The agreement reference filters the movements. consolidado goes through the cast
            // unchanged, and the identity is appended last.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterMovimentacoesPorConvenio(dataInicial, dataFinal,
                                                                                                                        convenioReferencia, (bool)consolidado, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<MovimentacaoRelatorioBaseDto>> ObterMovimentacoesPorVendedor(DateTime dataInicial, DateTime dataFinal, string vendedorReferencia,
                                                                                              CodigoDescricaoDto origemDto, bool consolidado)
        {
            // The origin filter here is a CodigoDescricaoDto object rather than an int code. It is
            // passed by reference to the application service as it is.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterMovimentacoesPorVendedor(dataInicial, dataFinal,
                                                                                                                            vendedorReferencia, origemDto, (bool)consolidado, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<MovimentacaoPorPessoaDto>> VendasPorCliente(DateTime dataInicial, DateTime dataFinal,
                                                       int origem, bool consolidado)
        {
            // Storing the task in retorno before returning it changes nothing; it behaves like
            // returning the StartNew task directly. origem is an int code here.
            var retorno = (Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.VendasPorCliente(dataInicial, dataFinal, 
                                                                                                    origem, (bool)consolidado, _usuarioIdentity)));
            return retorno;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<MovimentacaoPorUfDto>> VendasPorUf(DateTime dataInicial, DateTime dataFinal)
        {
            // Only the two dates reach the application service; no identity or IdEmpresa is passed
            // to this call.
            var retorno = (Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.VendasPorUf(dataInicial, dataFinal)));
            return retorno;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<VendasPorUfDetalhadoDto>> VendasPorUfDetalhado(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, int uf, 
                                                                                                      bool agrupar)
        {
            // Unlike the plain UF report, this one passes a person reference, a uf int, the
            // agrupar flag and the full identity.
            var retorno = (Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.VendasPorUfDetalhado(dataInicial, dataFinal,
                                                                                                        pessoaReferencia, uf, agrupar, _usuarioIdentity)));
            return retorno;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<MovimentacaoPorMunicipioDto>> MovimentacoesPorMunicipio(DateTime dataInicial, DateTime dataFinal, string vendedorReferencia,
                                                                                                int origem, int situacao)
        {
            // The seller reference and the origin and situation codes are forwarded, but no
            // identity is passed to this call.
            var retorno = (Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.MovimentacoesPorMunicipio(dataInicial, dataFinal,
                                                                                                                               vendedorReferencia, origem, situacao)));
            return retorno;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<VendasPorProdutoDto>> VendasPorProduto(DateTime dataInicial, DateTime dataFinal,
                                                                                CodigoDescricaoDto preco, bool consolidado, string usuarioReferencia)
        {
            // Two user-related values travel together: usuarioReferencia, chosen by the caller as
            // a filter, and _usuarioIdentity, the identity this instance was built with. The preco
            // object selects the price and is passed as received.
            var retorno = (Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.VendasPorProduto(dataInicial, dataFinal,
                                                                                                                       preco, consolidado, usuarioReferencia, _usuarioIdentity)));
            return retorno;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<VendasPorOperadorDto> VendasPorOperador(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia,
                                                                    int origemMovimentacao, int situacaoMovimentacao)
        {
            // Returns a single VendasPorOperadorDto rather than a sequence. The origin and
            // situation arrive as int codes.
            var retorno = (Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.VendasPorOperador(dataInicial, dataFinal,
                                                                                                                     usuarioReferencia, origemMovimentacao, situacaoMovimentacao, _usuarioIdentity)));
            return retorno;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<VendasPorOperadorDto> MovimentacoesPorOperador(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia,
                                                                    CodigoDescricaoDto origem, int situacaoMovimentacao)
        {
            // Produces the same VendasPorOperadorDto type as VendasPorOperador, but takes the
            // origin as a CodigoDescricaoDto and calls a different application-service method.
            var retorno = (Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.MovimentacoesPorOperador(dataInicial, dataFinal,
                                                                                                                     usuarioReferencia, origem, situacaoMovimentacao, _usuarioIdentity)));
            return retorno;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<RelatorioTotalMovimentadoPorVendedorDto>> TotalMovimentadoPorVendedor(
                                                    string vendedorId, DateTime dataInicial, DateTime dataFinal,
                                                    CodigoDescricaoDto origem, int situacaoMovimentacao)
        {
            // Returns the application service's own task without await or StartNew. An exception
            // thrown before that task is created propagates synchronously from this method, and a
            // fault inside the task reaches the caller through the task. vendedorId comes first in
            // both parameter lists.
            return _movimentacaoSaidaRelatorioAppService.TotalMovimentadoPorVendedor(vendedorId, dataInicial, dataFinal,
                                                                                            origem, situacaoMovimentacao, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<MedicamentoControladoMovimentadoDto>> MedicamentosControladosVendidos(DateTime dataInicial, DateTime dataFinal,
                                                             CodigoDescricaoDto classeTerapeutica, bool consolidado)
        {
            // The therapeutic-class filter is a CodigoDescricaoDto passed through as received,
            // followed by consolidado and the identity.
            var retorno = (Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.MedicamentosControladosVendidos(dataInicial, dataFinal,
                                                                                                                        classeTerapeutica, consolidado, _usuarioIdentity)));
            return retorno;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<HistoricoObjetoDto>> ObterHistoricoObjeto(
                                                    string objetoReferencia, FiltroDataHoraDavOs filtroData, DateTime dataInicial, DateTime dataFinal,
                                                    CodigoDescricaoDto situacaoMovimentacao, string tecnicoReferencia, bool consolidado)
        {
            // filtroData picks which date the range applies to, using the FiltroDataHoraDavOs
            // enum. The situation is a CodigoDescricaoDto, and the technician reference and
            // consolidado follow before the identity.
            var retorno = (Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterHistoricoObjeto(objetoReferencia, filtroData,
                                                            dataInicial, dataFinal, situacaoMovimentacao, tecnicoReferencia, consolidado, _usuarioIdentity)));
            return retorno;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<RelatorioVendasCartaoDto>> ObterRelatorioVendasCartao(DateTime dataInicial, DateTime dataFinal)
        {
            // The application service already returns a task, so this method awaits it instead of
            // wrapping it in StartNew. Being async, any exception the call throws is stored in the
            // returned task.
            return await _movimentacaoSaidaRelatorioAppService.ObterRelatorioVendasCartao(dataInicial, dataFinal,_usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<ResumoTotalizacaoEspecieDto> TotalizacaoPorEspecie(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia,
                                                                        int origemMovimentacao, int situacaoMovimentacao, bool agruparPorDia, string centroCustoReferencia)
        {
            // agruparPorDia and centroCustoReferencia are passed along unchanged after the origin
            // and situation codes. The grouping and cost-centre filtering happen in the
            // application service.
            return await _movimentacaoSaidaRelatorioAppService.TotalizacaoPorEspecie(dataInicial, dataFinal, usuarioReferencia, origemMovimentacao,
                                                                                        situacaoMovimentacao, agruparPorDia, centroCustoReferencia, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<ResumoTotalizacaoEspecieDto> TotalizacaoPorEspeciePorVendedor(DateTime dataInicial, DateTime dataFinal, string vendedorReferencia,
                                                                        int origemMovimentacao, int situacaoMovimentacao, bool agruparPorDia, string centroCustoReferencia)
        {
            // Takes the same arguments as TotalizacaoPorEspecie, with a seller reference in place
            // of the user reference, and calls the per-seller variant.
            return await _movimentacaoSaidaRelatorioAppService.TotalizacaoPorEspeciePorVendedor(dataInicial, dataFinal, vendedorReferencia, origemMovimentacao, 
                                                                                                    situacaoMovimentacao, agruparPorDia, centroCustoReferencia, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<DadosRelatorioResumoVendasDto> ResumoVendas(DateTime dataInicial, DateTime dataFinal, int origemMovimentacao)
        {
            // Only the date range, the origin code and the identity reach the application service.
            return await _movimentacaoSaidaRelatorioAppService.ResumoVendas(dataInicial, dataFinal, origemMovimentacao, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<RelatorioObjetoPessoaDto>> ObterObjetosPorDataGarantia(DateTime dataInicial, DateTime dataFinal)
        {
            // The identity is the first argument here, before the dates, unlike most calls in this
            // class. The task is returned without await.
            return _movimentacaoSaidaRelatorioAppService.ObterObjetosPorDataGarantia(_usuarioIdentity, dataInicial, dataFinal);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<VendaComLucroDto>> VendasComLucro(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, CodigoDescricaoDto precoPreco)
        {
            // precoPreco is a CodigoDescricaoDto that chooses the price used for the profit
            // figures. It is forwarded as received with the person reference.
            return await _movimentacaoSaidaRelatorioAppService.VendasComLucro(dataInicial, dataFinal, pessoaReferencia, precoPreco, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<LucroProdutoVendidoDto>> LucroProdutoVendido(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia, CodigoDescricaoDto precoPreco)
        {
            // The product reference and the price option are forwarded to the application service,
            // which computes the per-product profit.
            return await _movimentacaoSaidaRelatorioAppService.LucroProdutoVendido(dataInicial, dataFinal, produtoServicoEmpresaReferencia, precoPreco, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<LucroMovimentacaoDto>> LucroMovimentacao(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto opcaoPreco,
                                                                               string pessoaReferencia, string vendedorReferencia, int codigoSituacao, int origem, int naturezaOperacao)
        {
            // The price option and the person, seller, situation, origin and operation-nature
            // filters are all forwarded, with the identity passed last.
            return await _movimentacaoSaidaRelatorioAppService.LucroMovimentacao(dataInicial, dataFinal, opcaoPreco, pessoaReferencia, vendedorReferencia, origem, codigoSituacao, naturezaOperacao, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<DocumentosAuxiliaresPorPeriodoDto> DavOuPreVendaOuOrcamentoPorPeriodo(string marcaReferencia, CodigoDescricaoDto situacaoMovimentacao,
                                                                    TipoMovimentacao tipoMovimentacao, DateTime dataInicial, DateTime dataFinal,
                                                                    string pessoaReferencia, string vendedorReferencia, int tipoFiltroData = 2)
        {
            // Callers that omit tipoFiltroData get 2. The value is passed after the identity,
            // matching the application-service parameter order, so it must stay last if arguments
            // are added.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.DavOuPreVendaOuOrcamentoPorPeriodo(marcaReferencia, situacaoMovimentacao,
                                                                                tipoMovimentacao, dataInicial, dataFinal, pessoaReferencia, vendedorReferencia, _usuarioIdentity, tipoFiltroData));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<DocumentosAuxiliaresPorPeriodoDto> DavOuDavOsOuOrcamentoPendentePorVencimento(DateTime dataInicial, DateTime dataFinal)
        {
            // Only the dates and the identity are passed. Pending items are selected by due date
            // inside the application service.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.DavOuDavOsOuOrcamentoPendentePorVencimento(dataInicial, dataFinal, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<DocumentosAuxiliaresPorPeriodoDto> DavOsPorPeriodo(CodigoDescricaoDto situacaoMovimentacao, int tipoFiltroData, DateTime dataInicial,
                                            DateTime dataFinal, int codigoStatus, int codigoAtendimento,
                                            string pessoaReferencia, string vendedorReferencia, CodigoDescricaoDto tipoDavOs)
        {
            // Nine filters plus the identity go through in the same order as the signature.
            // tipoFiltroData here has no default, unlike DavOuPreVendaOuOrcamentoPorPeriodo.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.DavOsPorPeriodo(situacaoMovimentacao, tipoFiltroData, dataInicial,
                                                            dataFinal, codigoStatus, codigoAtendimento, pessoaReferencia, vendedorReferencia, tipoDavOs, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<SaidaSubstituicaoTributariaPorProdutoDto>> ObterSaidaSubstituicaoTributariaPorProduto(DateTime dataInicial, DateTime dataFinal, bool mostrarDetalhes, int codigoOrigem)
        {
            // _usuarioIdentity.IdEmpresa is read inside the lambda, so it is evaluated when the
            // task runs, not when the method is entered. Awaiting the StartNew task makes any
            // exception reappear from this async method's task.
            return await Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterSaidaSubstituicaoTributariaPorProduto(_usuarioIdentity.IdEmpresa, dataInicial, dataFinal,
                                                                                                            mostrarDetalhes, codigoOrigem));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<VendasPorProdutoMensalDto>> ObterVendasPorProdutoMensal(DateTime dataInicial, DateTime dataFinal, IEnumerable<string> idsProdutoServico = null)
        {
            // idsProdutoServico defaults to null for callers that omit it and is passed on
            // unchanged with IdEmpresa. What a null list means for the filter is decided by the
            // application service.
            return await Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterVendasPorProdutoMensal(dataInicial, dataFinal,
                                                                                                            _usuarioIdentity.IdEmpresa, idsProdutoServico));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<MovimentacaoComDadosDoVeiculoDto>> AbastecimentoPorClientePlaca(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia)
        {
            // Only the dates and the person reference are forwarded; no identity or IdEmpresa
            // reaches this call.
            return await Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.AbastecimentoPorClientePlaca(dataInicial,
                                                                                                            dataFinal, pessoaReferencia));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosPorMarca(DateTime dataInicial, DateTime dataFinal, string marcaReferencia, string vendedorReferencia,
                                                                                      bool consolidado, int tipoFiltroData, int origem, int situacao, int naturezaOperacao, bool agruparPorPessoa)
        {
            // The casts on consolidado, tipoFiltroData, origem, situacao, naturezaOperacao and
            // agruparPorPessoa leave each value as it is, since the parameters already have those
            // types.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterItensVendidosPorMarca(dataInicial, dataFinal, marcaReferencia,
                                                                                        vendedorReferencia, (bool)consolidado, (int)tipoFiltroData, (int)origem,
                                                                                        (int)situacao, (int)naturezaOperacao, (bool)agruparPorPessoa, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosPorLinha(DateTime dataInicial, DateTime dataFinal, string linhaReferencia, string vendedorReferencia,
                                                                                      bool consolidado, int tipoFiltroData, int origem, int situacao, int naturezaOperacao, bool agruparPorPessoa)
        {
            // Same argument shape as the by-brand query, with a line reference in place of the
            // brand reference, calling the per-line method.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterItensVendidosPorLinha(dataInicial, dataFinal, linhaReferencia,
                                                                                        vendedorReferencia, (bool)consolidado, (int)tipoFiltroData, (int)origem,
                                                                                        (int)situacao, (int)naturezaOperacao, (bool)agruparPorPessoa, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosPorPromocao(DateTime dataInicial, DateTime dataFinal, string promocaoReferencia, string vendedorReferencia,
                                                                                      bool consolidado, int tipoFiltroData, int origem, int situacao)
        {
            // Like the brand and line queries, but without naturezaOperacao and agruparPorPessoa.
            // The promotion reference replaces the brand reference.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterItensVendidosPorPromocao(dataInicial, dataFinal, promocaoReferencia,
                                                                                        vendedorReferencia, (bool)consolidado, (int)tipoFiltroData, (int)origem,
                                                                                        (int)situacao, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<ItemAdicionalVendidoCardapioDto> ObterItensVendidosPorCardapio(DateTime dataInicial, DateTime dataFinal, string cardapioReferencia)
        {
            // Returns a single ItemAdicionalVendidoCardapioDto built by the application service
            // for the given menu reference, awaited directly.
            return await _movimentacaoSaidaRelatorioAppService.ObterItensVendidosPorCardapio(dataInicial, dataFinal, cardapioReferencia, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<MovimentacaoRelatorioBaseDto>> MovimentacoesSemReceita(DateTime dataInicial, DateTime dataFinal, bool consolidado)
        {
            // consolidado and the identity are forwarded. The choice of movements without a
            // receivable happens in the application service.
            return await _movimentacaoSaidaRelatorioAppService.MovimentacoesSemReceita(dataInicial, dataFinal, consolidado, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<VendasPorProdutoPorOperadorDto>> ObterVendasPorProdutoEOperador(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia)
        {
            // The task is started before it is awaited, which behaves the same as awaiting
            // StartNew directly. IdEmpresa is read inside the lambda when the task runs, and
            // usuarioReferencia comes after it.
            var tarefaRetorno = Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterVendasPorProdutoEOperador(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa,
                                                                                                                            usuarioReferencia));
            return await tarefaRetorno;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<ItemComponenteUtilizadoMontagemDto>> ObterComponentesVendidosPorPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            // Unlike the StartNew variants, IdEmpresa is read here synchronously, before the
            // application-service task exists.
            return await _movimentacaoSaidaRelatorioAppService.ObterComponentesVendidosPorPeriodo(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<DadosRelatorioItensMovimentadosPorVendedorDto>> ObterItensMovimentadosPorVendedor(DateTime dataInicial, DateTime dataFinal, 
                                                                                                    CodigoDescricaoDto origem, CodigoDescricaoDto situacao, 
                                                                                                    string idVendedor)
        {

            // Origin and situation are CodigoDescricaoDto objects. idVendedor and IdEmpresa are
            // the last two arguments, and the full identity is not passed.
            return await _movimentacaoSaidaRelatorioAppService.ObterItensMovimentadosPorVendedor(dataInicial, dataFinal, origem, situacao, idVendedor, _usuarioIdentity.IdEmpresa);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto>> ObterTotalMovimentacoesPorMesPorVendedor(int ano, 
                                                                                                        CodigoDescricaoDto origem, 
                                                                                                        CodigoDescricaoDto situacao, 
                                                                                                        string idVendedor)
        {
            // Takes a year instead of a date range. The application service receives it with the
            // origin, situation, seller id and IdEmpresa.
            return await _movimentacaoSaidaRelatorioAppService.ObterTotalMovimentacoesPorMesPorVendedor(ano, origem, situacao, idVendedor, _usuarioIdentity.IdEmpresa);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<DadosRelatorioVendasPorAdministradoraCartaoDto>> ObterVendasPorAdministradoraCartao(DateTime dataInicial, 
                                                                                                        DateTime dataFinal, 
                                                                                                        int origem, string administradoraCartaoReferencia)
        {
            // origem is an int code, and the card-administrator reference is forwarded before
            // IdEmpresa.
            return await _movimentacaoSaidaRelatorioAppService.ObterVendasPorAdministradoraCartao(dataInicial, dataFinal, origem, administradoraCartaoReferencia, _usuarioIdentity.IdEmpresa);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]

        public Task<IEnumerable<ItemMovimentadoTributacaoFcpDto>> ObterItensVendidosComFcp(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto origemDto)
        {
            // The origin is a CodigoDescricaoDto. The FCP tax details come back as
            // ItemMovimentadoTributacaoFcpDto elements.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterItensVendidosComFcp(dataInicial, dataFinal, consolidado, origemDto, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosComDadosPessoa(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado, CodigoDescricaoDto situacaoMovimentacao,
                                                                                            CodigoDescricaoDto origemPesquisaMovimentacao, int naturezaOperacao, string pessoaReferencia, string vendedorReferencia, string produtoServicoReferencia)
        {
            // Ten filters go through unchanged and in signature order, followed by the identity.
            // Each reference string narrows by person, seller or product.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterItensVendidosComDadosPessoa(dataInicial, dataFinal, tipo, consolidado, situacaoMovimentacao, origemPesquisaMovimentacao,
                                            naturezaOperacao, pessoaReferencia, vendedorReferencia, produtoServicoReferencia, _usuarioIdentity));
        }


        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<ItemVendidoDto>> ObterItensVendidosTotalizadosPorPessoa(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacaoMovimentacao,
                                                                                               CodigoDescricaoDto origemPesquisaMovimentacao, int naturezaOperacao, string pessoaReferencia)
        {
            // Returns ItemVendidoDto totals per person rather than single item rows. There is no
            // product-type filter, unlike ObterItensVendidosComDadosPessoa.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterItensVendidosTotalizadosPorPessoa(dataInicial, dataFinal, consolidado,
                                                                                                    situacaoMovimentacao, origemPesquisaMovimentacao, naturezaOperacao, pessoaReferencia, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<DocumentosAuxiliaresPorPeriodoDto> DavOuPreVendaOuOrcamentoPorNumero(TipoMovimentacao tipoMovimentacao, string numeracoesEspecificas)
        {
            // numeracoesEspecificas is passed as a single string. Parsing the numbers it holds is
            // left to the application service.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.DavOuPreVendaOuOrcamentoPorNumero(tipoMovimentacao,
                                                                                numeracoesEspecificas, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<DadosRelatorioResumoVendasSinteticoDto> ResumoVendasSintetico(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia, string pessoaReferencia,
                                                                                        string vendedorReferencia, int origemMovimentacao, int situacaoMovimentacao)
        {
            // Three reference strings plus the origin and situation codes are forwarded, and a
            // single summary DTO is returned.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ResumoVendasSintetico(dataInicial, dataFinal, usuarioReferencia, pessoaReferencia,
                                                                                                                vendedorReferencia, origemMovimentacao, situacaoMovimentacao, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]

        public async Task<IEnumerable<DadosRelatorioVendasPorTipoSegmentacaoDto>> ObterVendasPorTipoSegmentacao(DateTime dataInicial, DateTime dataFinal, int origem,
                                                                                                                string tipoSegmentacaoReferencia)
        {
            // Awaits the application-service task, passing only IdEmpresa and not the whole
            // identity.
            return await _movimentacaoSaidaRelatorioAppService.ObterVendasPorTipoSegmentacao(dataInicial, dataFinal, origem, tipoSegmentacaoReferencia, _usuarioIdentity.IdEmpresa);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<ItemMovimentadoDto>> ObterItensVendidosPorPessoa(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado,
                                                                                       string pessoaReferencia, int origemMovimentacao, string produtoServicoReferencia,
                                                                                       CodigoDescricaoDto situacaoMovimentacao, int naturezaOperacao)
        {
            // origemMovimentacao is an int here, while the situation is a CodigoDescricaoDto. The
            // cast on consolidado does not change its value.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ObterItensVendidosPorPessoa(dataInicial, dataFinal, tipo, (bool)consolidado,
                                                                                                    pessoaReferencia, origemMovimentacao, produtoServicoReferencia, situacaoMovimentacao,
                                                                                                    naturezaOperacao, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<MovimentacaoDescontoCashbackDto>> MovimentacoesComDescontoCashback(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, string vendedorReferencia)
        {
            // Only the dates, the person and seller references and the identity are passed.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.MovimentacoesComDescontoCashback(dataInicial, dataFinal, pessoaReferencia, vendedorReferencia, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public Task<IEnumerable<ItemMovimentadoDto>> ProdutosVendidosPorFornecedor(DateTime dataInicial, DateTime dataFinal, string fornecedorReferencia, bool consolidado)
        {
            // The supplier reference and consolidado are forwarded, with the same StartNew
            // wrapping as the other item queries.
            return Task.Factory.StartNew(() => _movimentacaoSaidaRelatorioAppService.ProdutosVendidosPorFornecedor(dataInicial, dataFinal, fornecedorReferencia, (bool)consolidado, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorTipoDto>> ObterTotalMovimentacoesPorMesPorTipo(int ano)
        {
            // Takes only a year and passes the full identity, while the per-seller monthly totals
            // pass just IdEmpresa.
            return await _movimentacaoSaidaRelatorioAppService.ObterTotalMovimentacoesPorMesPorTipo(ano, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 36)]
        public async Task<IEnumerable<SaldoEstoqueEntregaFuturaDto>> ObterSaldoEstoqueEntregasFuturas(List<int> cfops, int codigoNaturezaOperacao, 
                                                                                bool filtrarPorDataEmissao, DateTime dataEmissaoInicial, 
                                                                                DateTime dataEmissaoFinal, string produtoServicoEmpresaReferencia, 
                                                                                string grupoReferencia, int codigoSituacaoCobertura)
        {
            // The cfops list is passed by reference, as received. The emission-date range is sent
            // even when filtrarPorDataEmissao is false, and how the flag is applied is decided by
            // the application service.
            return await _movimentacaoSaidaRelatorioAppService.ObterSaldoEstoqueEntregasFuturas(cfops, codigoNaturezaOperacao, filtrarPorDataEmissao, dataEmissaoInicial, dataEmissaoFinal,
                                                                            produtoServicoEmpresaReferencia, grupoReferencia, codigoSituacaoCobertura, _usuarioIdentity);
        }
    }
}
