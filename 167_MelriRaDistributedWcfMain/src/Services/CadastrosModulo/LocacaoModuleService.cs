/*
 * Exposes rental (locação) operations over WCF by forwarding each call to ILocacaoAppService. Add,
 * update, DAV/OS generation and the sequence lookup pass the whole IUsuarioIdentity. Most queries
 * pass only its IdEmpresa. AtualizarDtoAsync, ObterImagens and ObterArquivos pass neither. Some
 * operations are guarded by PermissaoAttribute demands and others carry none. Methods mix awaited
 * async wrappers with plain synchronous returns, and none keeps state between calls.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class LocacaoModuleService : ILocacaoModuleService
    {
        private readonly ILocacaoAppService _locacaoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// The fields are assigned in the reverse order of the parameters, which has no effect
        /// because neither assignment reads the other.
        /// </summary>
        public LocacaoModuleService(ILocacaoAppService locacaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _usuarioIdentity = usuarioIdentity;
            _locacaoAppService = locacaoAppService;
        }

        /// <summary>
        /// Delegates to PreencherDto and returns its result. Unlike the add and update operations,
        /// no permission attribute guards it.
        /// </summary>
        public async Task<LocacaoDto> AtualizarDtoAsync(LocacaoDto dto)
        {
            return await _locacaoAppService.PreencherDto(dto);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 159, Direito = 2)] // Modulo Locacao, Direito Adicionar.
        public async Task<LocacaoDto> AdicionarLocacao(LocacaoDto locacao)
        {
            return await _locacaoAppService.AdicionarLocacao(locacao, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 159, Direito = 3)] // Modulo Locacao, Direito Atualizar.
        public async Task<LocacaoDto> AtualizarLocacao(LocacaoDto locacao)
        {
            return await _locacaoAppService.AtualizarLocacao(locacao, _usuarioIdentity);
        }

        /// <summary>
        /// The situacaoLocacao code is forwarded unchanged. The company filter comes from the
        /// caller's identity, not from this operation's arguments.
        /// </summary>
        public async Task<IEnumerable<LocacaoDto>> ObterLocacoesAtivas(PesquisaDto pesquisa, int situacaoLocacao)
        {
            return await _locacaoAppService.ObterLocacoesAtivas(pesquisa, situacaoLocacao, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Only the reference string is forwarded here, with no company id or identity.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 159, Direito = 1)] // Modulo Locacao, Direito Pesquisar.
        public async Task<IEnumerable<AnexoLocacaoDto>> ObterImagens(string locacaoReferencia)
        {
            return await _locacaoAppService.ObterImagens(locacaoReferencia);
        }

        /// <summary>
        /// This follows the same shape as ObterImagens, with the same permission demand and only
        /// the reference passed on.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 159, Direito = 1)] // Modulo Locacao, Direito Pesquisar.
        public async Task<IEnumerable<AnexoLocacaoDto>> ObterArquivos(string locacaoReferencia)
        {
            return await _locacaoAppService.ObterArquivos(locacaoReferencia);
        }

        /// <summary>
        /// Blocks until the app service returns. Nothing here checks that dataInicial comes before
        /// dataFinal.
        /// </summary>
        public  IEnumerable<LocacaoDto> ObterLocacoesFinalizadas(DateTime dataInicial, DateTime dataFinal)
        {
            return _locacaoAppService.ObterLocacoesFinalizadas(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// A single rental is looked up by its reference, scoped by the caller's IdEmpresa, and
        /// returned synchronously.
        /// </summary>
        public LocacaoDto ObterLocacaoReferencia(string locacaoReferencia)
        {
            return _locacaoAppService.ObterLocacaoReferencia(locacaoReferencia, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<LocacaoRelatorioDto>> ObterPrevisaoInicioLocacao(DateTime dataInicial, DateTime dataFinal)
        {
            return await _locacaoAppService.ObterPrevisaoInicioLocacao(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<LocacaoRelatorioDto>> ObterPrevisaoDevolucaoLocacao(DateTime dataInicial, DateTime dataFinal)
        {
            return await _locacaoAppService.ObterPrevisaoDevolucaoLocacao(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// The date range, the situacao code and the object reference all pass straight through,
        /// with the company id appended last.
        /// </summary>
        public IEnumerable<LocacaoRelatorioDto> ObterLocacoesPorObjeto(DateTime dataInicial, DateTime dataFinal, int situacao, string objetoReferencia)
        {
            return _locacaoAppService.ObterLocacoesPorObjeto(dataInicial, dataFinal, situacao, objetoReferencia, _usuarioIdentity.IdEmpresa);
        }

        public IEnumerable<LocacaoDto> ObterLocacoesEmAtividadePorObjeto(string objetoReferencia)
        {
            return _locacaoAppService.ObterLocacoesEmAtividadePorObjeto(objetoReferencia, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// The report variant takes a pessoaReferencia filter in addition to the dates and
        /// situacaoLocacao, and all are forwarded as given.
        /// </summary>
        public async Task<IEnumerable<LocacaoRelatorioDto>> ObterLocacoesPorDataRelatorio(DateTime dataInicial, DateTime dataFinal, int situacaoLocacao, string pessoaReferencia)
        {

            return await _locacaoAppService.ObterLocacoesPorDataRelatorio(dataInicial, dataFinal, situacaoLocacao, pessoaReferencia, _usuarioIdentity.IdEmpresa);
        }


        /// <summary>
        /// This method is guarded by a different module number from the other rental demands in
        /// this class. It forwards the rental, the responsible person, the items and the objects
        /// together with the full identity.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 12)] // Modulo Movimentacao, Direito GerarOSDAVLocacao.
        public async Task<MovimentacaoDto> GerarDavOsLocacao(LocacaoDto locacao, PessoaDto responsavel, IEnumerable<ItemDto> itens, IEnumerable<ObjetoDto> objetos)
        {
            return await _locacaoAppService.GerarDavOsLocacao(locacao, responsavel, itens, objetos, _usuarioIdentity);
        }

        /// <summary>
        /// Parameter order differs from ObterLocacoesPorObjeto: here the reference comes before
        /// situacao, and the app service call keeps that same order.
        /// </summary>
        public  IEnumerable<LocacaoDto> ObterLocacoesPorPessoaData(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, int situacao)
        {
            return _locacaoAppService.ObterLocacoesPorPessoaData(dataInicial, dataFinal, pessoaReferencia, situacao, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Passes the whole identity rather than IdEmpresa, and returns synchronously the int the
        /// app service computes.
        /// </summary>
        public  int ObterSequenciaLocacao()
        {
            return _locacaoAppService.ObterSequenciaLocacao(_usuarioIdentity);
        }

    }
}
