/*
 * Exposes seller–client relations stored on Pessoa records. Updates project the DTO into the
 * domain and pass it to the write repository. Both searches share one private routine that differs
 * only in the specification used to filter persons, and that routine returns a page of relation
 * DTOs. PreencherDto attaches to an existing DTO the clients found for its seller.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class RelacaoVendedorClienteAppService : IRelacaoVendedorClienteAppService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;

        public RelacaoVendedorClienteAppService(IPessoaRepositoryRead pessoaRepositoryRead, IPessoaRepositoryWrite pessoaRepositoryWrite)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
        }

        /// <summary>
        /// Fails first on a null DTO, then converts it with RelacaoVendedorClienteProjection.Morfar
        /// for the write repository. The DTO returned is the same instance received, not a reloaded
        /// copy.
        /// </summary>
        public async Task<RelacaoVendedorClienteDto> Atualizar(RelacaoVendedorClienteDto relacaoVendedorClienteDto)
        {
            AssertionConcern.AssertArgumentNotNull(relacaoVendedorClienteDto, "RelacaoVendedorCliente");

            _pessoaRepositoryWrite.AtualizarRelacaoVendedorCliente(RelacaoVendedorClienteProjection.Morfar(relacaoVendedorClienteDto));

            // The value is already computed; StartNew only wraps that same DTO in a task for the
            // awaitable signature.
            return await Task.Factory.StartNew(() => relacaoVendedorClienteDto);
        }

        public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(PessoaSpecifications.InativoPorVendedor(), informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(PessoaSpecifications.AtivoPorVendedor(), informacao, pagina, tamanho);
        }

        /// <summary>
        /// The specification decides active versus inactive. The text filter, page number and page
        /// size go unchanged to Find, and the defaults are page 1 with 30 items.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(
            MelriRa.Infrastructure.Data.Core.Interfaces.ISpecification<Pessoa> specification,
            string informacao, short pagina = 1, short tamanho = 30)
        {
            var pagina1 = await _pessoaRepositoryRead.Find(
                specification,
                informacao,
                pagina,
                tamanho);

            // Paging data comes from pagina1 itself, while its Lista is converted item by item
            // into relation DTOs.
            return PaginaProjection.ProjectedAsDto(pagina1,
                PessoaProjection.ProjectedAsCollectionRelacaoVendedorClienteDto(pagina1.Lista));
        }

        /// <summary>
        /// dto and dto.Vendedor must be non-null because Vendedor.Id is read without a check. Find
        /// gets only the specification, with no text or page arguments. The dto is changed in place
        /// and returned.
        /// </summary>
        public async Task<RelacaoVendedorClienteDto> PreencherDto(RelacaoVendedorClienteDto dto)
        {
            dto.Clientes =
                PessoaProjection.ProjectedAsCollectionItemRelacaoVendedorClienteDto(
                    _pessoaRepositoryRead.Find(PessoaSpecifications.PorVendedor(dto.Vendedor.Id)));

            return await Task.Factory.StartNew(() => dto);
        }
    }
}
