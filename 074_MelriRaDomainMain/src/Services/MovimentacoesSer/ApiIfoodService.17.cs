/*
 * Fetches the first page of up to 200 products for the current merchant and sends a delete request
 * for each product on that page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Api;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        private async Task PausarProdutosApi()
        {
            var page = await clientApiService.GetAsync<ListProduct, Page<Product>>(ListProduct.Criar().ComMerchantId(GetMerchantId()).ComLimit(200).ComPage(1), 1);

            // Only products flagged available get a delete request; the rest are left untouched.
            foreach (var product in page.elements.ToListEmptyWhenNull().Where(product => product.available))
            {
                await clientApiService.Delete(DeleteProduct.Criar().ComMerchantId(GetMerchantId()).ComProductId(product.id));
            }
        }
    }
}
