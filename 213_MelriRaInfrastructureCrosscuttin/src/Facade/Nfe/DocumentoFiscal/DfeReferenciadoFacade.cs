/*
 * Wraps one DfeReferenciado object that pairs an access key with an item number. Both values are
 * stored as given, without the HelperString cleaning that other facades here apply to CNPJ fields.
 * Obter returns the same instance, or null.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DfeReferenciadoFacade : IDfeReferenciadoFacade
    {
        private readonly NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.VC.DfeReferenciado _dfeReferenciado;
        public DfeReferenciadoFacade(string chaveAcesso, int numeroItem)
        {
            _dfeReferenciado = new NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.VC.DfeReferenciado
            {
                nItem = numeroItem,
                stringcChaveAcesso = chaveAcesso,
            };
        }

        public TDfeReferenciado Obter<TDfeReferenciado>() where TDfeReferenciado : class
        {
            return _dfeReferenciado as TDfeReferenciado;
        }
    }
}
