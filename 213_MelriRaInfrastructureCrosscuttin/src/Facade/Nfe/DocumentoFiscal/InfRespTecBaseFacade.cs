/*
 * Builds the technical-responsible group once: each input is normalized to its field's length and
 * character rules, and empty results become null.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZD01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class InfRespTecBaseFacade : IInfRespTecFacade
    {
        private readonly InfRespTec _infRespTec;

        public InfRespTecBaseFacade(string cnpj, string contato, string email, string telefone, int idCsrt, string hashCsrt)
        {
            // CNPJ, contact and email are cut to 14, 60 and 60 characters. The phone keeps only
            // digits before its 14-character cut. idCSRT is formatted with width 2 only when
            // positive, so 0 or a negative id gives null. hashCSRT only has its spaces cleaned.
            _infRespTec = new InfRespTec()
            {
                CNPJ = HelperString.IsEmptyUseNull(HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(cnpj), 0, 14)),
                xContato = HelperString.IsEmptyUseNull(HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(contato), 0, 60)))),
                email = HelperString.IsEmptyUseNull(HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(HelperString.LimparEspacos(email), 0, 60)))),
                fone = HelperString.IsEmptyUseNull(HelperString.LimparEspacos(HelperString.CopiarTexto(HelperString.ApenasNumeros(telefone), 0, 14))),
                idCSRT = idCsrt > 0 ? HelperInteger.ToStringLeftZero(idCsrt, 2) : null,
                hashCSRT = HelperString.IsEmptyUseNull(HelperString.LimparEspacos(hashCsrt))
            };
        }

        public TInfRespTec Obter<TInfRespTec>() where TInfRespTec : class
        {
            return _infRespTec as TInfRespTec;
        }
    }
}
