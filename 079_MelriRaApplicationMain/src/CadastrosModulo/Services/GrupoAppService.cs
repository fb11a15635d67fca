/*
 * Serves Grupo records through the generic CRUD base, using group-specific read and write
 * repositories, and adds two lookups on related data. One pages through active SubGrupo entries
 * that match a search text. The other fills a SubGrupoDto with the active products and services
 * linked to that subgroup. The extra repositories are set at construction, and the class keeps no
 * other state.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Services;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Threading.Tasks;
using Core = MelriRa.Application.Core;
using System.Linq.Expressions;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class GrupoAppService : CrudAppService<Grupo, GrupoDto>, IGrupoAppService
    {
        private readonly IRepositoryRead<SubGrupo> _subGrupoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

		public GrupoAppService(
			IGrupoRepositoryRead grupoRepositoryRead,
			IGrupoRepositoryWrite grupoRepositoryWrite,
            IRepositoryRead<SubGrupo> subGrupoRepositoryRead,
			IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
            : base(grupoRepositoryRead, grupoRepositoryWrite)
        {
            _subGrupoRepositoryRead = subGrupoRepositoryRead;
			_produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
		}

        public async Task<PaginaEntityDto> PesquisarSubGrupoAtivos(string informacao, short pagina = 1, short tamanho = 30)
        {
            // Pagination arguments go straight to the repository, with tamanho widened to int, so
            // the defaults ask for page 1 with 30 items. The returned page feeds its paging data
            // to PaginaProjection, and its Lista is projected into SubGrupoDto items.
            var infinitives = await _subGrupoRepositoryRead.Find(EntitySpecification<SubGrupo>.Ativo(), informacao,
                pagina, (int) tamanho);

            return Core.Projections.PaginaProjection.ProjectedAsDto(infinitives,
                Core.Projections.CadastrosProjection.Grupos.SubGrupoProjection.ProjectedAsCollectionDto(infinitives.Lista));
        }

		public async Task<SubGrupoDto> AtualizarDtoComProdutoServico(SubGrupoDto dto, IUsuarioIdentity usuarioIdentity)
		{
			// dto.Id must parse as a MongoDB ObjectId, or ObjectId.Parse throws. Passing page 1
			// with int.MaxValue as the page size fetches every match in a single page, with an
			// empty search string and the caller's identity passed to the repository.
			var produtoServicoEmpresas = await _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.AtivoPorSubGrupo(ObjectId.Parse(dto.Id)), string.Empty, usuarioIdentity, 1, int.MaxValue);

			dto.ProdutosServicos = Core.Projections.CadastrosProjection.ProdutosServicos.ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(produtoServicoEmpresas.Lista);

			return dto;
		}

        protected override Grupo Morfar(GrupoDto dto)
        {
            // Passes null as the projection's second argument, since this override receives no
            // user identity to take a value from.
            return Core.Projections.CadastrosProjection.Grupos.GrupoProjection.Morfar(dto, null);
        }

        protected override GrupoDto Projetar(Grupo objeto)
        {
            return Core.Projections.CadastrosProjection.Grupos.GrupoProjection.ProjectedAsDto(objeto);
        }

        protected override System.Collections.Generic.IEnumerable<GrupoDto> Projetar(
            System.Collections.Generic.IEnumerable<Grupo> lista)
        {
            return Core.Projections.CadastrosProjection.Grupos.GrupoProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
