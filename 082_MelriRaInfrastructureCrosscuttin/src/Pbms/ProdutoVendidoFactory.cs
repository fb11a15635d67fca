/*
 * Wraps an authorized product in the sold-product type of the chosen PBM. ePharma also takes the
 * product description and a fixed Pbm agreement type, Portal da Drogaria takes the item number,
 * and VidaLink takes only the product. The setters only store values, and Criar reads whichever of
 * them the selected PBM needs.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma;
using PortalDrogariaNS = MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria;
using VidaLinkNS = MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public class ProdutoVendidoFactory
    {
        private ProdutoAutorizado _produtoAutorizado;
        private TipoPbm _tipoPbm;
        private string _descricaoProduto;
        private int _numeroItem;

        public ProdutoVendidoFactory SetarProdutoAutorizado(ProdutoAutorizado produtoAutorizado)
        {
            _produtoAutorizado = produtoAutorizado;
            return this;
        }

        public ProdutoVendidoFactory SetarTipoPbm(TipoPbm tipoPbm)
        {
            _tipoPbm = tipoPbm;
            return this;
        }

        public ProdutoVendidoFactory SetarDescricaoProduto(string descricaoProduto)
        {
            _descricaoProduto = descricaoProduto;
            return this;
        }

        public ProdutoVendidoFactory SetarNumeroItem(int numeroItem)
        {
            _numeroItem = numeroItem;
            return this;
        }

        public IProdutoVendido Criar()
        {
            switch (_tipoPbm)
            {
                case TipoPbm.EPharma:
                    // The as cast yields null when the product is not a ProdutoAutorizadoEPharma,
                    // and that null is passed on to the constructor instead of failing here.
                    return new ProdutoVendidoEPharma((object)_produtoAutorizado as ProdutoAutorizadoEPharma, TipoConvenioPbm.Pbm, _descricaoProduto);
                case TipoPbm.VidaLink:
                    return new VidaLinkNS.ProdutoVendidoVidaLink(_produtoAutorizado);
                case TipoPbm.PortalDrogaria:
                    return new PortalDrogariaNS.ProdutoVendidoPortalDrogaria(_produtoAutorizado, _numeroItem);
                default:
                    // A TipoPbm other than the three handled ones throws.
                    throw new Exception("Pbm não implementado!");
            }
        }
    }
}
