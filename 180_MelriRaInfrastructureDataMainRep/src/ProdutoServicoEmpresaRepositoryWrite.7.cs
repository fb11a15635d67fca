/*
 * Bulk write operations on company product/service records stored in MongoDB.
 * AtualizarDescricaoNcmNbs refreshes the NCM/NBS description on the products that reference the
 * active head-office issuer. It looks the descriptions up through the NCM/NBS service for a state
 * code and writes only that field on each product. AtualizarPrecos applies cost and sale prices
 * from a batch of returned records. For each one it reads the product's linked Preco, rebuilds it
 * through the price factories and saves it with the price write repository, collecting one success
 * or error message per attempt.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;

using MongoDB.Driver;

#endregion

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryWrite : RepositoryPafBaseWrite<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryWrite
    {
        /// <summary>
        /// Runs three queries in sequence: issuers, then the head office's products, then
        /// descriptions from the service. It updates a product only when a non-empty description is
        /// found for its code.
        /// </summary>
        public void AtualizarDescricaoNcmNbs(int ufCodigoIbge, string idEmpresa)
        {
            #region Cria list de empresa e pega matriz dentro da lista

            // Loads every active Pessoa that is an Emitente into memory. The head office is then
            // picked from this list rather than by a separate query.
            var empresas =
                GetCollection<Pessoa>().Find(x => x.Ativo && x is Emitente).ToList();

            // Takes the first Matriz among the active issuers. The product query below reads
            // matriz.Id, so at least one active Matriz is expected to exist.
            var matriz = empresas != null ? empresas.FirstOrDefault(x => x is Matriz) : null;

            #endregion

            var produtos = GetCollection<ProdutoServicoEmpresa>().Find(x => x.EmpresaReferencia.Equals(matriz.Id)).ToList();

            #region Cria a lista de NcmNbs

            // Collects the NCM/NBS code of every product, duplicates included, for a single
            // batched lookup.
            var ncmNbsToString = produtos.Select(x => x.NcmNbs.Codigo).ToListEmptyWhenNull();

            // Descriptions depend on the state given by ufCodigoIbge, so the same code can get
            // different text for different states.
            var ncmNbss = _ncmnbsService.ObterPorCodigos(ncmNbsToString, ufCodigoIbge).ToListEmptyWhenNull();

            // If the service returns nothing, the method exits before any product is written.
            if (ncmNbss == null || !ncmNbss.Any())
                return;

            #endregion

            foreach (ProdutoServicoEmpresa produtoServicoEmpresa in produtos)
            {
                RepositoryWrite<ProdutoServicoEmpresa> repositoryWrite = new RepositoryWrite<ProdutoServicoEmpresa>();
                // Matches on code. A product whose code has no match gets an empty string, which
                // the check below uses to skip it.
                string ncmNbs = ncmNbss.FirstOrDefault(x => x.Codigo.Equals(produtoServicoEmpresa.NcmNbs.Codigo))?.Descricao ?? string.Empty;

                // Writes only NcmNbs.Descricao on this product's document, leaving its other
                // fields as stored.
                if (!string.IsNullOrEmpty(ncmNbs))
                    repositoryWrite.AtualizarCampo(produtoServicoEmpresa.Id, produtoEmpresa => produtoEmpresa.NcmNbs.Descricao, ncmNbs);
            }
        }

        /// <summary>
        /// Makes two passes over the same records, cost first and then sale. A record with both
        /// flags is handled twice. The sale pass re-reads the Preco, so it carries forward the cost
        /// just saved.
        /// </summary>
        public IList<RetornoInformacaoErro> AtualizarPrecos(IEnumerable<RegistroRetornoProdutoServico> registrosRetornoProdutoServicos, string nomeUsuario)
        {
            var list = new List<RetornoInformacaoErro>();

            foreach (RegistroRetornoProdutoServico item in registrosRetornoProdutoServicos.Where(item => item.AtualizarPrecoCusto))
            {
                try
                {
                    // The product is found by the parsed item.Id. If none matches, produtoEmpresa
                    // is null and the next access throws, which is reported as an error entry for
                    // this item.
                    ProdutoEmpresa produtoEmpresa =
                        GetCollection<ProdutoEmpresa>().FindSync(Builders<ProdutoEmpresa>.Filter.Eq(x => x.Id, HelperObjectId.TryParseReferencia(item.Id))).FirstOrDefault();

                    Preco preco =
                        GetCollection<Preco>().FindSync(Builders<Preco>.Filter.Eq(x => x.Id, produtoEmpresa.PrecoReferencia)).FirstOrDefault();

                    // Builds a replacement price that keeps the stored sale value and the same Id,
                    // so Update overwrites the existing price. Only the cost changes, to
                    // item.PrecoCusto.
                    var precoAtualizado =
                        FluentFactory<PrecoFactory>.Init()
                                                   .SetarPrecoVenda(preco.Venda)
                                                   .SetarPrecoCusto(FluentFactory<PrecoBaseFactory>.Init()
                                                                                                   .SetarValor(item.PrecoCusto)
                                                                                                   .Criar<Custo>())
                                                   .SetarId(preco.Id)
                                                   .SetarNomeUsuario(nomeUsuario)
                                                   .Criar();

                    _precoRepositoryWrite.Update(precoAtualizado);

                    list.Add(
                        RetornoInformacaoErro.Criar()
                                             .ComIsErro(false)
                                             .ComInformacao(string.Format("Id: {0} - Descrição: {1}. Mensagem: {2}", item.Id, item.Descricao, "Preço de custo atualizado"))
                                             .Build());
                }
                catch (Exception ex)
                {
                    // A failure is recorded with the exception message and the loop moves on to
                    // the next record.
                    list.Add(
                        RetornoInformacaoErro.Criar()
                                             .ComIsErro(true)
                                             .ComInformacao(string.Format("Erro ao atualizar preco de custo. Id: {0} - Descrição: {1}. Mensagem: {2}", item.Id, item.Descricao, ex.Message))
                                             .Build());
                }
            }

            foreach (RegistroRetornoProdutoServico item in registrosRetornoProdutoServicos.Where(item => item.AtualizarPrecoVenda))
            {
                try
                {
                    ProdutoEmpresa produtoEmpresa =
                        GetCollection<ProdutoEmpresa>().FindSync(Builders<ProdutoEmpresa>.Filter.Eq(x => x.Id, HelperObjectId.TryParseReferencia(item.Id))).FirstOrDefault();

                    Preco preco =
                        GetCollection<Preco>().FindSync(Builders<Preco>.Filter.Eq(x => x.Id, produtoEmpresa.PrecoReferencia)).FirstOrDefault();

                    // Mirror of the cost pass: the new sale value comes from item.PrecoVenda and
                    // the stored cost is kept.
                    var precoAtualizado =
                        FluentFactory<PrecoFactory>.Init()
                                                   .SetarPrecoVenda(FluentFactory<PrecoBaseFactory>.Init()
                                                                                                   .SetarValor(item.PrecoVenda)
                                                                                                   .Criar<Venda>())
                                                   .SetarPrecoCusto(preco.Custo)
                                                   .SetarId(preco.Id)
                                                   .SetarNomeUsuario(nomeUsuario)
                                                   .Criar();

                    _precoRepositoryWrite.Update(precoAtualizado);

                    list.Add(
                        RetornoInformacaoErro.Criar()
                                             .ComIsErro(false)
                                             .ComInformacao(string.Format("Id: {0} - Descrição: {1}. Mensagem: {2}", item.Id, item.Descricao, "Preço de venda atualizado"))
                                             .Build());
                }
                catch (Exception ex)
                {
                    list.Add(
                        RetornoInformacaoErro.Criar()
                                             .ComIsErro(true)
                                             .ComInformacao(string.Format("Erro ao atualizar preco de venda. Id: {0} - Descrição: {1}. Mensagem: {2}", item.Id, item.Descricao, ex.Message))
                                             .Build());
                }
            }

            // Entries are in processing order, all cost results followed by all sale results.
            // Records with neither flag produce no entry.
            return list;
        }
    }
}
