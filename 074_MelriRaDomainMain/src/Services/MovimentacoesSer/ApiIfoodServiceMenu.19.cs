/*
 * Lists the merchant's products through the iFood client and sends a delete request for each one
 * not already marked as removed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Net;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Log;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.OldV1;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu:IDisposable
    {
        async Task DeleteAllMenu()
        {
            // Only page 1 with a limit of 200 is requested, so at most 200 products are handled
            // per call. Products with a null or empty status are still deleted.
            var listProduct = (await RestClient.GetAsync<ListProduct, Page<Product>>(ListProduct.Criar().ComLimit(200).ComPage(1).ComMerchantId(GetMerchantId())))
               .elements.ToListEmptyWhenNull().Where(s=>string.IsNullOrEmpty(s.status)||s.status!="REMOVED");

            foreach (var p in listProduct)
            {
                // Each delete finishes before the next one is sent.
                await RestClient.Delete(DeleteProduct.Criar().ComMerchantId(GetMerchantId()).ComProductId(p.id));
            }
        }
    }
}
