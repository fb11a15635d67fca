/*
 * Serves RomaneioConhecimentoTransporteEletronico records over WCF, fulfilling the module contract
 * plus the generic IAdicionar and IAtualizar contracts for its DTO. Each operation hands its input
 * and the injected user identity to one application service. Add and update reach that service
 * through casts to IAdicionarEmpresaAppService and IAtualizarEmpresaAppService, while search and
 * history calls go to it directly. The two period reports run synchronously on a thread-pool
 * thread through Task.Factory.StartNew. Two members are plain synchronous methods that return
 * values rather than tasks.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ApplicationErrorHandler]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [Protected]
    public class RomaneioConhecimentoTransporteEletronicoModuleService : IRomaneioConhecimentoTransporteEletronicoModuleService,
        IAdicionar<RomaneioConhecimentoTransporteEletronicoDto>,
        IAtualizar<RomaneioConhecimentoTransporteEletronicoDto>
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        /// <summary>
        /// Held as the module-specific interface; add and update reach other interfaces on the same
        /// object by casting.
        /// </summary>
        private readonly IRomaneioConhecimentoTransporteEletronicoAppService _appService;

        public RomaneioConhecimentoTransporteEletronicoModuleService(IRomaneioConhecimentoTransporteEletronicoAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.RomaneioConhecimentoTransporteEletronico, Direito = Conquest.Adicionar)]
        public async Task<RomaneioConhecimentoTransporteEletronicoDto> AdicionarAsync(RomaneioConhecimentoTransporteEletronicoDto dto)
        {
            // The explicit cast throws InvalidCastException at call time if the injected object
            // does not also implement IAdicionarEmpresaAppService for this DTO.
            return await ((IAdicionarEmpresaAppService<RomaneioConhecimentoTransporteEletronicoDto>)_appService)
            .Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.RomaneioConhecimentoTransporteEletronico, Direito = Conquest.Atualizar)]
        public async Task<RomaneioConhecimentoTransporteEletronicoDto> AtualizarAsync(RomaneioConhecimentoTransporteEletronicoDto dto)
        {
            // Updates follow the same pattern, casting to IAtualizarEmpresaAppService, and demand
            // Atualizar rather than Adicionar.
            return await ((IAtualizarEmpresaAppService<RomaneioConhecimentoTransporteEletronicoDto>)_appService)
            .Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.RomaneioConhecimentoTransporteEletronico, Direito = Conquest.Acessar)]
        public async Task<PaginaEntityDto> PesquisarAsync(PesquisaDto objetoPesquisa)
        {
            return await _appService
            .Pesquisar(objetoPesquisa, _usuarioIdentity);
        }

        /// <summary>
        /// The situacao filter is a plain int passed through unchecked, and nothing here checks
        /// that dataInicial precedes dataFinal.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.RomaneioConhecimentoTransporteEletronico, Direito = Conquest.Visualizar)]
        public Task<RomaneioConhecimentoTransporteEletronicoResumoRelatorioDto> ObterRomaneiosConhecimentoTransporteEletronicoPorPeriodoSituacao(DateTime dataInicial, DateTime dataFinal, int situacao)
        {
            return Task.Factory.StartNew(() => _appService.ObterRomaneiosConhecimentoTransporteEletronicoPorPeriodoSituacao(dataInicial, dataFinal, situacao, _usuarioIdentity));
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.RomaneioConhecimentoTransporteEletronico, Direito = Conquest.Visualizar)]
        public Task<IEnumerable<RomaneioConhecimentoTransporteEletronicoRelatorioPorCidadeBairroDto>> ObterRomaneiosConhecimentoTransporteEletronicoPorCidadeEBairro(DateTime dataInicial, DateTime dataFinal, int situacao)
        {
            return Task.Factory.StartNew(() => _appService.ObterRomaneiosConhecimentoTransporteEletronicoPorCidadeEBairro(dataInicial, dataFinal, situacao, _usuarioIdentity));
        }

        /// <summary>
        /// Runs synchronously and, although it takes a history DTO, returns the whole romaneio DTO
        /// from the service; it demands Atualizar, not Adicionar.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.RomaneioConhecimentoTransporteEletronico, Direito = Conquest.Atualizar)]
        public RomaneioConhecimentoTransporteEletronicoDto AdicionarHistorico(HistoricoRomaneioConhecimentoTransporteEletronicoDto dto)
        {
            return _appService.AdicionarHistorico(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Unlike every other operation here, this one declares no Permissao demand. It
        /// synchronously returns the service's boolean for the given reference string.
        /// </summary>
        public bool IsConhecimentoTransporteEletronicoReferenciadoAnteriormente(string conhecimentoTransporteEletronicoReferenciado)
        {
            return _appService.IsConhecimentoTransporteEletronicoReferenciadoAnteriormente(conhecimentoTransporteEletronicoReferenciado, _usuarioIdentity);
        }
    }
}
