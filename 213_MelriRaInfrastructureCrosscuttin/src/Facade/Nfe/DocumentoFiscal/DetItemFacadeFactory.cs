/*
 * Fluent builder that collects the parts of one item and creates a DetItemFacade from them in
 * Criar; every setter stores one value and returns this. The product and tax facades must be set
 * before Criar, because the facade constructor calls them directly. The return-tax and
 * referenced-document facades may be left null.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DetItemFacadeFactory
    {
        private int _item;
        private IProdFacade _prod;
        private IImpostoFacade _imposto;
        private string _informacaoAdicional;
        private IImpostoDevolFacade _impostoDevol;
        private decimal _valorItem;
        private IDfeReferenciadoFacade _dfeReferenciado;

        public DetItemFacadeFactory SetarItem(int item)
        {
            _item = item;
            return this;
        }

        public DetItemFacadeFactory SetarProd(IProdFacade prod)
        {
            _prod = prod;
            return this;
        }

        public DetItemFacadeFactory SetarImposto(IImpostoFacade imposto)
        {
            _imposto = imposto;
            return this;
        }

        public DetItemFacadeFactory SetarInformacaoAdicional(string informacao)
        {
            // Only the free text is passed through LimparEspacos here; DetItemFacade applies
            // further clean-up.
            _informacaoAdicional = informacao.LimparEspacos();
            return this;
        }

        public DetItemFacadeFactory SetarImpostoDevol(IImpostoDevolFacade impostoDevol)
        {
            _impostoDevol = impostoDevol;
            return this;
        }

        public DetItemFacadeFactory SetarValorItem(decimal valorItem)
        {
            _valorItem = valorItem;
            return this;
        }

        public DetItemFacadeFactory SetarDfeReferenciado(IDfeReferenciadoFacade dfeReferenciado)
        {
            _dfeReferenciado = dfeReferenciado;
            return this;
        }

        public IDetItemFacade Criar()
        {
            // Builds a new facade on each call from the current field values. One factory can
            // therefore produce several items if the item number is changed between calls.
            return new DetItemFacade(_item, _prod, _imposto, _informacaoAdicional, _impostoDevol, _valorItem, _dfeReferenciado);
        }
    }
}
