/*
 * Exposes load-manifest operations as a per-call WCF service. It is marked [Protected], while the
 * other module services here are marked [NoProtected]. Each method forwards its arguments and the
 * injected user identity to the manifest application service. The Permissao demands all use Modulo
 * 90 but differ by operation: Direito 2 to add, 3 to update or append history, 1 to search and 36
 * for the two period reports. The check on earlier movement references carries none.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class RomaneioCargaModuleService : IRomaneioCargaModuleService
    {
        private readonly IRomaneioCargaAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public RomaneioCargaModuleService(IRomaneioCargaAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 90, Direito = 2)]
        public async Task<RomaneioCargaDto> AdicionarAsync(RomaneioCargaDto dto)
        {
            return await _appService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 90, Direito = 3)]
        public async Task<RomaneioCargaDto> AtualizarAsync(RomaneioCargaDto dto)
        {
            return await _appService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 90, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAsync(PesquisaDto objetoPesquisa)
        {
            return await _appService.Pesquisar(objetoPesquisa, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 90, Direito = 36)]
        public Task<RomaneioCargaResumoRelatorioDto> ObterRomaneiosCargaPorPeriodoSituacaoEVendedor(DateTime dataInicial, DateTime dataFinal, string vendedorReferencia, int situacao)
        {
            return Task.Factory.StartNew(() => _appService.ObterRomaneiosCargaPorPeriodoSituacaoEVendedor(dataInicial, dataFinal,
                vendedorReferencia, situacao, _usuarioIdentity));
        }
        
        [Permissao(SecurityAction.Demand, Modulo = 90, Direito = 36)]  
        public Task<IEnumerable<RomaneioCargaRelatorioPorCidadeBairroDto>> ObterRomaneiosCargaPorCidadeEBairro(DateTime dataInicial, DateTime dataFinal, int situacao)
        {
            return Task.Factory.StartNew(() =>  _appService.ObterRomaneiosCargaPorCidadeEBairro(dataInicial, dataFinal, situacao, _usuarioIdentity));
        }

        [Permissao(SecurityAction.Demand, Modulo = 90, Direito = 3)]  
        public RomaneioCargaDto AdicionarHistorico(HistoricoRomaneioCargaDto dto)
        {
            return _appService.AdicionarHistorico(dto,_usuarioIdentity);
        }

        /// <summary>
        /// Has no Permissao attribute, so only the class-level attributes apply. It returns the app
        /// service's bool for the given movement reference.
        /// </summary>
        public bool IsMovimentacaoReferenciadaAnteriormente(string movimentacaoReferencia)
        {
            return _appService.IsMovimentacaoReferenciadaAnteriormente(movimentacaoReferencia, _usuarioIdentity);
        }
    }
}
