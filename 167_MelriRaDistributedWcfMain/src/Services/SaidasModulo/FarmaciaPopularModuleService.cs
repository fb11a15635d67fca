/*
 * Exposes FarmaciaPopular operations as a WCF service, forwarding each call to the injected
 * IFarmaciaPopularAppService and returning its awaited result unchanged. The IUsuarioIdentity set
 * in the constructor is passed on by the add, update and search calls. ConfirmarAutorizacao and
 * EstornarRecebimento forward only their own arguments. Every method carries a Permissao Demand,
 * and two of them name the PorEstabelecimentoFarmaciaPopular module instead of FarmaciaPopular.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    /// <summary>
    /// This uses the same per-call hosting as the Devolucao service, so every call gets a fresh
    /// instance holding its own injected dependencies.
    /// </summary>
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class FarmaciaPopularModuleService : IFarmaciaPopularModuleService, IAdicionar<FarmaciaPopularDto>, IAtualizar<FarmaciaPopularDto>, IPesquisarAtivos
    {
        private readonly IFarmaciaPopularAppService _farmaciaPopularAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;     

        /// <summary>
        /// With no parameterless constructor, instances can only be built by something that
        /// supplies both arguments. Neither argument is checked for null.
        /// </summary>
        public FarmaciaPopularModuleService(IFarmaciaPopularAppService farmaciaPopularAppService, IUsuarioIdentity usuarioIdentity)
        {
            _farmaciaPopularAppService = farmaciaPopularAppService;
            _usuarioIdentity = usuarioIdentity;
        }


        /// <summary>
        /// Adicionar and Atualizar sit on the same FarmaciaPopular module but demand different
        /// rights, Adicionar and Alterar.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.FarmaciaPopular, Direito = (Int32)EnumPermissaoDireito.Adicionar)]
        public async Task<FarmaciaPopularDto> AdicionarAsync(FarmaciaPopularDto dto)
        {
           
            return await _farmaciaPopularAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.FarmaciaPopular, Direito = (Int32)EnumPermissaoDireito.Alterar)]
        public async Task<FarmaciaPopularDto> AtualizarAsync(FarmaciaPopularDto dto)
        {
            return await _farmaciaPopularAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.FarmaciaPopular, Direito = (Int32)EnumPermissaoDireito.Consultar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _farmaciaPopularAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Returns the full matching set rather than a PaginaEntityDto, since no page number or
        /// size is taken.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.FarmaciaPopular, Direito = (Int32)EnumPermissaoDireito.Consultar)]
        public async Task<IEnumerable<FarmaciaPopularDto>> PesquisarPreAutorizados(string informacao)
        {
            return await _farmaciaPopularAppService.PesquisarPreAutorizados(_usuarioIdentity, informacao);
        }

        /// <summary>
        /// Checked against PorEstabelecimentoFarmaciaPopular with Consultar. It passes the numero
        /// and id without the user identity and returns the app service's strings directly.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.PorEstabelecimentoFarmaciaPopular, Direito = (Int32)EnumPermissaoDireito.Consultar)]
        public async Task<IEnumerable<string>> ConfirmarAutorizacao(long numero, string idFarmaciaPopular)
        {
            return await _farmaciaPopularAppService.ConfirmarAutorizacao(numero, idFarmaciaPopular);
        }

        /// <summary>
        /// This is the only operation here that demands the Estornar right, and it is driven by the
        /// id alone.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.FarmaciaPopular, Direito = (Int32)EnumPermissaoDireito.Estornar)]
        public async Task<FarmaciaPopularDto> EstornarRecebimento(string idFarmaciaPopular)
        {
            return await _farmaciaPopularAppService.EstornarRecebimento(idFarmaciaPopular);
        }

        /// <summary>
        /// The date range goes to the app service together with the identity. Nothing here checks
        /// that dataInicial precedes dataFinal.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.PorEstabelecimentoFarmaciaPopular, Direito = (Int32)EnumPermissaoDireito.Consultar)]
        public async Task<IEnumerable<MinisterioSaudeDto>> PesquisarAutorizacoesRecebidas(DateTime dataInicial, DateTime dataFinal)
        {
            return await _farmaciaPopularAppService.PesquisarAutorizacoesRecebidas(dataInicial, dataFinal, _usuarioIdentity);
        }
    }
}
