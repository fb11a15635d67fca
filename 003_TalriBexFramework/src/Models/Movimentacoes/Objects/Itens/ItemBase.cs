/*
 * Base for transaction items. It turns a product/service id into the ObjectId of the matching
 * company product record and exposes the item's timestamp, which subclasses set.
 */
using TalriBex.Framework.Services.Dados;
using System;
using System.Linq;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens
{
    public abstract class ItemBase
    {
        protected ItemBase(int idProdutoServico)
        {
            SetarProdutoServicoEmpresa(idProdutoServico);
        }

        private void SetarProdutoServicoEmpresa(int idProdutoServico)
        {
            // An id of zero skips the lookup, leaving ProdutoServicoEmpresaReferencia null.
            if (idProdutoServico == 0)
            {
                return;
            }

            // SingleOrDefault throws if the lookup yields more than one record. When nothing is
            // found, the null-conditional leaves the reference null.
            ProdutoServicoEmpresaReferencia = InformacaoPropriedade.ProdutosServicosEmpresa[idProdutoServico].SingleOrDefault()?.ObjectId;
        }

        public string ProdutoServicoEmpresaReferencia { get; private set; }
        public DateTime DataHora { get; protected set; }
    }
}
