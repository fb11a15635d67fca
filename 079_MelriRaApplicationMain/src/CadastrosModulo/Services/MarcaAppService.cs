/*
 * Supplies the mapping hooks that a generic base service needs for brands, passing each conversion
 * to MarcaProjection. It also adds one operation that fills a brand DTO with the active products
 * and services linked to that brand. For that step it keeps a separate read repository for
 * company-level products and services, which is queried with the caller's identity.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class MarcaAppService : CrudAtivarDesativarAppService<Marca, MarcaDto>, IMarcaAppService
    {
        /// <summary>
        /// Used only by AtualizarDtoComProdutoServico, not by the inherited operations.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        public MarcaAppService(IRepositoryRead<Marca> marcaRepositoryRead, IRepositoryWrite<Marca> marcaRepositoryWrite, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
            : base(marcaRepositoryRead, marcaRepositoryWrite)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        /// <summary>
        /// dto.Id is parsed as a MongoDB ObjectId, so the DTO must already carry a well-formed id
        /// or ObjectId.Parse throws. The query asks for page 1 with int.MaxValue as the page size,
        /// so all matches fit in one page. It uses an empty search text and passes the user
        /// identity along. The result then replaces dto.ProdutosServicos on the same instance,
        /// which is returned.
        /// </summary>
        public async Task<MarcaDto> AtualizarDtoComProdutoServico(MarcaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var page = await _produtoServicoEmpresaRepositoryRead
                                 .Find(ProdutoServicoSpecifications.AtivoPorMarca(ObjectId.Parse(dto.Id))
                                        , string.Empty
                                        , usuarioIdentity
                                        , 1
                                        , int.MaxValue);

            dto.ProdutosServicos = ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(page.Lista);

            return dto;
        }

        protected override Marca Morfar(MarcaDto dto)
        {
            return MarcaProjection.Morfar(dto);
        }

        protected override MarcaDto Projetar(Marca objeto)
        {
            return MarcaProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<MarcaDto> Projetar(IEnumerable<Marca> lista)
        {
            return MarcaProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
