/*
 * Pushes a batch of menu items to the iFood item API for one merchant, sending only what changed.
 * It first checks a per-merchant cooldown, then loads the local mirror of items already sent. Each
 * menu item is keyed by a normalized barcode or its internal code, turned into a payload and
 * hashed. It is then skipped as unchanged, queued for edit or queued for creation. Mirror rows not
 * seen in this batch are queued for deactivation. One POST sends the creations and one PATCH sends
 * the edits, and the mirror is saved only after each call returns; a 429 starts the cooldown.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService: IDisposable
    {
        /// <summary>
        /// When criarNovos is false, products with no mirror row are neither sent nor stored, but
        /// edits and deactivations still go out.
        /// </summary>
        private async Task SincronizarItens(IEnumerable<ItemCardapio> itens, bool criarNovos)
        {
            // The same merchant id keys the cooldown state and both request payloads.
            string merchantId = GetMerchantId();

            // Quando o iFood reportar QUANTIDADE acima da volumetria permitida, não efetuamos
            // nenhuma comunicação com a API até o tempo informado pelo servidor expirar.
            TimeSpan tempoRestante = IfoodItemSyncThrottle.TempoRestante(merchantId);
            // A positive remaining time means an earlier 429 block is still running, so the method
            // returns before touching the API or the database. For example, 4.5 minutes left is
            // logged as 5, since the value is truncated to 4 and then 1 is added.
            if (tempoRestante > TimeSpan.Zero)
            {
                LoggerFactory.CreateLog().LogWarning("Ifood SincronizarItens: em cooldown apos 429 (volumetria), aguardando ~{0} min", (int)tempoRestante.TotalMinutes + 1);
                return;
            }

            try
            {

            //BUSCO NO BANCO OS ITEM QUE JA ESTAO CADASTRADO NO IFOOD
            List<IfoodItemEnviado> ifoodItens = _ifoodItemEnviadoQueryRepository.Find(EntityBaseSpecification<IfoodItemEnviado>.All()).ToListEmptyWhenNull();
            RegistrarTrace("--- inicio: espelho=" + ifoodItens.Count + " (" + string.Join(",", ifoodItens.Select(x => x.CodigoInterno)) + ")");

            // Holds the product ids handled in this run; it drops repeated products and later
            // picks the mirror rows to deactivate.
            List<ObjectId> processados = new List<ObjectId>();
            List<string> semCodigoBarras = new List<string>();

            //VOU AGRUPANDO OS ITEM QUE SERÃO CRIADOS E OS QUE SERÃO ATUALIZADOS
            CreateItemApi createItemApi = CreateItemApi.Criar().ParaMerchant(merchantId);
            EditItemApi editItemApi = EditItemApi.Atualizar().ParaMerchant(merchantId);
            List<IfoodItemEnviado> itensCriados = new List<IfoodItemEnviado>(), itensAtualizados = new List<IfoodItemEnviado>();
            int inalterados = 0, recebidos = 0;
            foreach (var itemCardapio in itens)
            {
                recebidos++;

                // Items whose product is not a ProdutoEmpresa are counted as received but never
                // marked processed. A mirrored product that arrives this way is therefore
                // deactivated.
                ProdutoEmpresa produto = itemCardapio.produto as ProdutoEmpresa;
                if (produto == null)
                {
                    continue;
                }

                string barras = Convert.ToString(produto.Produto.CodigoBarras).Trim();

                //sem barras: ancoramos pelo codigo interno
                string codigoBarras = string.IsNullOrWhiteSpace(barras)
                    ? Convert.ToString(produto.Produto.CodigoInterno).Trim()
                    : NormalizarCodigoBarras(barras);

                // With neither a barcode nor an internal code the item cannot be addressed on
                // iFood; its description is kept for the closing warning.
                if (string.IsNullOrWhiteSpace(codigoBarras))
                {
                    semCodigoBarras.Add(produto.Descricao.ToString());
                    continue;
                }

                // When a product appears more than once, only its first occurrence is sent.
                if (processados.Contains(produto.Id))
                {
                    continue;
                }

                processados.Add(produto.Id);
                RegistrarTrace("item na lista: " + codigoBarras + " / " + produto.Id);

                // The mirror row is matched by product id rather than by code, so a changed
                // barcode is carried through as an edit of the same row.
                IfoodItemEnviado ifoodItemEnviado = ifoodItens.FirstOrDefault(x => x.ProdutoId == produto.Id);
                CreateItemApiItem itemApi = CriarItemApi(produto, itemCardapio.GetCanaisParaEnvioIfood(), codigoBarras);
                // The hash covers the whole payload, so any change to price, promotion, stock or
                // channels forces a resend.
                string hash = itemApi.CalcularHash();

                // Only an active row with an equal hash is skipped. An inactive row with the same
                // hash goes to the edit batch and is reactivated.
                if (ifoodItemEnviado != null && ifoodItemEnviado.Ativo && hash == ifoodItemEnviado.Hash)
                {
                    inalterados++;

                    RegistrarTrace("inalterado: " + codigoBarras
                        + " calc=" + hash.Substring(0, 12)
                        + " esp=" + ifoodItemEnviado.Hash.Substring(0, 12)
                        + " canais=[" + (itemApi.channels == null ? "NULL" : string.Join(",", itemApi.channels))
                        + "] preco=" + itemApi.prices.price
                        + " promo=" + itemApi.prices.promotionPrice
                        + " estoque=" + itemApi.catalog.stockQuantity);
                    continue;
                }

                //verifico se vou criar ou editar um item
                if (ifoodItemEnviado != null)
                {
                    // The mirror row is updated in memory with the current code, hash and active
                    // flag, and is saved only after the PATCH succeeds.
                    editItemApi.Add(itemApi);
                    itensAtualizados.Add(ifoodItemEnviado.ComCodigoBarras(codigoBarras).ComHash(hash).ComAtivo(true));
                }
                else if (criarNovos)
                {
                    createItemApi.Add(itemApi);
                    itensCriados.Add(IfoodItemEnviado.Criar().ComProdutoId(produto.Id).ComCodigoBarras(codigoBarras).ComHash(hash).ComAtivo(true));
                }
            }

            //itens do espelho que nao vieram no cardapio sao desativados no ifood
            List<IfoodItemEnviado> desativados = ifoodItens.Where(x => !processados.Contains(x.ProdutoId)).ToList();
            foreach (IfoodItemEnviado itemDesativado in desativados)
            {
                // A deactivation payload carries only the stored code and status false.
                editItemApi.Add(CreateItemApiItem.Criar().ComCodigoBarras(itemDesativado.CodigoBarras).ComStatus(false));
            }

            RegistrarTrace("processados=" + processados.Count + " recebidos=" + recebidos + " criados=" + itensCriados.Count + " atualizados=" + itensAtualizados.Count + " inalterados=" + inalterados + " desativados=" + desativados.Count);

            //VOU ENVIAR APENAS VALORES ALTERADOS CASO TENHA ALGUMA ALTERACAO
            if (createItemApi.Any())
            {
                // The UUID taken from the response is written to every created record before they
                // are inserted. If the POST throws, nothing is stored and the next run finds the
                // same differences.
                ItemApi[] itensCriadosRetorno = await _apiIfoodClient.PostAsync<CreateItemApi, ItemApi[]>(createItemApi);
                string uuidCriacao = ObterUuid(itensCriadosRetorno);

                //guardo o uuid da criacao nos itens criados e salvo no banco
                await _ifoodItemEnviadoRepository.AddAsync(itensCriados.Select(x =>
                {
                    x.UuidCriacao = uuidCriacao;
                    return x;
                }).ToList());
            }

            // One PATCH carries both the edits and the deactivations. The deactivated mirror rows
            // are saved with Ativo false together with the edited ones.
            if (editItemApi.Any())
            {
                ItemApi[] itensAtualizadosRetorno = await _apiIfoodClient.PatchAsync<EditItemApi, ItemApi[]>(editItemApi);
                string uuidEdicao = ObterUuid(itensAtualizadosRetorno);

                //guardo o uuid da edicao nos itens atualizados e salvo no banco junto com os desativados
                await _ifoodItemEnviadoRepository.UpdateAsync(itensAtualizados.Select(x =>
                {
                    x.UuidEdicao = uuidEdicao;
                    return x;
                }).Concat(desativados.Select(x => x.ComAtivo(false))).ToList());
            }

                LoggerFactory.CreateLog()
                    .LogInformation("Ifood SincronizarItens: recebidos={0}, criados={1}, atualizados={2}, inalterados={3}, sem codigo de barras={4}, desativados={5}",
                        recebidos, itensCriados.Count, itensAtualizados.Count, inalterados, semCodigoBarras.Count, desativados.Count);
                // These items were skipped before any request, so they show up again on every run
                // until they get a code.
                if (semCodigoBarras.Any())
                {
                    LoggerFactory.CreateLog().LogWarning("Ifood: {0} itens ignorados por nao possuirem codigo de barras nem codigo interno: {1}",
                        semCodigoBarras.Count, string.Join(", ", semCodigoBarras));
                }
            }
            catch (ExceptionIfoodTooManyRequests exVolumetria)
            {
                // Stores the server's retry-after time for this merchant, so later calls stop at
                // the cooldown check. Other exceptions are not caught here.
                IfoodItemSyncThrottle.RegistrarBloqueio(merchantId, exVolumetria.RetryAfter);

                LoggerFactory.CreateLog().LogWarning("Ifood SincronizarItens: 429 (Too Many Requests) na volumetria; pausando envio de itens por ~30 min");
            }
        }
    }
}
