/*
 * Turns company products into iFood item payloads and sends them as one menu update, writing the
 * result to a text log beside the running executable. AticalizarMenu reads the first stored
 * configuration and stops unless its iFood output is marked as a restaurant. It then maps every
 * product into a CreateItemApiItem and passes the list, the credentials and the trimmed merchant
 * id to the api field. A success appends a line with the item count. A failure appends an error
 * line and throws a new Exception. EstoqueParaIfood turns the decimal stock into the whole number
 * sent as inventory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu: IDisposable
    {
        public async Task AticalizarMenu(ProdutoEmpresa[] produtoEmpresas)
        {
            // First() throws when the repository returns no configuration, so the update cannot
            // run without one stored.
            var configuracao = configuracaoRepository.Buscar()
            .First();

            var ifood = configuracao.Saida.Ifood;

            // The check runs before any mapping or API call, so a non-restaurant setup sends
            // nothing.
            if (ifood.IsRestaurante.Valor == false)
            {
                throw new Exception("Configuração do iFood não está como Restaurante.");
            }

            var itens = new List<CreateItemApiItem>();

            foreach (var produtoEmpresa in produtoEmpresas)
            {
                // One item is built per product. Null CodigoBarra, Marca and ProdutoServico become
                // empty strings. The categorization is fixed text. ProductId is a new Guid on
                // every call, so the same product gets a different id each update.
                var item = CreateItemApiItem.Criar()
                    .ComBarcode(produtoEmpresa.Produto.Codigo)
                    .ComName(produtoEmpresa.Produto.Descricao)
                    .ComPlu(produtoEmpresa.Produto.Plu)
                    .ComExternalCode(produtoEmpresa.Produto.CodigoBarra == null ? string.Empty : produtoEmpresa.Produto.CodigoBarra)
                    .ComProductId($"{Guid.NewGuid().ToString()}")
                    .ComActive(produtoEmpresa.Produto.Hod)
                    .ComDetails(CreateItemApiDetails.Criar()
                        .ComCategorization(CreateItemApiCategorization.Criar()
                            .ComDepartment("department 1")
                            .ComCategory("category 1")
                            .ComSubCategory("subcategory 1"))
                        .ComBrand(produtoEmpresa.Produto.Marca == null ? string.Empty : produtoEmpresa.Produto.Marca.Descricao)
                        .ComDescription(produtoEmpresa.ProdutoServico == null ? string.Empty : produtoEmpresa.ProdutoServico.Descricao)
                        .ComNearExpiration(false))
                    .ComPrices(CreateItemApiPrices.Criar()
                        .ComPrice(produtoEmpresa.Preco.PrecoVendaTabelaPrecos < produtoEmpresa.Preco.Venda.Valor ? produtoEmpresa.Preco.PrecoVendaTabelaPrecos : produtoEmpresa.Preco.Venda.Valor))
                    .ComInventory(CreateItemApiInventory.Criar()
                        .ComStock(EstoqueParaIfood(produtoEmpresa.Estoque.Quantidade)))
                    .ComChannel("PDV");

                itens.Add(item);
            }


            VerificarDirectory();

            String exeName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            String curPath = System.IO.Path.GetDirectoryName(exeName);
            // The log sits in a Logs folder under the directory of the process's main module,
            // joined with a Windows backslash.
            String logPath = System.IO.Path.Combine(curPath, @"Logs\log.txt");

            // Lembrando que, em caso de producao talvez nao seja necessario pegar credenciais novamente toda vez que o pedido é confirmado, o valor pode ser armazenado em memoria
            // Mas, caso seja necessario atualizar a configuracao em tempo real eh importante pegar as configuracoes novamente toda vez que o pedido for confirmado.
            var credenciais = ifood.GetCredentials();

            try
            {
                var merchantId = ifood.MerchantId.Valor.Trim();

                // Any exception from the API call, including a failure to send, falls into the
                // catch below.
                await api.AtualizandoMenu(credenciais, merchantId, itens);

                // The logged count comes from produtoEmpresas. It equals the number of items sent,
                // because each product adds exactly one item.
                System.IO.File.AppendAllText(
                    logPath,
                    String.Concat(
                        $"{DateTime.Now.ToString()} Atualizando menu no iFood, quantidade de itens: ", produtoEmpresas.Count(), Environment.NewLine));

            }
            catch (Exception ex)
            {
                string responseContent = ex.Message.ToStringEmptyWhenNull();

                var message = ex.Message;

                if (responseContent != "" && responseContent.Length <= 100)
                {
                    message += responseContent;
                }

                System.IO.File.AppendAllText(
                    logPath,
                    String.Concat(
                        $"{DateTime.Now.ToString()} Erro: Problema na atualizacao do menu, falha na finalizacao da atualizacao do menu, mensagem: {message.ToString()}", Environment.NewLine));

                // Callers get a plain Exception whose text matches the logged error line.
                throw new Exception($"Erro: Problema na atualizacao do menu, falha na finalizacao da atualizacao do menu, mensagem: {message.ToString()}");
            }
        }

        #region Privates

        #region Estoque

        /// <summary>
        /// A decimal-to-Int32 cast drops the fraction toward zero, so 3.7 becomes 3, while zero or
        /// negative stock becomes 0. Stock above Int32.MaxValue makes the cast throw
        /// OverflowException.
        /// </summary>
        private static Int32 EstoqueParaIfood(System.Decimal estoque)
        {
            if (estoque > 0)
            {
                return (Int32)estoque;
            }

            return 0;
        }

        #endregion

        #endregion
    }
}
