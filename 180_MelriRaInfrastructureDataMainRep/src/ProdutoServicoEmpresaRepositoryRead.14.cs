/*
 * Reads ProdutoServicoEmpresa documents from the repository's MongoDB collection. A private helper
 * maps a product's runtime subtype to the description of its TipoProdutoServico value. One public
 * query returns the ids of products whose PrecoReferencia is in a given set. Another gathers,
 * across all documents, the distinct tax reference ids held in four fields. The two public queries
 * share only the inherited Collection and need no call order.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Linq.Expressions;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        /// <summary>
        /// The checks run top to bottom and the first matching type wins, so reordering them
        /// changes the result for any object that matches more than one check. A null argument, or
        /// any type not listed, falls through to the Produto description.
        /// </summary>
        private string ObterTipo(ProdutoServico produtoServico)
        {
            if (produtoServico is Combustivel)
            {
                return HelperEnum.RetornarDescricao(TipoProdutoServico.Combustivel);
            }
            if (produtoServico is GLP)
            {
                return HelperEnum.RetornarDescricao(TipoProdutoServico.GLP);
            }
            if (produtoServico is Medicamento)
            {
                return HelperEnum.RetornarDescricao(TipoProdutoServico.Medicamento);
            }
            if (produtoServico is Composicao)
            {
                return HelperEnum.RetornarDescricao(TipoProdutoServico.Composicao);
            }
            if (produtoServico is Servico)
            {
                return HelperEnum.RetornarDescricao(TipoProdutoServico.Servico);
            }
            if (produtoServico is Decomposicao)
            {
                return HelperEnum.RetornarDescricao(TipoProdutoServico.Decomposicao);
            }
            if (produtoServico is ProdutoProduzido)
            {
                return HelperEnum.RetornarDescricao(TipoProdutoServico.ProdutoProduzido);
            }
            if (produtoServico is Vasilhame)
            {
                return HelperEnum.RetornarDescricao(TipoProdutoServico.Vasilhame);
            }
            if (produtoServico is DerivadoPetroleo)
            {
                return HelperEnum.RetornarDescricao(TipoProdutoServico.DerivadoPetroleo);
            }
            

            return HelperEnum.RetornarDescricao(TipoProdutoServico.Produto);
        }

        /// <summary>
        /// Retorna os Ids do produtos que possuem os ids da Lista de Preços de Referência informados.
        /// </summary>
        /// <param name="precosReferencia">Ids da Lista de Preços de Referência a ser buscada.</param>
        /// <returns>Lista de Ids dos Produtos que possuem a Lista de Preços de Referência informada.</returns>
        public IEnumerable<ObjectId> ObterIdsProdutoServicoEmpresaPorPrecoReferencia(IEnumerable<ObjectId> precosReferencia)
        {
            // The driver turns the Contains predicate into a server-side $in filter, so an empty
            // input list matches no documents. Whole documents are loaded by ToList, and the ids
            // are then projected in memory.
            return Collection.Aggregate()
                             .Match(x => precosReferencia.Contains(x.PrecoReferencia))
                             .ToList()
                             .Select(x => x.Id)
                             .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Retornar os Ids únicos de todas as tributações e referências que estão sendo utilizadas atualmente nesse produto
        /// </summary>
        /// <returns>Lista de ObjectId</returns>
        public IEnumerable<ObjectId> ObterReferenciasTributacoesEmUso()
        {
            // These names are passed as strings to Distinct, so each must match the stored
            // document field name exactly or that path yields nothing.
            string[] caminhos =
            {
                "TributacaoEstadualReferencia",
                "TributacaoFederalReferencia",
                "TributacaoIbsCbsReferencia",
                "TributacaoIsReferencia",
            };

            var referencias = new HashSet<ObjectId>();
            foreach (var caminho in caminhos)
            {
                // Each path costs one Distinct round trip to the server, and the empty filter
                // makes it cover every document in the collection.
                foreach (var referencia in Collection.Distinct<ObjectId>(caminho, Builders<ProdutoServicoEmpresa>.Filter.Empty).ToList())
                {
                    // Empty ObjectId values are left out, so only filled references reach the
                    // result.
                    if (!referencia.Equals(ObjectId.Empty))
                    {
                        // The set drops ids repeated across paths: an id stored as both the state
                        // and the federal reference is returned once.
                        referencias.Add(referencia);
                    }
                }
            }

            // The result is the HashSet itself, so callers get no defined order.
            return referencias;
        }
    }
}
