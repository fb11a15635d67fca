/*
 * Builds NaturezaOperacao domain objects from DTOs through the projection, saves them with the
 * write repository, and reads them with the read repository, projecting results back to DTOs.
 * Ativar and Desativar go through AlterarSituacao, which sets Ativo on the DTO and then calls
 * Atualizar, so status changes follow the same checks and Update path as a normal update. Obter
 * and ObterCadastradas both read GetAll but filter it differently.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class NaturezaOperacaoAppService
        :
            INaturezaOperacaoAppService,
            IAdicionarAppService<NaturezaOperacaoDto>
    {
        private readonly INaturezaOperacaoRepositoryWrite _naturezaOperacaoRepositoryWrite;
        private readonly INaturezaOperacaoRepositoryRead _naturezaOperacaoRepositoryRead;

        public NaturezaOperacaoAppService(INaturezaOperacaoRepositoryWrite naturezaOperacaoRepositoryWrite,
                                          INaturezaOperacaoRepositoryRead naturezaOperacaoRepositoryRead)
        {
            _naturezaOperacaoRepositoryWrite = naturezaOperacaoRepositoryWrite;
            _naturezaOperacaoRepositoryRead = naturezaOperacaoRepositoryRead;
        }

        /// <summary>
        /// Salva uma entidade no banco de dados
        /// </summary>
        /// <param name="dto">DTO que será adicionado no banco de dados</param>
        /// <returns>Entidade que foi adicionada</returns>
        public async Task<NaturezaOperacaoDto> Adicionar(NaturezaOperacaoDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "NaturezaOperacaoDto");

            var naturezaOperacao = NaturezaOperacaoProjection.Morfar(dto);

            _naturezaOperacaoRepositoryWrite.Add(naturezaOperacao as NaturezaOperacaoBase);

            // Add has already run synchronously at this point; only the projection back to a DTO
            // runs on the started task.
            return await Task.Factory.StartNew(() => NaturezaOperacaoProjection.ProjectedAsDto(naturezaOperacao));
        }

        /// <summary>
        /// Atualiza uma entidade no banco de dados
        /// </summary>
        /// <param name="dto">DTO que será atualizado</param>
        /// <returns>Entidade que foi atualizada</returns>
        public async Task<NaturezaOperacaoDto> Atualizar(NaturezaOperacaoDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "NaturezaOperacaoDto");

            // An update is only attempted when IsTransient reports false; the failure message is
            // built from Messages.exception_Invalido with the DTO and base type names.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(),
                                                 string.Format(Messages.exception_Invalido, "NaturezaOperacaoDto",
                                                               "NaturezaOperacaoBase"));

            var naturezaOperacao = NaturezaOperacaoProjection.Morfar(dto) as NaturezaOperacaoBase;

            // The as cast gives null when Morfar returns an object not derived from
            // NaturezaOperacaoBase; this assertion stops that case before Update is called.
            AssertionConcern.AssertArgumentNotNull(naturezaOperacao, "NaturezaOperacaoDto");

            _naturezaOperacaoRepositoryWrite.Update(naturezaOperacao);

            return await Task.Factory.StartNew(() => NaturezaOperacaoProjection.ProjectedAsDto(naturezaOperacao));
        }


        public async Task<NaturezaOperacaoDto> Ativar(NaturezaOperacaoDto dto)
        {
            return await AlterarSituacao(dto, true);
        }

        public async Task<NaturezaOperacaoDto> Desativar(NaturezaOperacaoDto dto)
        {
            return await AlterarSituacao(dto, false);
        }

        private async Task<NaturezaOperacaoDto> AlterarSituacao(NaturezaOperacaoDto dto, bool ativo)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "NaturezaOperacaoDto");

            // Sets Ativo on the caller's own DTO instance, so the caller sees the new value even
            // if Atualizar then throws.
            dto.Ativo = ativo;

            return await Atualizar(dto);
        }

        /// <summary>
        /// Obtém todos os dados da entidade no banco de dados
        /// </summary>
        /// <returns>Coleção das entidades que foram encontradas</returns>
        public async Task<IEnumerable<NaturezaOperacaoDto>> Obter()
        {
            // Keeps every item that is not a NaturezaOperacaoBase, and keeps NaturezaOperacaoBase
            // items only when Ativo is true; for example, an inactive NaturezaOperacaoBase is
            // dropped while an item of another type passes.
            return await Task.Factory.StartNew(
                                () => NaturezaOperacaoProjection.ProjectedAsCollectionDto(
                                                    _naturezaOperacaoRepositoryRead.GetAll()
                                                        .Where(x => !(x is NaturezaOperacaoBase) ||
                                                               (x as NaturezaOperacaoBase).Ativo)));
        }

        /// <summary>
        /// Unlike Obter, this runs synchronously and ignores Ativo, returning inactive
        /// NaturezaOperacaoBase items too while dropping items of every other type.
        /// </summary>
        public IEnumerable<NaturezaOperacaoDto> ObterCadastradas()
        {
            return NaturezaOperacaoProjection.ProjectedAsCollectionDto(
                    _naturezaOperacaoRepositoryRead.GetAll()
                        .OfType<NaturezaOperacaoBase>());
        }
    }
}
