/*
 * Applies stock adjustments and gross-margin price-change links for company products stored in
 * MongoDB collections. AjustarEstoques goes through the flagged return records one by one, loads
 * each product's stock and sets its quantity. It collects one message per record, so a failure on
 * one record does not stop the rest. CriarAlteracoesPreco loads the head-office products, their
 * prices and all existing price-change records up front. It computes each product's gross margin
 * and points the product at the price-change record with that percentage, creating one through
 * _alteracaoPrecoRepositoryWrite when none matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryWrite : RepositoryPafBaseWrite<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryWrite
    {
        public IList<RetornoInformacaoErro> AjustarEstoques(IEnumerable<RegistroRetornoProdutoServico> registrosRetornoProdutoServicos, string nomeUsuario)
        {
            var retorno = new List<RetornoInformacaoErro>();

            // Records with AjustarEstoque false are skipped and produce no message at all.
            foreach (var arquivoRetornoProdutoServico in registrosRetornoProdutoServicos.Where(item => item.AjustarEstoque))
            {
                try
                {
                    // If no product or stock document is found, FirstOrDefault yields null, the
                    // next member access throws, and the catch below records it as an error for
                    // this record.
                    var produtoEmpresa = GetCollection<ProdutoEmpresa>().Find(x => x.Id.Equals(HelperObjectId.TryParseReferencia(arquivoRetornoProdutoServico.Id))).FirstOrDefault();
                    var estoque = GetCollection<Estoque>().Find(x => x.Id.Equals(produtoEmpresa.EstoqueReferencia)).FirstOrDefault();

                    // Only stocks of normal type are adjusted; other types still get a non-error
                    // message giving the reason.
                    if (estoque.IsNormal)
                    {
                        estoque.AjustarQuantidade(arquivoRetornoProdutoServico.EstoqueQuantidade, nomeUsuario);
                        retorno.Add(RetornoInformacaoErro.Criar().ComIsErro(false).ComInformacao(string.Format("Id: {0} - Descrição: {1}. Mensagem: Estoque ajustado", arquivoRetornoProdutoServico.Id, arquivoRetornoProdutoServico.Descricao)).Build());
                    }
                    else
                    {
                        retorno.Add(RetornoInformacaoErro.Criar().ComIsErro(false).ComInformacao(string.Format("Id: {0} - Descrição: {1}. Mensagem: Estoque não ajustado - Motivo: O tipo do estoque é diferente de 'Normal'", arquivoRetornoProdutoServico.Id, arquivoRetornoProdutoServico.Descricao)).Build());
                    }
                }
                catch (Exception ex)
                {
                    // Any exception becomes an error entry carrying its message, and the loop
                    // moves on to the next record.
                    retorno.Add(RetornoInformacaoErro.Criar().ComIsErro(true).ComInformacao(string.Format("Erro ao ajustar Id: {0} - Descrição: {1}. Mensagem: {2}", arquivoRetornoProdutoServico.Id, arquivoRetornoProdutoServico.Descricao, ex.Message)).Build());
                }
            }

            return retorno;
        }

        public void CriarAlteracoesPreco()
        {
            var empresasAtivas = GetCollection<Pessoa>()
                .Find(x => x.Ativo && x is Emitente).ToList();

            // The head office is picked in memory from the active emitentes, taking the first one
            // of type Matriz.
            var matriz = empresasAtivas.FirstOrDefault(x => x is Matriz);

            var listaProdutosMatriz = GetCollection<ProdutoServicoEmpresa>().Find(x => x.EmpresaReferencia.Equals(matriz.Id)).ToList();
            // Every price-change record and every price is read once, so the loop below works on
            // in-memory lists and not one query per product.
            var listaAlteracoesPreco = GetCollection<AlteracaoPreco>().Find(FilterDefinition<AlteracaoPreco>.Empty).ToList();
            var listaPrecos = GetCollection<Preco>().Find(FilterDefinition<Preco>.Empty).ToList();

            var repositoryProdutoServicoEmpresaRepositoryWrite = new RepositoryWrite<ProdutoServicoEmpresa>();

            foreach (var produtoServicoMatriz in listaProdutosMatriz)
            {
                var arquivoPreco = listaPrecos.FirstOrDefault(x => x.Id.Equals(produtoServicoMatriz.PrecoReferencia));
                
                // A zero cost is skipped because the margin formula below divides by it.
                if (arquivoPreco.Custo.Valor == 0) continue;

                // Margin is (sale − cost) × 100 / cost, truncated to 4 decimals. For example, sale
                // 10 and cost 3 give 7 × 100 / 3 = 233.333…, which becomes 233.3333.
                var percentualLucroBrutoCalculado = HelperDecimal.TruncarValor(((arquivoPreco.Venda.Valor - arquivoPreco.Custo.Valor) * 100 / arquivoPreco.Custo.Valor), 4);

                // A sale price at or below cost gives no link.
                if (percentualLucroBrutoCalculado <= 0) continue;

                // Matching uses exact decimal equality on the truncated percentage, so 233.3333
                // and 233.3334 lead to separate records.
                if (listaAlteracoesPreco.Any(x => x.Percentual == percentualLucroBrutoCalculado))
                {
                    var calculoPrecoVendaReferencia = listaAlteracoesPreco
                                                          .FirstOrDefault(x => x.Percentual == percentualLucroBrutoCalculado)
                                                          ?.Id
                                                     ?? ObjectId.Empty;

                    // An empty id from the null fallback above leaves the product unchanged.
                    if (!calculoPrecoVendaReferencia.IsDefaultOrEmpty())
                    {
                        // Only the CalculoPrecoVendaReferencia field of this product document is
                        // updated.
                        repositoryProdutoServicoEmpresaRepositoryWrite.AtualizarCampo(produtoServicoMatriz.Id, produtoEmpresa => produtoEmpresa.CalculoPrecoVendaReferencia, calculoPrecoVendaReferencia);
                    }
                }
                else
                {
                    var alteracaoPreco = FluentFactory<AlteracaoPrecoFactory>.Init().SetarDescricao($"Margem bruta {percentualLucroBrutoCalculado} %").SetarPercentual(percentualLucroBrutoCalculado).Criar();
                    _alteracaoPrecoRepositoryWrite.Add(alteracaoPreco);
                    // Adding the new record to the cached list lets later products with the same
                    // margin reuse it instead of creating a duplicate.
                    listaAlteracoesPreco.Add(alteracaoPreco);

                    repositoryProdutoServicoEmpresaRepositoryWrite.AtualizarCampo(produtoServicoMatriz.Id, produtoEmpresa => produtoEmpresa.CalculoPrecoVendaReferencia, alteracaoPreco.Id);
                }
            }

        }
    }
}
