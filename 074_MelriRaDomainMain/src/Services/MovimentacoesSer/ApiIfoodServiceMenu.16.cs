/*
 * Brings the iFood item catalogue in line with a list of quick-menu items, using a local mirror of
 * what was last sent to decide, per product, whether to create, edit, skip or deactivate. Each
 * item's API payload is hashed and compared with the mirror's stored hash, so unchanged active
 * items produce no request. Mirror records whose product was not handled in this run are sent as
 * inactive edits. Creates are posted in one batch before edits are patched in one batch, and each
 * batch's mirror records are saved only after its request returns. A 429 reply starts a
 * per-merchant cooldown that makes later calls return at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu : IDisposable
    {
        /// <summary>
        /// When criarNovos is false, products with no mirror record are skipped instead of created.
        /// </summary>
        public async Task SincronizarItens(IEnumerable<ItemMenuRapido> itens, bool criarNovos = false)
        {
            #region [Verifica se ta em cooldown de rate limit]
            var merchantId = GetMerchantId();
            var throttleRestante = IfoodItemSyncThrottle.TempoRestante(merchantId);
            // While a cooldown is active, nothing is read or sent. For example, 10.4 minutes left
            // is logged as about 11.
            if (throttleRestante > TimeSpan.Zero)
            {
                LoggerFactory.CreateLog().LogWarning("Ifood SincronizarItens: em cooldown apos 429 (volumetria), aguardando ~{0} min", (int)throttleRestante.TotalMinutes + 1);
                return;
            }
            #endregion

            try
            {
                #region [Inicializa variaveis locais para controlar]
                // The whole mirror is used twice: to match products by id for the hash check, and
                // to find records that must be deactivated.
                var ifoodItensEspelho = Repository.Find(EntityBaseSpecification<IfoodItemEnviado>.All()).ToListEmptyWhenNull();
                LogDiagnostico($"--- inicio: espelho={ifoodItensEspelho.Count} ({string.Join(",", ifoodItensEspelho.Select(e => e.codigoBarrasProduto))})");
                // Holds product ids so that repeated products in the input are sent once, and so
                // that mirror records left out of it can be found later.
                var processados = new List<ObjectId>();
                var itensFake = new List<string>();

                CreateItemApi creates = CreateItemApi.Criar().ComMerchantId(merchantId);
                EditItemApi edits = new EditItemApi().ComMerchantId(merchantId);


                var ifoodItensCriados = new List<IfoodItemEnviado>();
                var ifoodItensAtualizados = new List<IfoodItemEnviado>();
                int recebidos = 0, inalterados = 0;
                #endregion


                #region [Realiza processamento dados para atualizar e criar no ifood]
                foreach (var item in itens)
                {
                    recebidos++;

                    #region [busca item no banco de dados local para comparar item]
                    // Items without a ProdutoEmpresa are skipped before being marked processed, so
                    // any mirror record for them gets deactivated.
                    var produto = item.produto as ProdutoEmpresa;
                    if (produto == null)
                        continue;

                    var codigoBarraPrincipal = produto.Identificacao.CodigoBarras.ToString().Trim();
                    // A non-empty barcode is normalized. Otherwise the trimmed internal code is
                    // used as is.
                    var codigoBarra = string.IsNullOrEmpty(codigoBarraPrincipal)
                        ? produto.Identificacao.CodigoInterno.ToString().Trim()
                        : NormalizarCodigoBarras(codigoBarraPrincipal);
                    // Products with neither code cannot be matched on iFood. They are only
                    // reported, and like the case above their mirror record is deactivated.
                    if (string.IsNullOrEmpty(codigoBarra))
                    {
                        itensFake.Add(produto.Produto.Descricao);
                        continue;
                    }

                    // The first occurrence of a product wins, and later duplicates are ignored.
                    if (processados.Contains(produto.Id))
                        continue;

                    processados.Add(produto.Id);
                    LogDiagnostico($"item na lista: {codigoBarra} / {produto.Id}");

                    var ifoodItemEspelho = ifoodItensEspelho.FirstOrDefault(p => p.produtoId == produto.Id);
                    var itemApi = MontarItemApi(produto, item.Descricao, codigoBarra);
                    var hash = itemApi.CalcularHash();
                    #endregion

                    #region [Verifica se precisa atualizar no ifood o item]
                    // A matching hash counts only when the mirror record is active. An inactive
                    // record with the same hash is sent again as an edit, which reactivates it.
                    if (ifoodItemEspelho != null && ifoodItemEspelho.ativo && hash == ifoodItemEspelho.hash)
                    {
                        inalterados++;
                        LogDiagnostico($"inalterado: {codigoBarra} calc={hash.Substring(0, 12)} esp={ifoodItemEspelho.hash.Substring(0, 12)} canais=[{(itemApi.channels == null ? "NULL" : string.Join(",", itemApi.channels))}] preco={itemApi.prices.value} promo={itemApi.prices.promotionPrice} estoque={itemApi.inventory.stockQuantity}");
                        continue;
                    }

                    if (ifoodItemEspelho == null)
                    {
                        if (!criarNovos) continue;

                        creates.Add(itemApi);
                        ifoodItensCriados.Add(IfoodItemEnviado.Criar().ComProduto(produto.Id).ComCodigoBarras(codigoBarra).ComHash(hash).ComAtivo(true));
                        continue;
                    }

                    edits.Add(itemApi);
                    // The mirror object is changed in place, so its new barcode and hash are what
                    // gets saved after the patch.
                    ifoodItensAtualizados.Add(ifoodItemEspelho.ComCodigoBarras(codigoBarra).ComHash(hash).ComAtivo(true));
                    #endregion
                }
                #endregion

                #region [busca de produtos que agora estao desativados e que nao foram processados]
                // Catches products missing from the input and products skipped above for type or
                // missing code.
                var itensInativos = ifoodItensEspelho
                    .Where(e => !processados.Contains(e.produtoId))
                    .ToList();

                foreach (var item in itensInativos)
                {
                    // Deactivation uses the barcode stored in the mirror, since no current code
                    // exists for these products.
                    edits.Add(CreateItemApiItem.Criar().ComCodigoExterno(item.codigoBarrasProduto).ComAtivo(false));
                }
                #endregion

                LogDiagnostico($"processados={processados.Count} recebidos={recebidos} criados={ifoodItensCriados.Count} atualizados={ifoodItensAtualizados.Count} inalterados={inalterados} desativados={itensInativos.Count}");

                #region [Envia dados para o ifood e salva no banco de dados]
                // Creates go first. If this request throws, no edits are sent and nothing is
                // saved.
                if (creates.Any())
                {
                    var itensCriados = await this.ApiClient.PostAsync<CreateItemApi, ItemApi[]>(creates);
                    var uuidCriacao = ObterUuidLote(itensCriados);

                    // Every record in the batch gets the same uuid, taken from the batch response.
                    await ItemEnviadoRepository.AddAsync(ifoodItensCriados.Select(u =>
                    {
                        u.uuidApi = uuidCriacao;
                        return u;
                    }).ToList());
                }

                // Any inactive record adds an edit, so local deactivation is saved only when this
                // patch succeeds.
                if (edits.Any())
                {
                    var itensAtualizados = await this.ApiClient.PatchAsync<EditItemApi, ItemApi[]>(edits);
                    var uuidEdicao = ObterUuidLote(itensAtualizados);

                    await ItemEnviadoRepository.UpdateAsync(ifoodItensAtualizados
                        .Select(u =>
                        {
                            u.uuidApi = uuidEdicao;
                            return u;
                        })
                        .Concat(itensInativos.Select(e => e.ComAtivo(false)))
                        .ToList());
                }

                LoggerFactory.CreateLog().LogInfo("Ifood SincronizarItens: recebidos={0}, criados={1}, atualizados={2}, inalterados={3}, sem codigo de barras={4}, desativados={5}", recebidos, ifoodItensCriados.Count, ifoodItensAtualizados.Count, inalterados, itensFake.Count, itensInativos.Count);
                if (itensFake.Any())
                    LoggerFactory.CreateLog().LogWarning("Ifood: {0} itens ignorados por nao possuirem codigo de barras nem codigo interno: {1}", itensFake.Count, string.Join(", ", itensFake));
                #endregion
            }
            catch (ExceptionIfoodTooManyRequests e)
            {
                // Other exceptions propagate. If the create batch was already saved before a 429
                // on the patch, those records stay saved, and the edits are retried only after the
                // cooldown.
                IfoodItemSyncThrottle.RegistrarBloqueio(merchantId, e.RetryAfter);
                LoggerFactory.CreateLog().LogWarning("Ifood SincronizarItens: 429 (Too Many Requests) na volumetria; pausando envio de itens por ~30 min");
            }
        }
    }
}
