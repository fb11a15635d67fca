/*
 * Holds the values of one request: a lot id, a CPF or CNPJ, an access key, an event type code, a
 * justification and a protocol. Only cpfCnpj goes through
 * HelperString.RemoveCaracteresAlfanumerico; the other arguments are stored as given.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class ManifestacaoDestinatarioFacade : IManifestacaoDestinatarioFacade
    {
        public ManifestacaoDestinatarioFacade(string idLote, string cpfCnpj, string chaveAcesso, int codigoTipoEvento, string justificativa, string protocolo)
        {
            IdLote = idLote;
            // Nothing here decides whether the value is a CPF or a CNPJ; the single string is kept
            // after cleaning.
            CpfCnpj = HelperString.RemoveCaracteresAlfanumerico(cpfCnpj);
            ChaveAcesso = chaveAcesso;
            // The event type is an unchecked int, so any code the caller passes is kept.
            CodigoTipoEvento = codigoTipoEvento;
            Justificativa = justificativa;
            Protocolo = protocolo;
        }

        public string IdLote { get; protected set; }
        public string CpfCnpj { get; protected set; }
        public string ChaveAcesso { get; protected set; }
        public int CodigoTipoEvento { get; protected set; }
        public string Justificativa { get; protected set; }
        public string Protocolo { get; protected set; }
    }
}
