/*
 * Exposes animal species records over WCF. Each operation carries a Permissao demand for module
 * AnimaisEspecie with a specific right, then awaits the matching method of the injected
 * IEspecieAnimalAppService and returns its result unchanged. InstanceContextMode.PerCall gives
 * every request its own instance, so the single readonly field is never shared between requests.
 * ConcurrencyMode.Multiple lets those requests run in parallel.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Security.Permissions;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class EspecieAnimalModuleService : IEspecieAnimalModuleService
    {
        /// <summary>
        /// Assigned once in the constructor with no null check, so a null argument only fails as a
        /// NullReferenceException when an operation is first called.
        /// </summary>
        private readonly IEspecieAnimalAppService _especieAnimalAppService;

        public EspecieAnimalModuleService(IEspecieAnimalAppService especieAnimalAppService)
        {
            _especieAnimalAppService = especieAnimalAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.AnimaisEspecie, Direito = Direito.Adicionar)]
        public async Task<EspecieAnimalDto> AdicionarAsync(EspecieAnimalDto dto)
        {
            // Awaiting makes any exception from Adicionar surface from this method's task instead
            // of being swallowed here.
            return await _especieAnimalAppService.Adicionar(dto);            
        }

        /// <summary>
        /// The search text, page number and page size go to the app service as received, and this
        /// class does no range check on pagina or tamanho.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulo.AnimaisEspecie, Direito = Direito.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _especieAnimalAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.AnimaisEspecie, Direito = Direito.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _especieAnimalAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.AnimaisEspecie, Direito = Direito.Deletar)]
        public async Task<EspecieAnimalDto> DesativarAsync(EspecieAnimalDto dto)
        {
            return await _especieAnimalAppService.Desativar(dto);
        }

        /// <summary>
        /// Activation demands Direito.Deletar, the same right as DesativarAsync, so one right
        /// governs both switching a species off and switching it back on.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulo.AnimaisEspecie, Direito = Direito.Deletar)]
        public async Task<EspecieAnimalDto> AtivarAsync(EspecieAnimalDto dto)
        {
            return await _especieAnimalAppService.Ativar(dto);
        }
    }
}
