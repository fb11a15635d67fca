/*
 * Represents a component measured as a percentage and also records the stock reference of the
 * matching company product. SetarProdutosServicosEmpresa must run before ComponenteHistorico is
 * read, or the history value carries a default EstoqueReferencia.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class ComponentePercentual : ComponenteBase
    {
        public ComponentePercentual() { }

        public virtual decimal Percentual { get; protected set; }

        public virtual ObjectId EstoqueReferencia { get; protected set; }

        public virtual ComponenteHistorico ComponenteHistorico
        {
            // Each read runs the builder chain again, using the current EstoqueReferencia,
            // Percentual and ProdutoReferencia.
            get { return ComponenteHistorico.Criar().ComEstoqueReferencia(EstoqueReferencia).ComPercentual(Percentual).ComProdutoReferencia(ProdutoReferencia); }
        }

        public virtual void SetarProdutosServicosEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosEmpresa)
        {
            // The first entry whose ProdutoServico.Id equals ProdutoReferencia is converted, and
            // the result is checked for null before its EstoqueReferencia is copied.
            var produtoEmpresa = HelperObject.To<ProdutoEmpresa>(produtosEmpresa.FirstOrDefault(a => a.ProdutoServico.Id.Equals(ProdutoReferencia)));
            AssertionConcern.AssertArgumentNotNull(produtoEmpresa,
                string.Format(Messages.exception_NaoPodeSerNulo, "ProdutoEmpresa", GetType().Name));

            EstoqueReferencia = produtoEmpresa.EstoqueReferencia;
        }
    }
}
