/*
 * Manages promotions for the caller's company. It creates and updates promotion aggregates from
 * DTOs, pages through active, inactive or newer-version promotions, and computes promotional
 * prices for company products picked by a filter code. Entities and DTOs are converted through the
 * projection classes, and writes are split from reads across separate repositories. Several
 * methods rebuild a DTO's item list from product-company records fetched by price reference,
 * keeping the promotional price each item already carried. Most results are handed back through
 * Task.Factory.StartNew rather than awaited I/O.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Promocoes;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class PromocaoAppService : IPromocaoAppService
    {
        /// <summary>
        /// The write repository serves Adicionar and Atualizar, the promotion read repository
        /// serves lookups and paging, and the product-company reader serves price calculation and
        /// item rebuilding.
        /// </summary>
        private readonly IRepositoryWrite<Promocao> _promocaoRepositoryWrite;
        private readonly IRepositoryRead<Promocao> _promocaoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        public PromocaoAppService(IRepositoryWrite<Promocao> promocaoRepositoryWrite, IRepositoryRead<Promocao> promocaoRepositoryRead, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _promocaoRepositoryWrite = promocaoRepositoryWrite;
            _promocaoRepositoryRead = promocaoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        public async Task<PromocaoDto> Adicionar(PromocaoDto promocaoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(promocaoDto, "promocaoDto");
            // Creation demands a transient DTO, while Atualizar demands the opposite, so one DTO
            // cannot pass both methods.
            AssertionConcern.AssertArgumentTrue(promocaoDto.IsTransient(), "promocaoDto");

            // Morfar builds the entity and stamps it with the caller's company id, so a promotion
            // is always owned by whoever adds it.
            var promocao = PromocaoProjection.Morfar(promocaoDto, usuarioIdentity.IdEmpresa);
            _promocaoRepositoryWrite.Add(promocao);
            return await Task.Factory.StartNew(() => PromocaoProjection.ProjectedAsDto(promocao));
        }

        public async Task<PromocaoDto> Atualizar(PromocaoDto promocaoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(promocaoDto, "promocaoDto");
            AssertionConcern.AssertArgumentFalse(promocaoDto.IsTransient(), "promocaoDto");

            // The stored promotion is loaded only to recover items that belong to other companies.
            var promocaoBase = _promocaoRepositoryRead.GetById(ObjectId.Parse(promocaoDto.Id));
            var promocao = PromocaoProjection.Morfar(promocaoDto, usuarioIdentity.IdEmpresa);

            // The stored items whose company reference differs from the caller's are handed to the
            // new entity. The caller's edit therefore replaces only its own items and keeps
            // everyone else's.
            promocao.Atualizar(promocaoBase.Itens.Where(i => !i.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa))));
            _promocaoRepositoryWrite.Update(promocao);
            return await Task.Factory.StartNew(() => PromocaoProjection.ProjectedAsDto(promocao));
        }

        /// <summary>
        /// When the caller gives no paging values, the first page of 30 is returned.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<Promocao>.Ativo(), informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<Promocao>.Inativo(), informacao, pagina, tamanho);
        }

        private async Task<PaginaEntityDto> Pesquisar(ISpecification<Promocao> specification, string informacao, short pagina, short tamanho)
        {
            // Find combines the status specification with the free-text search, and its page
            // metadata is wrapped together with the projected list.
            var pagePromocao = await _promocaoRepositoryRead.Find(specification, informacao, pagina, tamanho);
            return PaginaProjection.ProjectedAsDto(pagePromocao,
                PromocaoProjection.ProjectedAsCollectionDto(pagePromocao.Lista));
        }

        public async Task<IEnumerable<ItemPromocaoDto>> CalcularPrecoPromocional(FiltroPromocaoDto filtroPromocaoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(filtroPromocaoDto, "filtroPromocaoDto");

            // The base specification keeps active products of the caller's company, and each
            // filter case below narrows it further.
            var spec = ProdutoServicoEmpresaSpecifications.PorEmpresa(ProdutoServicoEmpresaSpecifications.PorAtivo(), usuarioIdentity.IdEmpresa);

            IEnumerable<ProdutoServicoEmpresa> resultado;

            // Codes 1, 3, 4, 5 and 6 filter by brand, subgroup, federal, state and municipal
            // taxation, using only the first reference. Code 7 uses every reference as a product
            // id. Code 2 and any other value throw ArgumentOutOfRangeException.
            switch (filtroPromocaoDto.CodigoFiltro)
            {
                case 1:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(ProdutoServicoEmpresaSpecifications.PorMarca(spec, filtroPromocaoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;
                case 3:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(ProdutoServicoEmpresaSpecifications.PorSubGrupo(spec, filtroPromocaoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;
                case 6:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(ProdutoServicoEmpresaSpecifications.PorTributacaoMunicipal(spec, filtroPromocaoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;
                case 5:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(ProdutoServicoEmpresaSpecifications.PorTributacaoEstadual(spec, filtroPromocaoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;
                case 4:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(ProdutoServicoEmpresaSpecifications.PorTributacaoFederal(spec, filtroPromocaoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;
                case 7:
                    // Every reference is parsed as an ObjectId, so a malformed one raises
                    // FormatException once the sequence is enumerated.
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(ProdutoServicoEmpresaSpecifications.PorProdutosServicosEmpresaReferencia(spec, filtroPromocaoDto.ReferenciaFiltro.Select(ObjectId.Parse)));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The Select is not materialised, so each price is computed from Percentual when the
            // caller enumerates the result, not inside the started task.
            return await Task.Factory.StartNew(() => resultado.Select(x => ItemPromocaoProjection.ProjectedAsItemPromocaoDto(x, x.To<IProdutoServicoEmpresa>().Preco.CalcularPrecoPromocional(filtroPromocaoDto.Percentual))));
        }

        public async Task<PromocaoDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, PromocaoDto promocaoDto)
        {
            // GetIn returns the caller-visible product-company records whose PrecoReferencia
            // appears among the DTO's item references.
            var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.PrecoReferencia, promocaoDto.Itens.Select(x => ObjectId.Parse(x.PrecoReferencia)), usuarioIdentity).ToList();

            // Each found record becomes one item, carrying the promotional price of the first DTO
            // item with the same reference string. Items whose reference was not found disappear.
            // For example, items A at 9.90 and B at 5.00, with only A found, become just A at
            // 9.90.
            promocaoDto.Itens = produtoServicoEmpresa.Select(y => ItemPromocaoProjection.ProjectedAsItemPromocaoDto(y, promocaoDto.Itens.FirstOrDefault(i => i.PrecoReferencia.Equals(y.PrecoReferencia.ToString())).PrecoPromocional)).ToList();

            // The same DTO instance is mutated and returned, so the caller's object changes too.
            return await Task.Factory.StartNew(() => promocaoDto);
        }

        public async Task<PromocaoDto> AtualizarDtoComProdutoServico(PromocaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.GetIn(produto => produto.PrecoReferencia, dto.Itens.Select(item => ObjectId.Parse(item.PrecoReferencia)), usuarioIdentity).ToList();
            // Only ProdutosServicos is filled, with label-style projections, and Itens is left
            // exactly as received.
            dto.ProdutosServicos = ProdutoServicoEmpresaProjection.ProjectedAsProdutoServicoEtiquetaCollectionDto(produtoServicoEmpresa);

            return await Task.Factory.StartNew(() => dto);
        }

        public PromocaoDto ObterPromocao(string promocaoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // This is the same item rebuild as AtualizarDto, but it starts from the stored
            // promotion instead of a client DTO.
            var promocao = _promocaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(promocaoReferencia));
            var dto = PromocaoProjection.ProjectedAsDto(promocao);

            var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.PrecoReferencia, dto.Itens.Select(x => ObjectId.Parse(x.PrecoReferencia)), usuarioIdentity).ToList();

            dto.Itens = produtoServicoEmpresa.Select(y => ItemPromocaoProjection.ProjectedAsItemPromocaoDto(y, dto.Itens.FirstOrDefault(i => i.PrecoReferencia.Equals(y.PrecoReferencia.ToString())).PrecoPromocional)).ToList();

            return dto;
        }

        /// <summary>
        /// Returns the stored promotion as is, with no company filtering and no item rebuild.
        /// </summary>
        public PromocaoDto ObterPeriodoPromocao(string promocaoReferencia)
        {
            var promocao = _promocaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(promocaoReferencia));
            return PromocaoProjection.ProjectedAsDto(promocao);
        }

        /// <summary>
        /// Serves mobile sync by returning promotions newer than the client's version. Failures are
        /// reported inside ApiData instead of thrown.
        /// </summary>
        public async Task<ApiData<IEnumerable<PromocaoDto>>> ObterMobile(string pagina, string tamanho, string versao, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<IEnumerable<PromocaoDto>>();

            try
            {
                // Page size is converted to int while page number is converted to short. A
                // non-numeric string throws FormatException, which the catch below turns into a
                // message.
                var paginaRetorno = Convert.ToInt16(pagina);
                var tamanhoRetorno = Convert.ToInt32(tamanho);
                var versaoRetorno = versao.ToTimeSpan();

                // Starting from all promotions, whatever their status, only those with a version
                // greater than the client's are kept, so inactive ones also reach the device.
                var specification = PromocaoSpecifications.VersaoMaiorQue(EntitySpecification<Promocao>.All(), versaoRetorno);

                var page = await _promocaoRepositoryRead.Find(specification, string.Empty, paginaRetorno, tamanhoRetorno);

                result.Data = PromocaoProjection.ProjectedAsCollectionDto(page.Lista);
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Task<ApiResultDto<IEnumerable<PromocaoDto>>> ObterMobile", ex);
                // On failure Data is left unset and only the message is returned, while the full
                // exception is written to the log.
                result.Exception = ex.Message;
            }

            return result;
        }
    }
}
