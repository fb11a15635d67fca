/*
 * Serves cost centres that are stored as trees. Top-level entries are saved directly. A child
 * entry is attached to a parent looked up by its unique code, and that parent is saved instead.
 * Updates load the stored entry, merge a mapped DTO into it, save it and return a projected DTO.
 * Searches flatten the stored trees into nodes, order them by code length, and filter by the
 * active flag and an optional case-insensitive description match.
 */
#region

using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class CentroCustoAppService : ICentroCustoAppService
    {
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryTreeWrite<CentroCusto> _centroCustoRepositoryWrite;

        public CentroCustoAppService(IRepositoryTreeRead<CentroCusto> centroCustoRepositoryTreeRead, IRepositoryTreeWrite<CentroCusto> centroCustoRepositoryWrite)
        {
            _centroCustoRepositoryRead = centroCustoRepositoryTreeRead;
            _centroCustoRepositoryWrite = centroCustoRepositoryWrite;
        }

        public async Task<CentroCustoDto> Adicionar(CentroCustoDto centroCustoDto)
        {
            AssertionConcern.AssertArgumentNotNull(centroCustoDto, "centroCustoDto");

            var centroCusto = CentroCustoProjection.Morfar(centroCustoDto);
            // A principal entry is added as a new root. Otherwise it is attached under the parent
            // named by CodigoUnicoAntecessor, and that parent goes to Update so the child is
            // persisted with it.
            if (centroCustoDto.IsPrincipal)
            {
                _centroCustoRepositoryWrite.Add(centroCusto);
            }
            else
            {
                var pai = ObterCentroCusto(centroCustoDto.CodigoUnicoAntecessor);
                // The entry returned by pai.Adicionar replaces the mapped instance, so that
                // returned entry is the one later projected.
                centroCusto = pai.Adicionar(centroCusto);

                _centroCustoRepositoryWrite.Update(pai);
            }

            centroCusto.Adicionar();

            return await Task.Factory.StartNew(() => CentroCustoProjection.ProjectedAsDto(centroCusto));
        }

        /// <summary>
        /// When the repository returns null, AssertionConcern raises the "not found" message.
        /// Adicionar and Atualizar depend on this so they never work on a null entry.
        /// </summary>
        private CentroCusto ObterCentroCusto(string codigoUnico)
        {
            var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(codigoUnico);
            AssertionConcern.AssertArgumentNotNull(centroCusto, "Centro de custo não localizado!");
            return centroCusto;
        }

        public async Task<CentroCustoDto> Atualizar(CentroCustoDto centroCustoDto)
        {
            AssertionConcern.AssertArgumentNotNull(centroCustoDto, "centroCustoDto");
            var centroCustoDesatualizado = ObterCentroCusto(centroCustoDto.CodigoUnico);

            // The result of Atualizar is what gets projected, but the stored entry is what the
            // next line writes.
            var centroCustoAtualizado = centroCustoDesatualizado.Atualizar(CentroCustoProjection.Morfar(centroCustoDto));

            _centroCustoRepositoryWrite.Update(centroCustoDesatualizado);
            centroCustoAtualizado.Atualizar();

            return await Task.Factory.StartNew(() => CentroCustoProjection.ProjectedAsDto(centroCustoAtualizado));
        }

        public async Task<CentroCustoDto> ObterPorCodigoUnico(string codigoUnico)
        {
            // The looked-up entry is not projected directly; the result of calling Obter on it
            // with the same code is.
            var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(codigoUnico).Obter(codigoUnico);
            return await Task.Factory.StartNew(() => CentroCustoProjection.ProjectedAsDto(centroCusto));
        }

        public async Task<IEnumerable<CentroCustoDto>> PesquisarAtivos(string informacao)
        {
            var resultado = Pesquisar();

            return await Task.Factory.StartNew(() =>
            {
                // Both sides are lowercased, so "admin" matches a description of "Administração".
                return !string.IsNullOrEmpty(informacao)
                    ? resultado.Where(a => a.Ativo && a.Descricao.ToLower().Contains(informacao.ToLower())).ToList()
                    : resultado.Where(a => a.Ativo).ToList();
            });
        }

        private IEnumerable<CentroCustoDto> Pesquisar()
        {
            // Each stored item is expanded by Obter() and the results are flattened into one
            // sequence of nodes.
            var agregados = _centroCustoRepositoryRead.GetAll()?.SelectMany(x => x.Obter());

            // Shorter codes sort first, so for codes "1" and "1.2", "1" comes before "1.2".
            return CentroCustoProjection.ProjectedAsCollectionDto(agregados.OrderBy(a => a.CodigoUnico.Length.ToInt())); ;
        }

        public async Task<IEnumerable<CentroCustoDto>> PesquisarInativos(string informacao)
        {
            var resultado = Pesquisar();
            return await Task.Factory.StartNew(() =>
            {
                // The query is returned without ToList, so filtering runs when the caller
                // enumerates it.
                return !string.IsNullOrEmpty(informacao)
                    ? resultado.Where(a => !a.Ativo && a.Descricao.ToLower().Contains(informacao.ToLower()))
                    : resultado.Where(a => !a.Ativo);
            });
        }

        public IEnumerable<CentroCustoDto> ObterCentrosCusto()
        {
            // Filters by Ativo inside the repository and returns its items without the Obter
            // flattening that Pesquisar applies.
            return CentroCustoProjection.ProjectedAsCollectionDto(_centroCustoRepositoryRead.GetByFields(x => x.Ativo));
        }
    }
}
