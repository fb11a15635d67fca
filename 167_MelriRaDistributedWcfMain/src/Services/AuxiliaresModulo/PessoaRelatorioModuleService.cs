/*
 * Exposes person, customer and commission report queries as WCF operations that hold no logic of
 * their own: each one demands a permission through its Permissao attribute, then forwards its
 * arguments unchanged to the injected report application service and returns that result. Methods
 * whose app-service call is synchronous run it on the thread pool through Task.Factory.StartNew,
 * the ones whose app-service method already returns a task simply await it, and three return their
 * collections directly on the calling thread. Only the commission report and the industry
 * collaborator query also pass the current user identity along.
 */
using System;
using System.Collections.Generic;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Dto;
using System.Security.Permissions;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall gives every request its own instance, so Multiple concurrency does not make requests
    /// share these fields; the two fields are readonly and assigned only in the constructor, so no
    /// call changes state another call sees.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [ProtectedAttribute]
    public class PessoaRelatorioModuleService : IPessoaRelatorioModuleService
    {
        /// <summary>
        /// Performs every query this service offers; nothing here filters, validates or transforms
        /// the parameters or the results.
        /// </summary>
        private readonly IPessoaRelatorioAppService _pessoaRelatorioAppService;
        /// <summary>
        /// Kept only so that ObterComissaoPorPeriodoColaboradorESituacao and
        /// ObterColaboradoresIndustria can hand it to the app service with their filters.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Both dependencies are stored as given, without null checks, so a missing one surfaces
        /// only when an operation is invoked.
        /// </summary>
        public PessoaRelatorioModuleService(IPessoaRelatorioAppService pessoaRelatorioAppService, IUsuarioIdentity usuarioIdentity)
        {
            _pessoaRelatorioAppService = pessoaRelatorioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Every operation except ObterColaboradoresIndustria demands this same Modulo 10, Direito
        /// 36 pair, so changing the right for one report means editing only its own attribute.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<AniversarianteDto>> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal,
            CodigoDescricaoDto tipoPessoa, CodigoDescricaoDto ordenacao)
        {
            // StartNew runs the synchronous query on a pool thread; an exception thrown by the app
            // service is stored in the returned task rather than thrown from this method, so the
            // caller observes it when the task is awaited.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterAniversariantes(dataInicial, dataFinal, tipoPessoa, ordenacao));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<PessoaRelatorioDto>> ObterPessoasPorUfETipoCadastro(TipoPessoaCadastro tipoPessoa, int codigoIbge, bool ativo)
        {
            // The IBGE code is passed through untouched; nothing here checks whether it is a valid
            // state code.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterPessoasPorUfETipoCadastro(tipoPessoa, codigoIbge, ativo));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<PessoaRelatorioDto>> ObterPessoasPorMunicipioETipoCadastro(TipoPessoaCadastro tipoPessoa, int codigoIbgeMunicipio, bool ativo)
        {
            // Same pattern as the state query, but filtered by the municipality's IBGE code.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterPessoasPorMunicipioETipoCadastro(tipoPessoa, codigoIbgeMunicipio, ativo));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<PessoaRelatorioDto>> ObterPessoasPorTabelaPrecoETipoCadastro(TipoPessoaCadastro tipoPessoa, string tabelaPrecoReferencia, bool ativo)
        {
            // The price table reference string goes through as received, including null or empty
            // values.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterPessoasPorTabelaPrecoETipoCadastro(tipoPessoa, tabelaPrecoReferencia, ativo));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<PessoaRelatorioDto>> ObterPessoasPorBairroETipoCadastro(TipoPessoaCadastro tipoPessoa, string bairro, bool ativo)
        {
            // The neighbourhood name is forwarded as typed, with no trimming or case handling
            // here.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterPessoasPorBairroETipoCadastro(tipoPessoa, bairro, ativo));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<PessoaRelatorioDto>> ObterPessoasPorTipoSegmentacaoETipoCadastro(TipoPessoaCadastro tipoPessoa, string tipoSegmentacaoReferencia, bool ativo)
        {
            // Identical shape to the bairro query, but keyed on a segmentation type reference.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterPessoasPorTipoSegmentacaoETipoCadastro(tipoPessoa, tipoSegmentacaoReferencia, ativo));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<PessoaRelatorioDto>> ObterPessoasPorTipoCadastro(TipoPessoaCadastro tipoPessoaCadastro, bool ativo, int tipoPessoa, int classificacao, int indicadorOperacao)
        {
            // The three int filters are forwarded unchanged next to the cadastro type and the
            // active flag; their allowed values are decided by the app service.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterPessoasPorTipoCadastro(tipoPessoaCadastro, ativo, tipoPessoa, classificacao, indicadorOperacao));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<ClienteInadimplenteDto>> ObterClientesInadimplentes(int numeroRegistros = 0)
        {
            // When the caller omits numeroRegistros, 0 is forwarded; what a count of 0 means is
            // left entirely to the app service.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterClientesInadimplentes(numeroRegistros));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<HistoricoPessoaDto> ObterHistoricoPessoa(
            ParametrosRelatorioHistoricoPessoaDto parametros, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto origem)
        {
            // The parameters DTO and the origin are passed by reference to the app service, which
            // receives the same objects this operation received.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterHistoricoPessoa(parametros, dataInicial, dataFinal, origem));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<RelatorioComissaoDto>> ObterComissaoPorPeriodoColaboradorESituacao(string pessoaReferencia, int situacao,
           DateTime dataInicial, DateTime dataFinal, bool filtrarPorDataRecebimento, bool consolidado)
        {
            // The lambda captures the stored identity, so the commission query runs on a pool
            // thread while still receiving the user of this request.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterComissaoPorPeriodoColaboradorESituacao(pessoaReferencia, situacao,
                    dataInicial, dataFinal, filtrarPorDataRecebimento, consolidado, _usuarioIdentity));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<ClienteCurvaAbcDto>> ObterCurvaAbcClientes(DateTime dataInicial, DateTime dataFinal)
        {
            // Only the date range is forwarded; the ABC ranking itself is built by the app
            // service.
            return Task.Factory.StartNew(() => _pessoaRelatorioAppService.ObterCurvaAbcClientes(dataInicial, dataFinal));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<ServicosPorTecnicoDto>> ServicosTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, int origem, CodigoDescricaoDto situacaoMovimentacao)
        {
            // The public operation is ServicosTecnico, but it forwards to the app-service method
            // spelled SevicosTecnico, so a rename on either side must keep both names in step.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.SevicosTecnico(pessoaReferencia, dataInicial, dataFinal, origem, situacaoMovimentacao));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<PessoaDto> ObterPessoa(string pessoaReferencia)
        {
            // Returns the single PessoaDto the app service finds for the reference, wrapped in a
            // task like the list reports.
            return Task.Factory.StartNew(() => _pessoaRelatorioAppService.ObterPessoa(pessoaReferencia));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public async Task<IEnumerable<PessoaRelatorioDto>> ClientesQueDeixaramDeComprar(int dias, string vendedorReferencia)
        {
            // The app service already returns a task here, so it is awaited directly instead of
            // being wrapped in StartNew.
            return await _pessoaRelatorioAppService.ClientesQueDeixaramDeComprar(dias, vendedorReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public async Task<IEnumerable<PessoaRelatorioDto>> ClientesQueDeixaramDeComprarPeriodo(DateTime dataInicial, DateTime dataFinal,
            string vendedorReferencia, int municipio, string bairro)
        {
            // Dates, seller, municipality and neighbourhood are forwarded in the same order the
            // app-service method declares them.
            return await _pessoaRelatorioAppService.ClientesQueDeixaramDeComprarPeriodo(dataInicial, dataFinal, vendedorReferencia, municipio, bairro);
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public async Task<IEnumerable<PessoaRelatorioDto>> PesquisarInformacaoCampoPersonalizado(string informacao)
        {
            // The search text goes through unchanged; any matching against custom fields happens
            // in the app service.
            return await _pessoaRelatorioAppService.PesquisarInformacaoCampoPersonalizado(informacao);
        }

        /// <summary>
        /// This operation demands Modulo 104 instead of 10, so a caller can hold rights to the
        /// other reports and still be refused here.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 104, Direito = 36)]
        public async Task<IEnumerable<PessoaRelatorioDto>> ObterColaboradoresIndustria(DateTime dataInicial, DateTime dataFinal,
            int tipoColaboradorIndustria)
        {
            // Like the commission report, this query also receives the identity of the current
            // request's user.
            return await _pessoaRelatorioAppService.ObterColaboradoresIndustria(dataInicial, dataFinal, tipoColaboradorIndustria, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<ClienteCurvaAbcDto>> ObterCurvaAbcClientesPorTipoTributacao(CodigoDescricaoDto origemMovimentacao, DateTime dataInicial, DateTime dataFinal)
        {
            // Same ABC report shape as ObterCurvaAbcClientes, with an extra origin filter passed
            // before the dates.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterCurvaAbcClientesPorTipoTributacao(origemMovimentacao, dataInicial, dataFinal));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<ClienteCurvaAbcProdutoDto>> ObterCurvaAbcClientesPorProduto(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto origemMovimentacao, string produtoServicoReferencia, string marcaReferencia, string subGrupoReferencia, int ordenacao)
        {
            // All seven filters, including the int ordenacao, are forwarded in the order received.
            return Task.Factory.StartNew(() =>
             _pessoaRelatorioAppService.ObterCurvaAbcClientesPorProduto(dataInicial, dataFinal, origemMovimentacao, produtoServicoReferencia, marcaReferencia, subGrupoReferencia, ordenacao));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback()
        {
            // Synchronous with no parameters, so the query runs on the thread serving the request
            // and any exception is thrown straight from the call.
            return _pessoaRelatorioAppService.ObterItensCreditoDebitoCashback();
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public IEnumerable<ItemCreditoDebitoClienteDto> ObterItensCreditoDebito()
        {
            // Same synchronous pattern as the cashback list, returning the customer credit and
            // debit items.
            return _pessoaRelatorioAppService.ObterItensCreditoDebito();
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public IEnumerable<CreditoServicoRelatorioDto> ObterPessoasComCreditoServicos()
        {
            // Also synchronous, returning the people holding service credits.
            return _pessoaRelatorioAppService.ObterPessoasComCreditoServicos();
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<InformacaoOticaDto>> ObterInformacoesOticas(string pessoaReferencia)
        {
            // Optical information for one person is fetched on a pool thread, like the other
            // StartNew reports.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterInformacoesOticas(pessoaReferencia));
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 36)]
        public Task<IEnumerable<InformacaoOticaDto>> ObterPrescricoesOticas(string prescritorReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            // The prescriber reference and date range go to the app service unchanged, and the
            // result type is the same InformacaoOticaDto used by ObterInformacoesOticas.
            return Task.Factory.StartNew(() =>
                _pessoaRelatorioAppService.ObterPrescricoesOticas(prescritorReferencia, dataInicial, dataFinal));
        }
    }
}
