/*
 * Exposes customer-relationship queries and reports as a WCF service by forwarding each operation
 * to the injected IRelacionamentoClienteAppService and returning its result unchanged. Callers
 * supply filters such as date ranges, a person reference, counts and ordering codes, and many
 * operations also pass the injected IUsuarioIdentity along. Operations come in three shapes:
 * awaiting an already-asynchronous app-service call, wrapping a synchronous app-service call in
 * Task.Factory.StartNew so it runs on a thread-pool thread, or calling synchronously on the
 * request thread. The class keeps no state of its own beyond the two injected dependencies.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// PerCall creates a fresh service instance for every request, so the readonly fields are never
    /// shared between concurrent calls, and ConcurrencyMode.Multiple does not expose any instance
    /// state to more than one thread.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple),
     ApplicationErrorHandler]
    [NoProtected]
    public class RelacionamentoClienteModuleService : IRelacionamentoClienteModuleService
    {
        #region Propriedades

        private readonly IRelacionamentoClienteAppService _relacionamentoClienteAppService;
        /// <summary>
        /// Passed along only to the operations whose app-service methods take it; the other
        /// operations leave it unused.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        #endregion

        #region Construtores

        /// <summary>
        /// Both dependencies are stored as given with no null check, so a missing one shows up as a
        /// NullReferenceException when an operation first uses it.
        /// </summary>
        public RelacionamentoClienteModuleService(
            IRelacionamentoClienteAppService relacionamentoClienteAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _relacionamentoClienteAppService = relacionamentoClienteAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// The same SecurityAction.Demand with Modulo 127 and Direito 1 sits on the other
        /// attributed operations; how it is enforced is decided by PermissaoAttribute.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public async Task<RelacionamentoClienteDto> ObterEstoqueAcumuladoProdutos(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            // Unlike most neighbouring queries, this call does not receive _usuarioIdentity; only
            // the person reference and date range reach the app service.
            return await _relacionamentoClienteAppService.ObterEstoqueAcumuladoProdutos(pessoaReferencia, dataInicial, dataFinal);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public async Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricosMovimentacaoPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            return await _relacionamentoClienteAppService.ObterHistoricosMovimentacaoPessoa(pessoaReferencia, dataInicial, dataFinal, _usuarioIdentity);
        }
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public async Task<IEnumerable<GestaoContratoDto>> ObterContratosPorPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            // The app-service method returns the list directly rather than a task, so StartNew
            // moves that blocking work onto a thread-pool thread and the await hands the result
            // back; an exception thrown inside surfaces when the task is awaited.
            return await Task.Factory.StartNew(() =>
            {
                return _relacionamentoClienteAppService.ObterContratosPorPessoa(pessoaReferencia, dataInicial, dataFinal);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public async Task<IEnumerable<AgendamentoDto>> PesquisarPorPessoa(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia)
        {
            // Dates come first and the person reference last here, matching the order the
            // app-service method expects.
            return await _relacionamentoClienteAppService.PesquisarPorPessoa(dataInicial, dataFinal, pessoaReferencia, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public async Task<IEnumerable<PessoaRelatorioDto>> ClientesQueDeixaramDeComprar(int dias)
        {
            // No check on dias happens here, so zero or negative values reach the app service as
            // given.
            return await _relacionamentoClienteAppService.ClientesQueDeixaramDeComprar(dias, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public IEnumerable<UltimaVendaProdutoDto> UltimaVendaProdutos(DateTime dataInicial, DateTime dataFinal)
        {
            // Runs synchronously on the WCF request thread, and the result is returned exactly as
            // the app service builds it.
            return _relacionamentoClienteAppService.UltimaVendaProdutos(dataInicial, dataFinal, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public Task<IEnumerable<AniversarianteDto>> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal, int tipoPessoa, int ordenacao)
        {
            // The StartNew task is returned without awaiting, so the operation completes when the
            // thread-pool work finishes and any exception travels inside that task.
            return Task.Factory.StartNew(() =>
            {
                return _relacionamentoClienteAppService.ObterAniversariantes(dataInicial, dataFinal, tipoPessoa, ordenacao);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public Task<IEnumerable<PessoaMalaDiretaDto>> ObterPessoaMalaDiretaSegmentacao(int mes, string idTipoSegmentacao, int ordenacao)
        {
            return Task.Factory.StartNew(() =>
            {
                return _relacionamentoClienteAppService.ObterPessoaMalaDiretaSegmentacao(mes, idTipoSegmentacao, ordenacao);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public Task<IEnumerable<PessoaMalaDiretaDto>> ObterPessoaMalaDiretaAgendamento(DateTime dataInicial, DateTime dataFinal)
        {
            return Task.Factory.StartNew(() =>
            {
                return _relacionamentoClienteAppService.ObterPessoaMalaDiretaAgendamento(dataInicial, dataFinal);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public Task<IEnumerable<AnimalAniversarianteDto>> ObterAnimaisAniversariantes(DateTime dataInicial, DateTime dataFinal, int ordenacao)
        {
            return Task.Factory.StartNew(() =>
            {
                return _relacionamentoClienteAppService.ObterAnimaisAniversariantes(dataInicial, dataFinal, ordenacao);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public Task<IEnumerable<PessoaDto>> ObterPessoasPorTipoCadastro(Infrastructure.Crosscutting.Enum.TipoPessoaCadastro tipoPessoa, bool ativo)
        {
            return Task.Factory.StartNew(() =>
            {
                // The enum value and the ativo flag reach the app service unchanged, together with
                // the identity.
                return _relacionamentoClienteAppService.ObterPessoasPorTipoCadastro(
                    tipoPessoa, ativo, _usuarioIdentity);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback()
        {
            // No filter or identity is passed, so the result depends only on the app service.
            return _relacionamentoClienteAppService.ObterItensCreditoDebitoCashback();
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public Task<IEnumerable<MovimentacaoPorPessoaDto>> VendasPorCliente(DateTime dataInicial, DateTime dataFinal)
        {
            return  Task.Factory.StartNew(() =>
            {
                return _relacionamentoClienteAppService.VendasPorCliente(dataInicial, dataFinal, _usuarioIdentity);            
            }); 
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public Task<IEnumerable<VendasPorProdutoDto>> VendasPorProduto(DateTime dataInicial, DateTime dataFinal, int preco, bool consolidado)
        {
            return Task.Factory.StartNew(() =>
            {
                // preco and consolidado are forwarded as a plain int and bool without any range or
                // combination check.
                return _relacionamentoClienteAppService.VendasPorProduto(dataInicial, dataFinal, preco, consolidado, _usuarioIdentity);               
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public async Task<IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto>> VendedoresMaisVendem(DateTime dataInicial, DateTime dataFinal, string idVendedor)
        {
            // idVendedor is passed straight through; a null or empty value is not rejected here.
            return await _relacionamentoClienteAppService.VendedoresMaisVendem(dataInicial, dataFinal, idVendedor, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public Task<IEnumerable<ClienteInadimplenteDto>> ObterClientesInadimplentes(int numeroRegistros)
        {
            return Task.Factory.StartNew(() => 
            {
                // numeroRegistros is not validated before the background call, and no identity is
                // supplied.
                return _relacionamentoClienteAppService.ObterClientesInadimplentes(numeroRegistros);  
            });
        }

        public Task<IEnumerable<VendaPeriodoDto>> ObterMovimentacoesPico(DateTime dataInicial, DateTime dataFinal)
        {
            return Task.Factory.StartNew(() => 
            {
                // Runs on a thread-pool thread and passes the identity along with the date range.
                return _relacionamentoClienteAppService.ObterMovimentacoesPico(dataInicial, dataFinal, _usuarioIdentity);  
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public async Task<IEnumerable<PessoaDto>> ObterPessoasComContratoAtivo()
        {
            // Only the identity is supplied, with no filters, and the app-service task is awaited
            // directly.
            return await _relacionamentoClienteAppService.ObterPessoasComContratoAtivo(_usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 127, Direito = 1)]
        public IEnumerable<PessoaRelatorioDto> ClientesPagaramDivida(DateTime dataInicial, DateTime dataFinal)
        {
            // Like UltimaVendaProdutos, the work runs synchronously on the request thread before
            // the list is returned.
            return _relacionamentoClienteAppService.ClientesPagaramDivida(dataInicial, dataFinal, _usuarioIdentity);  
        }

        #endregion
    }
}
