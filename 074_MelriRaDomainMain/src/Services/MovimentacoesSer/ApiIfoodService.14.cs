/*
 * Returns a product's current image as base64, preferring the company product's locally stored
 * compressed image and otherwise fetching the remote product's image through the image service,
 * which can throw.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using System;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
  public partial class ApiIfoodService : IDisposable
  {
    private async Task<string> ObterImagemAtualAsync(ProdutoServicoEmpresa produtoServicoEmpresa, Product product)
    {
      Produto produto = HelperObject.To<Produto>(produtoServicoEmpresa.ProdutoServico);
      // If the conversion yields null, the local lookup is skipped. A null or empty local result
      // falls through to the remote fetch.
      string imagem = produto == null ? (string) null : HelperImage.ImageToBase64(HelperImage.Decompress(produto.Imagem));
      if (!string.IsNullOrEmpty(imagem))
        return imagem;
      try
      {
        return await this.servicoImagem.ObterImagemBase64(product.image);
      }
      catch (Exception ex)
      {
        LoggerFactory.CreateLog().LogInfo("Ifood: imagem atual do produto {0} nao pode ser lida: {1}", new object[2]
        {
          (object) product.id,
          (object) ex.Message
        });
        // A failed fetch is logged and returned as an empty string, so callers see no image
        // instead of an exception.
        return string.Empty;
      }
    }
  }
}
