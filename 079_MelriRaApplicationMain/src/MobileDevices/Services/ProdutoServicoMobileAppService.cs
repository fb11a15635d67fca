/*
 * Serves product and service data for the signed-in company to mobile clients: a paged listing,
 * single-item lookup, images as base64 text or a raw PNG stream, stock lookup, and updates to sale
 * price and gross weight. Each operation finds records through the injected read repositories,
 * using references parsed by HelperObjectId.TryParseReferencia, and projects them into mobile
 * DTOs. Results are wrapped in ApiData, and a caught exception becomes its message in Exception
 * instead of propagating. Updates write through separate price and product write repositories, and
 * a fuel product's price change also adds an ObjetoDispararEvento that carries the new price.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.DispararEventosAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class ProdutoServicoMobileAppService : IProdutoServicoMobileAppService
    {
        /// <summary>
        /// Reads and writes go through separate repositories, so each update loads an entity with a
        /// read repository and saves it with the matching write repository.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<Estoque> _estoqueRepositoryRead;
        private readonly IRepositoryRead<Impressora> _impressoraRepositoryRead;
        private readonly IPrecoRepositoryRead _precoRepositoryRead;
        private readonly IPrecoRepositoryPafWrite _precoRepositoryPafWrite;
        private readonly IRepositoryWrite<ObjetoDispararEvento> _dispararEventoRepositoryWrite;
        private readonly IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;
        private readonly IProdutoServicoRepositoryRead _produtoServicoRepositoryRead;

        public ProdutoServicoMobileAppService(
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IRepositoryRead<Estoque> estoqueRepositoryRead,
            IRepositoryRead<Impressora> impressoraRepositoryRead,
            IPrecoRepositoryRead precoRepositoryRead,
            IPrecoRepositoryPafWrite precoRepositoryPafWrite,
            IRepositoryWrite<ObjetoDispararEvento> dispararEventoRepositoryWrite,
            IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite,
            IProdutoServicoRepositoryRead produtoServicoRepositoryRead)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _estoqueRepositoryRead = estoqueRepositoryRead;
            _impressoraRepositoryRead = impressoraRepositoryRead;
            _precoRepositoryRead = precoRepositoryRead;
            _precoRepositoryPafWrite = precoRepositoryPafWrite;
            _dispararEventoRepositoryWrite = dispararEventoRepositoryWrite;
            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
        }

        /// <summary>
        /// Returns one page of the company's items, passing lastTs to FindMobile with the page
        /// index and size. comImagens decides whether the projection includes images. Any failure
        /// leaves Data null and sets Exception.
        /// </summary>
        public async Task<ApiData<IEnumerable<ProdutoServicoEmpresaMobileDto>>> Obter(short pagina, int tamanho,
            TimeSpan lastTs, bool comImagens, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<IEnumerable<ProdutoServicoEmpresaMobileDto>>();

            try
            {
                // The company id comes from the caller's identity, not from the request, so the
                // listing is limited to that company's records.
                var page = await _produtoServicoEmpresaRepositoryRead.FindMobile(usuarioIdentity.IdEmpresa, pagina,
                    tamanho, lastTs, true);

                result.Data = ProdutoServicoEmpresaMobileProjection.ProjectedAsCollectionMobileDto(page.Lista,
                    comImagens);
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        public ApiData<string> ObterImagem(string produtoEmpresaReferencia)
        {
            var result = new ApiData<string>();

            try
            {
                // A reference that cannot be parsed is still passed to GetOneBy. If nothing is
                // found, produtoServicoEmpresa is null and the null-conditional chain below falls
                // through to an empty string.
                var produtoServicoEmpresa =
                    _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id,
                        HelperObjectId.TryParseReferencia(produtoEmpresaReferencia));

                // Products and services each keep their own compressed Imagem, so the type is
                // tested before converting. A Produto is checked first, then a Servico, and any
                // other type or a missing record yields an empty string rather than an error.
                result.Data = produtoServicoEmpresa?.ProdutoServico?.Is<Produto>() == true
                    ? Convert.ToBase64String(produtoServicoEmpresa.ProdutoServico.To<Produto>().Imagem.Decompress())
                    : produtoServicoEmpresa?.ProdutoServico?.Is<Servico>() == true
                        ? Convert.ToBase64String(produtoServicoEmpresa.ProdutoServico.To<Servico>().Imagem.Decompress())
                        : string.Empty;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Streams the decompressed image bytes directly in the HTTP response. This lets a client
        /// show it as an image URL instead of decoding base64 text.
        /// </summary>
        public Stream ObterImagemRenderizada(
            string produtoEmpresaReferencia)
        {
            Stream result;

            try
            {
                // The content type is set before the lookup, so it is already in place even when
                // the method returns a null stream.
                WebOperationContext.Current.OutgoingResponse.ContentType = "image/png";

                var produtoServicoEmpresa =
                    _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id,
                        HelperObjectId.TryParseReferencia(produtoEmpresaReferencia));

                result = produtoServicoEmpresa?.ProdutoServico?.Is<Produto>() == true
                    ? new MemoryStream(produtoServicoEmpresa.ProdutoServico.To<Produto>().Imagem.Decompress())
                    : produtoServicoEmpresa?.ProdutoServico?.Is<Servico>() == true
                        ? new MemoryStream(produtoServicoEmpresa.ProdutoServico.To<Servico>().Imagem.Decompress())
                        : null;
            }
            catch (Exception)
            {
                // Every failure, including a missing WCF web operation context, is swallowed here
                // and reported to the caller only as a null stream.
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Updates only the fields that carry a positive value, so a zero or negative PrecoVenda or
        /// PesoBruto leaves that field unchanged. If the record is not found under the caller's
        /// identity, Data stays null and Exception stays empty.
        /// </summary>
        public async Task<ApiData<ProdutoServicoEmpresaMobileDto>> Alterar(ProdutoServicoMobileDto dto,
            IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<ProdutoServicoEmpresaMobileDto>();

            try
            {
                var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id,
                    HelperObjectId.TryParseReferencia(dto.ProdutoServicoEmpresaReferencia),
                    usuarioIdentity);

                if (HelperObject.IsNotNull(produtoServicoEmpresa))
                {
                    // The price lives in its own aggregate, reached through PrecoReferencia, so it
                    // is loaded, changed and saved separately from the product.
                    if (dto.PrecoVenda > 0)
                    {
                        var preco = _precoRepositoryRead.GetById(produtoServicoEmpresa.PrecoReferencia);

                        preco.SetarPrecoVenda(dto.PrecoVenda);

                        _precoRepositoryPafWrite.Update(preco);

                        var produtoEmpresa = produtoServicoEmpresa.To<ProdutoEmpresa>();

                        // Only fuel products add an event for the new price. Other products and
                        // services change the price without one.
                        if (produtoEmpresa?.Produto?.Is<Combustivel>() == true)
                        {
                            _dispararEventoRepositoryWrite.Add(FluentFactory<ObjetoDispararEventoBuilder>.Init()
                                .SetarEmpresaReferencia(usuarioIdentity.IdEmpresa)
                                .SetarProdutoServicoEmpresaReferencia(dto.ProdutoServicoEmpresaReferencia)
                                .SetarPrecoVenda(dto.PrecoVenda)
                                .Criar());
                        }
                    }

                    if (dto.PesoBruto > 0)
                    {
                        // Gross weight belongs to the shared ProdutoServico record, not to the
                        // company-specific one, so that record is loaded by
                        // ProdutoServicoReferencia.
                        var produtoServico = _produtoServicoRepositoryRead.GetOneBy(x => x.Id,
                            produtoServicoEmpresa.ProdutoServicoReferencia);

                        // For a service, To<Produto>() yields null and the weight is skipped, but
                        // the record is still passed to Update.
                        produtoServico.To<Produto>()?.SetarPesoBruto(dto.PesoBruto);

                        _produtoServicoRepositoryWrite.Update(produtoServico);
                    }

                    // The DTO is projected from the company record that was loaded at the start,
                    // without images.
                    result.Data = ProdutoServicoEmpresaMobileProjection.ProjectedAsMobileDto(produtoServicoEmpresa,
                        false);
                }
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        public ApiData<ProdutoServicoEmpresaMobileDto> Obter(string produtoServicoEmpresaReferencia,
            IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<ProdutoServicoEmpresaMobileDto>();

            try
            {
                // Unlike ObterImagem, this lookup is limited to the caller's company. An unknown
                // reference leaves the record null, so reading ImpressoraReferencia throws and the
                // caller sees the exception message.
                var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id,
                    HelperObjectId.TryParseReferencia(produtoServicoEmpresaReferencia),
                    usuarioIdentity.IdEmpresa);

                var impressora = _impressoraRepositoryRead.GetById(produtoServicoEmpresa.ImpressoraReferencia);

                var dto =
                    ProdutoServicoEmpresaMobileProjection.ProjectedAsMobileDto(produtoServicoEmpresa,
                        false);

                // A missing printer is reported as empty strings rather than nulls, so clients can
                // rely on both fields always being present.
                dto.ImpressoraReferencia = impressora?.Id.ToStringOrEmpty() ?? string.Empty;
                dto.CaminhoImpressora = impressora?.Caminho ?? string.Empty;

                result.Data = dto;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        public async Task<ApiData<EstoqueMobileDto>> ObterEstoque(string estoqueReferencia)
        {
            // The synchronous repository read runs on a task pool thread through StartNew, which
            // keeps the method awaitable.
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<EstoqueMobileDto>();
                try
                {
                    var estoque =
                        _estoqueRepositoryRead.GetById(HelperObjectId.TryParseReferencia(estoqueReferencia));

                    result.Data = EstoqueMobileProjection.ProjectedAsMobileDto(estoque);
                }
                catch (Exception ex)
                {
                    // Only this method logs its failures. The other methods report errors only
                    // through ApiData.Exception.
                    LoggerFactory.CreateLog().LogError("Task<ApiResultDto<EstoqueDto>> ObterEstoque", ex);
                    result.Exception = ex.Message;
                }

                return result;
            });
        }
    }
}
