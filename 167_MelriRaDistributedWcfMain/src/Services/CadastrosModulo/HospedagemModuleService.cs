/*
 * Exposes hosting (hospedagem) operations over WCF by forwarding each call to an injected
 * IHospedagemAppService and returning its result unchanged, with no logic of its own. The injected
 * IUsuarioIdentity supplies caller context: most methods pass only its IdEmpresa to scope queries,
 * while methods that create or change data pass the whole identity. Some operations carry a
 * Permissao demand that is checked before the body runs. Instances hold no state beyond the two
 * injected references, so no call depends on an earlier one.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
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
    /// PerCall gives every request its own instance, so the injected identity belongs to that one
    /// request; ConcurrencyMode.Multiple lets calls run together without WCF serializing them. This
    /// setting stays correct only while the class keeps no mutable fields.
    /// </summary>
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [ProtectedAttribute]
    public class HospedagemModuleService : IHospedagemModuleService
    {
        /// <summary>
        /// Receives every operation; the class only adds caller context to each call.
        /// </summary>
        private readonly IHospedagemAppService _hospedagemAppService;
        /// <summary>
        /// Read on each call for IdEmpresa or passed whole; it must reflect the current request's
        /// user for the company scoping below to be correct.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Takes both dependencies through the constructor, so the host must supply an instance
        /// provider able to resolve them; the parameters are stored without null checks.
        /// </summary>
        public HospedagemModuleService(IHospedagemAppService hospedagemAppService, IUsuarioIdentity usuarioIdentity)
        {
            _usuarioIdentity = usuarioIdentity;
            _hospedagemAppService = hospedagemAppService;
        }

        /// <summary>
        /// Exposes the app service's PreencherDto under a different name; it receives no identity
        /// and no company id.
        /// </summary>
        public async Task<HospedagemDto> AtualizarDtoAsync(HospedagemDto dto)
        {
            return await _hospedagemAppService.PreencherDto(dto);
        }

        /// <summary>
        /// Passes the full identity rather than IdEmpresa, so the app service can use any user
        /// details it needs when creating the record.
        /// </summary>
        public async Task<HospedagemDto> AdicionarHospedagem(HospedagemDto reserva)
        {
            return await _hospedagemAppService.AdicionarHospedagem(reserva, _usuarioIdentity);
        }

        public async Task<HospedagemDto> AtualizarHospedagem(HospedagemDto reserva)
        {
            return await _hospedagemAppService.AtualizarHospedagem(reserva, _usuarioIdentity);
        }

        /// <summary>
        /// situacaoQuarto is passed on as a raw int; the app service decides what each value means.
        /// </summary>
        public async Task<IEnumerable<HospedagemDto>> ObterHospedagensAtivas(PesquisaDto pesquisa, int situacaoQuarto)
        {
            return await _hospedagemAppService.ObterHospedagensAtivas(pesquisa, situacaoQuarto, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// The Permissao demand is checked before this body runs; a caller without module 143,
        /// right 1 does not reach the app service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 143, Direito = 1)]
        public async Task<IEnumerable<HospedagemDto>> ObterReservasPorNumeroQuarto(int numeroQuarto)
        {
            // Looks up only by room number, with no company id passed in.
            return await _hospedagemAppService.ObterReservasPorNumeroQuarto(numeroQuarto);
        }

        /// <summary>
        /// Like ObterArquivos, this passes only the reference string, with no company id.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 143, Direito = 1)]
        public async Task<IEnumerable<AnexoHospedagemDto>> ObterImagens(string hospedagemReferencia)
        {
            return await _hospedagemAppService.ObterImagens(hospedagemReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 143, Direito = 1)]
        public async Task<IEnumerable<AnexoHospedagemDto>> ObterArquivos(string hospedagemReferencia)
        {
            return await _hospedagemAppService.ObterArquivos(hospedagemReferencia);
        }

        /// <summary>
        /// verificarCheckOutAtrasado is passed straight through, so any late check-out handling
        /// happens in the app service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 143, Direito = 1)]
        public async Task<IEnumerable<HospedagemDto>> ObterHospedagensPorData(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, bool verificarCheckOutAtrasado)
        {
            return await _hospedagemAppService.ObterHospedagensPorData(dataInicial, dataFinal, situacaoQuarto, verificarCheckOutAtrasado, _usuarioIdentity.IdEmpresa);
        }

        [Permissao(SecurityAction.Demand, Modulo = 143, Direito = 1)]
        public async Task<IEnumerable<HospedagemDto>> ObterHospedagensParaAdicionarReserva(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto)
        {
            return await _hospedagemAppService.ObterHospedagensParaAdicionarReserva(dataInicial, dataFinal, situacaoQuarto, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Both reference strings pass through unchecked, so null or empty values reach the app
        /// service as they are.
        /// </summary>
        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensPorDataRelatorio(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, string agrupamentoReferencia, string pessoaReferencia)
        {
            return await _hospedagemAppService.ObterHospedagensPorDataRelatorio(dataInicial, dataFinal, situacaoQuarto, agrupamentoReferencia, pessoaReferencia, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// ordenacao is a raw int passed through; the ordering it selects is decided in the app
        /// service.
        /// </summary>
        public async Task<HospedagemRelatorioTotalPorSituacaoDto> ObterHospedagensRelatorioTotalPorSituacao(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, string agrupamentoReferencia, int ordenacao)
        {
            return await _hospedagemAppService.ObterHospedagensRelatorioTotalPorSituacao(dataInicial, dataFinal, situacaoQuarto, agrupamentoReferencia, ordenacao, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensCanceladas(DateTime dataInicial, DateTime dataFinal, string agrupamentoReferencia)
        {
            return await _hospedagemAppService.ObterHospedagensCanceladas(dataInicial, dataFinal, agrupamentoReferencia, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensPorDataCheckout(DateTime dataInicial, DateTime dataFinal)
        {
            return await _hospedagemAppService.ObterHospedagensPorDataCheckout(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Passes both IdEmpresa and the whole identity, so the company id reaches the app service
        /// twice.
        /// </summary>
        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensPorPeriodoOcupacaoDiario(DateTime dataInicial, DateTime dataFinal)
        {
            return await _hospedagemAppService.ObterHospedagensPorPeriodoOcupacaoDiario(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa, _usuarioIdentity);
        }

        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterPrevisaoCheckIn(DateTime dataInicial, DateTime dataFinal)
        {
            return await _hospedagemAppService.ObterPrevisaoCheckIn(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterPrevisaoCheckOut(DateTime dataInicial, DateTime dataFinal)
        {
            return await _hospedagemAppService.ObterPrevisaoCheckOut(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<PrevisaoRefeicaoHospedagemDto>> ObterPrevisaoRefeicao(DateTime dataInicial, DateTime dataFinal)
        {
            return await _hospedagemAppService.ObterPrevisaoRefeicao(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensEmAbertoPorPessoa(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, string pessoaReferencia)
        {
            return await _hospedagemAppService.ObterHospedagensEmAbertoPorPessoa(dataInicial, dataFinal, situacaoQuarto, pessoaReferencia, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<HospedagemDto>> ObterHospedagensFinalizadas(DateTime dataInicial, DateTime dataFinal)
        {
            return await _hospedagemAppService.ObterHospedagensFinalizadas(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Takes one date, unlike the other forecast methods, which take a date range.
        /// </summary>
        public async Task<IEnumerable<PrevisaoRefeicaoHospedagemDto>> ObterPrevisaoPorDiaReferencia(DateTime dataInicial)
        {
            return await _hospedagemAppService.ObterPrevisaoPorDiaReferencia(dataInicial, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Returns a single HospedagemDto rather than a list; what comes back when no record
        /// matches is decided by the app service.
        /// </summary>
        public async Task<HospedagemDto> ObterHospedagemReferencia(string hospedagemReferencia)
        {
            return await _hospedagemAppService.ObterHospedagemReferencia(hospedagemReferencia, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// idReservaHunit is passed on as a string with the company id; its format is not checked
        /// here.
        /// </summary>
        public async Task<IEnumerable<HospedagemDto>> ObterHospedagensReservaHunit(string idReservaHunit)
        {
            return await _hospedagemAppService.ObterHospedagensReservaHunit(idReservaHunit, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensCrm(DateTime dataInicial, DateTime dataFinal)
        {
            return await _hospedagemAppService.ObterHospedagensCrm(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHistoricoManutencoes(DateTime dataInicial, DateTime dataFinal)
        {
            return await _hospedagemAppService.ObterHistoricoManutencoes(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Demands a different right (module 42, right 12) from the read operations above. Items
        /// and the responsible person are forwarded together with the full identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 12)]
        public async Task<MovimentacaoDto> GerarDavOsHospedagem(HospedagemDto hospedagem, IEnumerable<ItemDto> itens, PessoaDto responsavel)
        {
            return await _hospedagemAppService.GerarDavOsHospedagem(hospedagem, itens, responsavel, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous, like ObterItensHospedagem, so it returns directly and is not awaited.
        /// </summary>
        public PessoaDto ObterPessoa(ClienteComandaDto clienteComandaDto)
        {
            return _hospedagemAppService.ObterPessoa(clienteComandaDto, _usuarioIdentity);
        }

        /// <summary>
        /// Returns the app service's sequence as is.
        /// </summary>
        public IEnumerable<ItemDto> ObterItensHospedagem(string hospedagemReferencia)
        {
            return _hospedagemAppService.ObterItensHospedagem(hospedagemReferencia,_usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// The app service takes the identity as its second argument and the items last, an order
        /// that differs from this method's own parameters.
        /// </summary>
        public async Task<HospedagemDto> SalvarHospedagem(HospedagemDto hospedagem, IEnumerable<ItemDto> itens)
        {
            return await _hospedagemAppService.SalvarHospedagem(hospedagem, _usuarioIdentity, itens);
        }
    }
}
