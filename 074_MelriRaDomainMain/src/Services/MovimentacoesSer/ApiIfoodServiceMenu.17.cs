/*
 * Produces a Base64 image for an iFood product: it prefers the locally stored product image and
 * falls back to fetching the product's iFood image, logging any failure and returning an empty
 * string.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu : IDisposable
    {

        private async Task<string> ConverterImagemParaBase64(ProdutoServicoEmpresa produtoServicoEmpresa, Product product)
        {
            try
            {
                Produto produto = produtoServicoEmpresa.ProdutoServico.To<Produto>();

                // If the cast yields null, the null-conditional chain short-circuits to null;
                // otherwise the stored bytes are decompressed before being encoded.
                string imagem = produto?.Imagem.Decompress().ImageToBase64();

                if (!string.IsNullOrEmpty(imagem))
                {
                    return imagem;
                }

                // Reached only when no local image was produced, so the remote image named by
                // product.image is fetched.
                return await apiIfood.ObterImagemBase64(product.image);
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogInfo("Ifood: imagem atual do produto {0} nao pode ser lida: {1}", product.id, e.Message);
                // Returns empty instead of rethrowing, so a failure to read the image does not
                // propagate.
                return string.Empty;
            }
        }
    }
}
