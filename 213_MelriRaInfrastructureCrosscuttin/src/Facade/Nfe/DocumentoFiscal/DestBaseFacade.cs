/*
 * Builds the recipient group Dest from identification, registration and contact data, passing each
 * text field through a chain of Helper methods before storing it. Dest is created only when at
 * least one of CPF, CNPJ or foreign id is present; otherwise it stays null and Obter returns null.
 * The protected setter lets DestNfeFacade add to the same object after this constructor finishes.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.E01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DestBaseFacade : IDestBaseFacade
    {
        public DestBaseFacade(IEnderDestFacade enderDestBaseFacade, string nome, string idEstrangeiro, string cpf, string cnpj, string iE, int indicadorIeDestinatario, string iM, string email)
        {
            // Example: with cpf null, cnpj "" and idEstrangeiro null, no Dest is built at all, so
            // the address, name, IE, email and the other values passed in are discarded as well.
            if (string.IsNullOrEmpty(cpf) && string.IsNullOrEmpty(cnpj) && string.IsNullOrEmpty(idEstrangeiro))
            {
                return;
            }

            // Every text field ends in IsEmptyUseNull. The address facade is read with a
            // null-conditional, so a missing address leaves enderDest null. The length arguments
            // given to CopiarTexto differ per field: 60 for name and email, 20 for foreign id, 11
            // for CPF, 14 for CNPJ and IE, and 15 for IM.
            Dest = new Dest
                   {
                       enderDest = enderDestBaseFacade?.Obter<EnderDest>(),
                       xNome = nome
                           .LimparEspacos()
                           .CopiarTexto(0, 60, true)
                           .RemoverCaracteresEspeciaisParaNfe()
                           .RemoverAcentos()
                           .IsEmptyUseNull(),
                       idEstrangeiro = idEstrangeiro
                           .LimparEspacos()
                           .CopiarTexto(0, 20, true)
                           .IsEmptyUseNull(),
                       CPF = cpf
                           .LimparEspacos()
                           .ApenasNumeros()
                           .CopiarTexto(0, 11, true)
                           .IsEmptyUseNull(),
                       CNPJ = cnpj
                           .LimparEspacos()
                           .RemoveCaracteresAlfanumerico()
                           .CopiarTexto(0, 14, true)
                           .IsEmptyUseNull(),
                       IE = iE
                           .ApenasNumeros()
                           .CopiarTexto(0, 14, true)
                           .IsEmptyUseNull(),
                       indIEDest = indicadorIeDestinatario,
                       IM = iM
                           .ApenasNumeros()
                           .CopiarTexto(0, 15, true)
                           .IsEmptyUseNull(),
                       email = email
                           .LimparEspacos()
                           .CopiarTexto(0, 60, true)
                           .RemoverCaracteresEspeciaisParaNfe()
                           .RemoverAcentos()
                           .IsEmptyUseNull()
                   };
        }

        /// <summary>
        /// Stays null whenever the constructor took the early return, so derived classes must check
        /// it before writing to it.
        /// </summary>
        protected Dest Dest { get; set; }

        #region Implementation of IDocumentoFiscalCoreFacade

        /// <summary>
        /// Uses an as-cast, so it returns null for any type other than Dest or its bases, and also
        /// when Dest was never created.
        /// </summary>
        public TDest Obter<TDest>() where TDest : class
        {
            return Dest as TDest;
        }

        #endregion
    }
}
