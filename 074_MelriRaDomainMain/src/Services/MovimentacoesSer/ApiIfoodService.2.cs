/*
 * Supports syncing menus and products to iFood through the API client held in PKHwukbIPI, together
 * with small helpers for logging, barcode padding, hashing and stock limits. A menu gets its
 * category by creating it or by finding and updating the existing one. Product updates go out only
 * when the current merchant is listed. Most API helpers print any exception to the console and
 * return null, so callers must handle a null result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MoreLinq;
using Task = System.Threading.Tasks.Task;
using TokenSchedule = MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Shifts.TokenSchedule;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        private async Task<Category> ObterCategoria(Cardapio cardapio, Catalog catalog)
        {
            Category resultado;
            try
            {
                // The menu code is padded to five digits before it is checked against the catalog
                // keywords, e.g. Codigo 42 becomes "00042".
                bool? contemCodigo = catalog.keywords?.Contains(cardapio.Codigo.ToString().PadLeft(5, '0'));
                // Null keywords give a null result, which counts as "not present" the same as
                // false, so the category is created.
                bool deveCriar = !contemCodigo.GetValueOrDefault() || !contemCodigo.HasValue;
                if (deveCriar)
                {
                    // The category's external code is "C_" plus the unpadded menu code, so 42
                    // becomes "C_42". The lookup below uses the same key.
                    resultado = await PKHwukbIPI.CreateCategory(
                                        new Category(cardapio.Descricao, cardapio.DescricaoApp, $"C_{cardapio.Codigo}", _logKey: $"Menu - {cardapio.Descricao}"),
                                        catalog.catalogId);
                }
                else
                {
                    // When the keywords say the code exists but no category has this key, null is
                    // returned and nothing is created.
                    MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories.Category category = await PKHwukbIPI.RetrieveCategory(catalog.catalogId, $"C_{cardapio.Codigo}");
                    bool naoEncontrada = category == null;
                    if (naoEncontrada)
                    {
                        resultado = null;
                    }
                    else
                    {
                        await AtualizarCategoria(cardapio, catalog, category);
                        resultado = category;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in creating, retrieving or updating ends up here and yields null.
                Console.WriteLine(ex);
                resultado = null;
            }
            return resultado;
        }
        
        private static void RegistrarLog(object mensagem)
        {
            // Errors are swallowed so a logging problem never breaks the sync. Each line is a time
            // with milliseconds, two spaces, then the message.
            try
            {
                // The log goes to Logs/iFood/sync.log under the folder that holds the executing
                // assembly.
                string path = Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName, "Logs", "iFood");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                File.AppendAllText(Path.Combine(path, "sync.log"), string.Concat(DateTime.Now.ToString("HH:mm:ss.fff"), "  ", mensagem, Environment.NewLine));
            }
            catch (Exception)
            {
            }
        }
        
        private static string CompletarCodigoBarras(string codigo)
        {
            // Only 13-character codes get a leading zero, making 14 characters, e.g.
            // "7891234567895" becomes "07891234567895". Other lengths are returned as given.
            if (codigo.Length != 13)
            {
                return codigo;
            }
            return "0" + codigo;
        }
        
        private static string CalcularHash(string conteudo)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                // Returns the UTF-8 digest as 64 uppercase hex characters with the dashes removed.
                return BitConverter.ToString(sha256.ComputeHash(Encoding.UTF8.GetBytes(conteudo))).Replace("-", string.Empty);
            }
        }
        
        public static int EstoqueParaIfood(decimal estoque)
        {
            // Clamps stock to an int: -3 gives 0, 2.7 gives 2, and values above int.MaxValue give
            // int.MaxValue.
            return estoque <= 0 ? 0 : estoque > new decimal(int.MaxValue) ? int.MaxValue : (int)Math.Floor(estoque);
        }
        
        private async Task<Product> AtualizarProduto(Product product, ProdutoServicoEmpresa produtoServicoEmpresa, String descricaoTela)
        {
            try
            {
                // descricaoTela is read as a comma-separated list of merchant ids. Entries are not
                // trimmed, so "a, b" only matches "a" and " b".
                var listaSplitada = descricaoTela.Split(',');
                
                if(!listaSplitada.Contains(GetMerchantId()))
                {
                    // When the merchant is not listed, the input product is returned unchanged,
                    // unlike the null returned on failure.
                    return product;
                }
                
                var produtoAtualizado = await PKHwukbIPI.UpdateProduct(product);
               
                return produtoAtualizado;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return null;
            }
        }

        private async Task<Product> AtualizarObservacaoProduto(string observacao, ObservacaoRestaurante observacaoRestaurante)
        {
            try
            {
                // Builds the observation product first and then sends it as a product update.
                return await PKHwukbIPI.UpdateProduct(await MontarProdutoObservacao(observacao, observacaoRestaurante));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return null;
            }
        }

        public virtual bool IsRestaurante()
        {
            return UsOwveEjfU;
        }

        public virtual ApiIfood GetApi()
        {
            return PKHwukbIPI;
        }

        /// <summary>
        /// The parameterless constructor sets no state itself.
        /// </summary>
        public ApiIfoodService()
        {
        }
    }
}
