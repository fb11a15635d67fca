/*
 * Exposes animal registration operations as a WCF service by handing each call to one injected
 * animal application service and returning its result unchanged. The add, update and
 * search-active/inactive operations carry a permission attribute and cast the application service
 * to a narrower interface before calling it. All the other operations call the service's own
 * members directly. Three report operations are synchronous underneath and are wrapped in tasks so
 * that they still return a Task.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// PerCall makes WCF build a new instance for each call, so the stored application service is
    /// not shared between requests. Multiple lets those calls run at the same time.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class AnimalModuleService : IAnimalModuleService
    {
        private readonly IAnimalAppService _animalAppService;

        /// <summary>
        /// The argument is stored without any check. Every operation below goes through it.
        /// </summary>
        public AnimalModuleService(IAnimalAppService animalAppService)
        {
            _animalAppService = animalAppService;
        }

        /// <summary>
        /// All four permission-checked operations use Modulo 133: both searches demand Direito 1,
        /// adding demands 2 and updating demands 3.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 133, Direito = 3)]
        public async Task<AnimalDto> AtualizarAsync(AnimalDto dto)
        {
            // The cast is checked only when this runs. If the injected object does not implement
            // IAtualizarAppService<AnimalDto>, the caller gets an InvalidCastException rather than
            // a failure at construction.
            return await ((IAtualizarAppService<AnimalDto>)_animalAppService).Atualizar(dto);
        }

        /// <summary>
        /// ServiceKnownType registers PaginaEntityDto with the serializer for this operation's
        /// result.
        /// </summary>
        [ServiceKnownType(typeof(PaginaEntityDto))]
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 133, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await ((IPesquisaAtivosAppService)_animalAppService).PesquisarAtivos(informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 133, Direito = 2)]
        public async Task<AnimalDto> AdicionarAsync(AnimalDto dto)
        {
            return await ((IAdicionarAppService<AnimalDto>)_animalAppService).Adicionar(dto);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 133, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await ((IPesquisaInativosAppService)_animalAppService).PesquisarInativos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// From here on no operation has a PermissaoAttribute, so only the attributes on the class
        /// apply to them.
        /// </summary>
        public async Task<AnimalDto> ObterDtoAsync()
        {
            return await ((IReferenciaAppService<AnimalDto>) _animalAppService).ObterDto();
        }

        public async Task<AnimalDto> AtualizarDtoAsync(AnimalDto dto)
        {
            return await ((IReferenciaAtualizarAppService<AnimalDto>)_animalAppService).PreencherDto(dto);
        }

        public async Task<IEnumerable<AgendamentoDto>> PesquisarAgendamentoPorAnimal(DateTime dataInicial, DateTime dataFinal, string animalReferencia)
        {
            return await _animalAppService.PesquisarAgendamentoPorAnimal(dataInicial, dataFinal, animalReferencia);
        }

        public async Task<IEnumerable<AnexoAnimalDto>> ObterImagens(string animalReferencia)
        {
            return await _animalAppService.ObterImagens(animalReferencia);
        }

        public async Task<IEnumerable<AnexoAnimalDto>> ObterArquivos(string animalReferencia)
        {
            return await _animalAppService.ObterArquivos(animalReferencia);
        }

        /// <summary>
        /// This runs synchronously on the request thread and returns the DTO the application
        /// service gives back.
        /// </summary>
        public AnimalDto PreencherVacinasConsultas(AnimalDto dto)
        {
            return _animalAppService.PreencherVacinasConsultas(dto);
        }

        public async Task<IEnumerable<AnimalDto>> PesquisarPorPessoa(string pessoaReferencia)
        {
            return await _animalAppService.PesquisarPorPessoa(pessoaReferencia);
        }

        /// <summary>
        /// This is also synchronous, although the report operations further down are wrapped in
        /// tasks.
        /// </summary>
        public IEnumerable<AnimalRelatorioDto> ObterAnimais(string especieReferencia, string racaReferencia)
        {
            return _animalAppService.ObterAnimais(especieReferencia, racaReferencia);
        }

        public async Task<AnimalDto> ObterAnimal(string animalReferencia)
        {
            return await _animalAppService.ObterAnimal(animalReferencia);
        }

        public Task<IEnumerable<AnimalAniversarianteDto>> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto ordenacao)
        {
            // StartNew runs the synchronous call on a thread-pool task so the contract can return
            // a Task. Any exception surfaces when that task is awaited.
            return Task.Factory.StartNew(() => _animalAppService.ObterAniversariantes(dataInicial, dataFinal, ordenacao));
        }

        public Task<IEnumerable<VacinacaoRelatorioDto>> ObterVacinacoes(string animalReferencia, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto aplicado)
        {
            return Task.Factory.StartNew(() => _animalAppService.ObterVacinacoes(animalReferencia, dataInicial, dataFinal, aplicado));
        }

        public Task<IEnumerable<ConsultaRelatorioDto>> ObterConsultas(string animalReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            return Task.Factory.StartNew(() => _animalAppService.ObterConsultas(animalReferencia, dataInicial, dataFinal));
        }

        public async Task<IEnumerable<AnimalDto>> ObterAnimaisPorPessoa(string pessoaReferencia)
        {
            return await _animalAppService.ObterAnimaisPorPessoa(pessoaReferencia);
        }

        /// <summary>
        /// Nothing is returned, so any effect exists only inside the application service.
        /// </summary>
        public void SetarAnimalEdicao(string animalReferencia)
        {
            _animalAppService.SetarAnimalEdicao(animalReferencia);
        }
    }
}
