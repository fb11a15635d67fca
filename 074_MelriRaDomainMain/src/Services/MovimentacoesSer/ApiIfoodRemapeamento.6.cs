/*
 * Applies requested product code changes to an iFood catalog, turning every problem into a message
 * in the result's error list instead of throwing. Item and complement change requests are merged
 * and grouped by their target code, and each group is matched against the catalog's products by
 * id. A product whose external code already equals the target is skipped. Otherwise the code
 * change runs through a wrapper that catches failures, and only successful changes raise the
 * product counter and are written to the history.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Configs;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Descricao;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Detalhes;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.NcmCest;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Tributos.Als;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Tributos.Csts;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Tributos.Tabb;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Tributos.Totalizador;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Tributos.UfDestino;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Tributos.Venda;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Tributos.VendaDevolucao;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Valor;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Valor.ProdutoValorLista;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Valor.ProdutoValorLista.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Produto.Valor.Promocao;
using MelriRa.Infrastructure.Crosscutting.ExtensionsCore.String;
using MelriRa.Infrastructure.Crosscutting.Fiscal.Produtos.Tabelas.Aliquotas;
using MelriRa.Infrastructure.Crosscutting.Fiscal.Produtos.Tabelas.AliquotasUfDestino;
using MelriRa.Infrastructure.Crosscutting.Fiscal.Produtos.Tabelas.Beneficios;
using MelriRa.Infrastructure.Crosscutting.Fiscal.Produtos.Tributos;
using MelriRa.Infrastructure.Crosscutting.Fiscal.Produtos.Tributos.Tabelas.Csts;
using MelriRa.Infrastructure.Crosscutting.Fiscal.Produtos.Tributos.Totalizadores;
using MelriRa.Infrastructure.Crosscutting.Fiscal.Produtos.Validar;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIFood.Classes.V1_0.Catalog;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIFood.Classes.V1_0.Common;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Schedule;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Methods.V1_0.Catalog;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIFood.Methods.V1_0.Catalog;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Methods.V1_0.OptionGroups.ChangePrices;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Methods.V1_0.Options.ChangePrices;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Methods.V1_0.Products.DeleteInBatchExternal;
using MelriRa.Infrastructure.Data.Core.Context;
using MelriRa.Infrastructure.Data.Core.UnitOfWork;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodRemapeamento
    {
        /// <summary>
        /// Runs the given action and reports whether it finished without an exception; on failure
        /// the exception message is stored as "descricao: message" in resultado.Erros, so callers
        /// can keep processing the remaining entries.
        /// </summary>
        private static async Task<bool> functionGrupos(ResultadoRemapeamentoIfoodDto resultado, string descricao, Func<Task> acao)
        {
            try
            {
                await acao();
                return true;
            }
            catch (Exception e)
            {
                // Only the exception message is kept, so the stack trace and inner exception
                // details are lost to the caller.
                resultado.Erros.Add(string.Format("{0}: {1}", descricao, e.Message));
                return false;
            }
        }

        public async Task FunctionProdutos(List<RemapeamentoItemIfoodDto> itens, List<RemapeamentoComplementoIfoodDto> complementos, ResultadoRemapeamentoIfoodDto resultado, CardapioIfood cardapio, IfoodRemapeamento historico)
        {
            // Items come before complements in the concatenation, so within a group the first
            // entry is an item whenever one shares that code. Grouping means several entries
            // requesting the same code are handled once.
            var codigos = itens.Select(x => new dm<string, string, string>(x.Id, x.AlteracaoCodigo, x.AlteracaoNome))
                            .Concat(complementos.Select(x => new dm<string, string, string>(x.Id, x.AlteracaoCodigo, x.AlteracaoNome)))
                            .GroupBy(x => x.AlteracaoCodigo);

            foreach (var codigo in codigos)
            {
                // The name reported in errors and history is taken from the first entry of the
                // group, so if an item and a complement share a code, the item's name is used.
                string nomeProduto = codigo.First().Nome;

                var codigos_distintos = codigo.Select(x => x.AlteracaoCodigo).Distinct().ToList();

                if (codigos_distintos.Count > 1)
                {
                    resultado.Erros.Add(string.Format("Produto {0}: está ligado a mais de um item do sistema, o código do produto não foi alterado.", nomeProduto));

                    continue;
                }

                // The group key (the requested code) is compared against the catalog product id; a
                // null result reports "not found" and moves on to the next group.
                var produto = cardapio.Produtos.FirstOrDefault(x => x.id == codigo.Key);

                if (HelperObject.IsNull(produto))
                {
                    resultado.Erros.Add(string.Format("Produto {0}: não encontrado na listagem de produtos do iFood.", nomeProduto));

                    continue;
                }

                // Already matching codes are skipped without an error, a counter increment or a
                // history entry, so repeated runs do not record changes twice.
                if (produto.externalCode == codigos_distintos[0])
                    continue;

                // The description passed in prefixes any error, giving messages such as "Produto
                // X: <exception message>".
                if (await functionGrupos(resultado, string.Format("Produto {0}", nomeProduto), () => AlterarCodigoProduto(produto, codigos_distintos[0])))
                {
                    resultado.Produtos++;

                    // The history is written only after a successful change and records the
                    // product name, the product's externalCode as read at this point and the
                    // product id, with the remaining slots left null.
                    historico.Registrar(TipoAlteracaoRemapeamentoIfood.Produto, nomeProduto, produto.externalCode, null, null, produto.id, null, null);
                }
            }
        }
    }
}
