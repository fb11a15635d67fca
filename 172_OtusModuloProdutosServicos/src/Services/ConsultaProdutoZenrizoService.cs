/*
 * Looks up a product by barcode through the Zenrizo product API and maps the first match onto a
 * blank ProdutoServicoEmpresaDto from the product module service. It fills in the description, the
 * barcode, a resized image and the first active NCM for the product's NCM code. Consultar turns an
 * empty barcode or any failure into a ProdutoServicoEmpresaDtoNull. Subclasses can override
 * Consultar and reuse the protected Service channel and AtualizarDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoConsultaProduto;
using ApiClasses = MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoConsultaProduto.Classes;

namespace Otus.Modulo.ProdutosServicos.Services
{
    public class ConsultaProdutoZenrizoService : IConsultaProdutoService
    {
        protected readonly IWService Service;
        private readonly ApiZenrizoConsultaProduto _apiZenrizoConsultaProduto;

        public ConsultaProdutoZenrizoService()
        {
            Service = Otus.Infraestrutura.Models.DadosSistema.GetService();
            _apiZenrizoConsultaProduto = new ApiZenrizoConsultaProduto(Otus.Infraestrutura.Models.DadosSistema.ObterProxy());
        }

        public virtual async Task<ProdutoServicoEmpresaDto> Consultar(string codigoBarras)
        {
            try
            {
                if (string.IsNullOrEmpty(codigoBarras))
                {
                    return new ProdutoServicoEmpresaDtoNull();
                }
                var resultado = await _apiZenrizoConsultaProduto.Post<IEnumerable<ApiClasses.Produto>>(ApiClasses.Objeto<ApiClasses.ConsultaProduto>.Criar.Comean(codigoBarras));
                // Only the first product returned is used. An empty response passes null to
                // CriarDto, which then returns the blank DTO.
                return await CriarDto(resultado.FirstOrDefault());
            }
            catch (Exception)
            {
                // Errors from the API, the module services or the mapping all end here, so callers
                // get the null object instead of an exception.
                return new ProdutoServicoEmpresaDtoNull();
            }
        }

        private async Task<ProdutoServicoEmpresaDto> CriarDto(ApiClasses.Produto produto)
        {
            // The blank DTO is fetched before the null check, so a product that isn't found still
            // yields a fresh DTO rather than null.
            var produtoServicoEmpresaDto = await Service.Canal<IProdutoServicoModuleService, Task<ProdutoServicoEmpresaDto>>(service => service.ObterDtoAsync());
            if (HelperObject.IsNull(produto))
            {
                return produtoServicoEmpresaDto;
            }

            produtoServicoEmpresaDto.ProdutoServico.Descricao = produto.descricao;
            // Replaces the DTO's product part. With no images the image is an empty array;
            // otherwise only the first image URL is downloaded.
            produtoServicoEmpresaDto.ProdutoServico.Produto = new ProdutoDto
            {
                CodigoBarras = produto.ean,
                Imagem = produto.imagens.Any()
                    ? GetBitmapSourceBytes(produto.imagens.FirstOrDefault().url)
                    : new byte[0]
            };

            if (string.IsNullOrEmpty(produto.ncm))
            {
                return produtoServicoEmpresaDto;
            }

            // .Result blocks until the NCM search completes. FirstOrDefault leaves NcmNbs null
            // when no active NCM matches.
            var paginaEntityDto = Service.Canal<INCMModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(produto.ncm, 1, 1)).Result;

            produtoServicoEmpresaDto.NcmNbs = paginaEntityDto.Lista.Cast<NCMNBSDto>().FirstOrDefault();

            return produtoServicoEmpresaDto;
        }

        /// <summary>
        /// Copies the description, image and barcode from baseDto onto a target that must already
        /// have ProdutoServico.Produto set. The NCM comes from baseDto only while the target still
        /// holds NCMNBSDtoNull, so an NCM that was already found is kept.
        /// </summary>
        protected void AtualizarDto(ref ProdutoServicoEmpresaDto produtoServicoEmpresaDto, ProdutoServicoEmpresaDto baseDto)
        {
            produtoServicoEmpresaDto.ProdutoServico.Descricao = baseDto.ProdutoServico.Descricao;
            produtoServicoEmpresaDto.ProdutoServico.Produto.Imagem = baseDto.ProdutoServico.Produto.Imagem;
            produtoServicoEmpresaDto.ProdutoServico.Produto.CodigoBarras = baseDto.ProdutoServico.Produto.CodigoBarras;
            if (HelperObject.Is<NCMNBSDtoNull>(produtoServicoEmpresaDto.NcmNbs))
            {
                produtoServicoEmpresaDto.NcmNbs = baseDto.NcmNbs;
            }
        }

        /// <summary>
        /// Downloads the image, resizes it to 250 by 250 and compresses it through HelperImage. Any
        /// failure gives an empty array, so a bad image URL doesn't lose the rest of the product
        /// data.
        /// </summary>
        private byte[] GetBitmapSourceBytes(string url)
        {
            try
            {
                var webrequest = System.Net.WebRequest.Create(url);
                var retorno = webrequest.GetResponse();
                var stream = retorno.GetResponseStream();
                var bmp = new System.Drawing.Bitmap(stream);
                var cloneImage = new System.Drawing.Bitmap(bmp, 250, 250);
                var imageByte = HelperImage.ImageToByte(cloneImage);
                var bitMapImage = HelperImage.ToBitmapSource(imageByte);

                return HelperImage.Compress(bitMapImage);
            }
            catch (Exception)
            {
                return new byte[0];
            }
        }
    }
}
