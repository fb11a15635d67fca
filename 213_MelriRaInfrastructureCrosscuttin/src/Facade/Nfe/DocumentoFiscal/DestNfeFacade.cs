/*
 * Extends the recipient facade with the ISUF value. The base constructor builds Dest first, and
 * then this constructor normalises suframa and writes it onto that same object.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DestNfeFacade : DestBaseFacade
    {
        public DestNfeFacade(IEnderDestFacade enderDestBaseFacade, string nome, string idEstrangeiro, string cPF, string cNPJ, string iE, int indicadorIeDestinatario, string suframa, string iM, string email)
            : base(
                   enderDestBaseFacade,
                   nome,
                   idEstrangeiro,
                   cPF,
                   cNPJ,
                   iE,
                   indicadorIeDestinatario,
                   iM,
                   email)
        {
            // Dest is null when the base constructor found no CPF, CNPJ or foreign id; writing
            // ISUF in that case would throw NullReferenceException.
            if (Dest == null)
            {
                return;
            }

            Dest.ISUF = suframa.LimparEspacos()
                               .ApenasNumeros()
                               .CopiarTexto(0, 9, true)
                               .IsEmptyUseNull();
        }
    }
}
