/*
 * Extends Informacao with a flag telling whether the entered text gives a discount or surcharge as
 * a percentage.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoDocumentoFiscalBase<TItem> : Informacao<TItem>
    {
        public InformacaoDocumentoFiscalBase(IPainelLista<TItem> painel)
            : base(painel)
            
        {
        }

        public bool DescontoAcrescimoPercentual
        {
            get
            {
                // A percent sign anywhere in Texto counts: "10%" gives true, "10" gives false.
                if (Texto.Contains("%"))
                    return true;

                return false;
            }
        }
    }
}
