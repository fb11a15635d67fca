/*
 * Wraps one intermediary group built from a CNPJ and a platform identifier. Both pass through
 * string helpers once in the constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YB01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class InfIntermedFacade : IInfIntermedFacade
    {
        private readonly InfIntermed _infIntermed;

        public InfIntermedFacade(string cnpj, string identificador)
        {
            // The CNPJ is passed through RemoveCaracteresAlfanumerico. The identifier has its
            // spaces cleaned before CopiarTexto applies the limit of 60, so the limit counts the
            // cleaned text.
            _infIntermed = new InfIntermed()
            {
                Cnpj = HelperString.RemoveCaracteresAlfanumerico(cnpj),
                IdCadIntTran = HelperString.CopiarTexto(HelperString.LimparEspacos(identificador), 60)
            };
        }

        public T Obter<T>() where T : class
        {
            return _infIntermed as T;
        }
    }
}
