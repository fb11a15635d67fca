/*
 * Maps products and services between import-file rows, conversion objects and the company
 * catalogue. Two list mappers copy relation rows between RelacaoProdutoServicoArquivo and
 * RelacaoProdutoServicoConversao, and one of them has a variant that filters by known internal
 * codes. ProjectListModelAsConversao converts each ProdutoServico through ProjectModelAsConversao
 * and wraps the results in one ProdutoServicoEmpresaListaConversao. Each item conversion fills the
 * common parts first, then the product or service parts according to its type flags, and validates
 * last.
 */
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using System.Linq;
using System.Collections.Generic;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros;
using System;

namespace TalriBex.FrameworkDfe.Projections.ProdutosEServicosEmpresa
{
    public static class ProdutoEServicoEmpresaProjection
    {
        /// <summary>
        /// Overwritten by every item conversion and shared across callers. After a list projection
        /// it refers to the last item converted.
        /// </summary>
        static ProdutoServicoEmpresaConversao _produtoServicoEmpresaConversao;

        public static IEnumerable<RelacaoProdutoServicoArquivo> ProjectRelacaoProdutoServicoListConversaoAsModel(this IEnumerable<RelacaoProdutoServicoConversao> relacoes)
        {
            // Copies all six fields back to the file model. ToList runs the projection
            // immediately.
            return relacoes
                .Select(r => new RelacaoProdutoServicoArquivo
                {
                    CodigoInterno = r.CodigoInterno,
                    NomeProduto = r.NomeProduto,
                    Quantidade = r.Quantidade,
                    PrecoCusto = r.PrecoCusto,
                    PrecoVenda = r.PrecoVenda,
                    Grade = r.Grade
                })
                .ToList();
        }

        /// <summary>
        /// This overload copies only CodigoInterno, NomeProduto and PrecoVenda. Quantidade,
        /// PrecoCusto and Grade keep their defaults.
        /// </summary>
        public static IEnumerable<RelacaoProdutoServicoConversao> ProjectRelacaoProdutoServicoListModelAsConversao(this IEnumerable<RelacaoProdutoServicoArquivo> relacoes)
        {
            return relacoes
                .Select(relacao => new RelacaoProdutoServicoConversao
                {
                    CodigoInterno = relacao.CodigoInterno,
                    NomeProduto = relacao.NomeProduto,
                    PrecoVenda = relacao.PrecoVenda
                })
                .ToList();
        }

        /// <summary>
        /// Keeps only rows whose CodigoInterno appears in codigosExistentes, then copies all six
        /// fields. The Contains check runs once per row, so a set-backed collection avoids
        /// rescanning a list each time.
        /// </summary>
        public static IEnumerable<RelacaoProdutoServicoConversao> ProjectRelacaoProdutoServicoListModelAsConversao(this IEnumerable<RelacaoProdutoServicoArquivo> relacaoProdutosServicos, IEnumerable<string> codigosExistentes)
        {
            return relacaoProdutosServicos
                .Where(r => codigosExistentes.Contains(r.CodigoInterno))
                .Select(r => new RelacaoProdutoServicoConversao
                {
                    CodigoInterno = r.CodigoInterno,
                    NomeProduto = r.NomeProduto,
                    Quantidade = r.Quantidade,
                    PrecoCusto = r.PrecoCusto,
                    PrecoVenda = r.PrecoVenda,
                    Grade = r.Grade
                })
                .ToList();
        }

        public static ProdutoServicoEmpresaListaConversao ProjectListModelAsConversao(this IEnumerable<ProdutoServico> produtosServicos)
        {
            var listaProdutosServicosEmpresa = new List<ProdutoServicoEmpresaConversao>();
            // Items are converted in input order. A failing validation throws out of the loop
            // before the wrapper is built.
            foreach (var item in produtosServicos)
            {
                listaProdutosServicosEmpresa.Add(item.ProjectModelAsConversao());
            }

            var produtosServicosEmpresaConversao = new ProdutoServicoEmpresaListaConversao();
            // The whole converted list is handed to the wrapper in a single call.
            produtosServicosEmpresaConversao.AdicionarProdutosServicosEmpresa(listaProdutosServicosEmpresa);
            return produtosServicosEmpresaConversao;
        }

        static ProdutoServicoEmpresaConversao ProjectModelAsConversao(this ProdutoServico produtoEServico)
        {
            _produtoServicoEmpresaConversao = new ProdutoServicoEmpresaConversao(produtoEServico.TipoProdutoEServico, produtoEServico.Classificacao);
            _produtoServicoEmpresaConversao.SetarProdutoEServicoEmpresa(produtoEServico.Id, produtoEServico.Ncm, produtoEServico.IdTributacaoFederal, produtoEServico.PrecoVenda, produtoEServico.PrecoCompra, 0, 0, 0, 0, 0, 0);
            // Each item is stamped with DateTime.Now at the moment of its own conversion, so items
            // from one list can carry slightly different times. Iat and Ippt are passed as enum
            // names, and TipoItem as its int value.
            _produtoServicoEmpresaConversao.SetarProdutoEServico(produtoEServico.Id, DateTime.Now, true, produtoEServico.Nome, string.Empty, produtoEServico.CodigoInterno, 0, (int)produtoEServico.TipoItem, true, string.Empty, produtoEServico.Iat.GetNameEnum(), produtoEServico.Ippt.GetNameEnum(), string.Empty, 0, produtoEServico.IdUnidadeMedida);

            // The product and service flags are checked separately, so an item flagged as both
            // gets both sets of parts.
            if (produtoEServico.TipoProdutoEServico.Produto)
            {
                // An empty byte array, zeros and false fill the product arguments that are not
                // taken from the source.
                _produtoServicoEmpresaConversao.SetarProduto(produtoEServico.Id, produtoEServico.CodigoDeBarras, new byte[0], 0, 0, false, false, 0, 0);
                _produtoServicoEmpresaConversao.SetarProdutoEmpresa(produtoEServico.Id, string.Empty, produtoEServico.Cest, produtoEServico.IdTributacaoEstadual, string.Empty, false);
                // Classificacao.Grade selects the grade stock setter, which gets an empty
                // sequence, over the normal one. Both receive Quantidade.
                if (produtoEServico.Classificacao.Grade)
                    _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueGrade(produtoEServico.Quantidade, 0, 0, Enumerable.Empty<object>());
                else
                    _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueNormal(produtoEServico.Quantidade, 0, 0);
            }

            if (produtoEServico.TipoProdutoEServico.Servico)
            {
                _produtoServicoEmpresaConversao.SetarServico(0);
                _produtoServicoEmpresaConversao.SetarServicoEmpresa(0, 0);
            }
            // Validation runs after every part is set, so it checks the complete object.
            _produtoServicoEmpresaConversao.ValidarProdutoServicoEmpresaConversao();
            return _produtoServicoEmpresaConversao;
        }
    }
}
