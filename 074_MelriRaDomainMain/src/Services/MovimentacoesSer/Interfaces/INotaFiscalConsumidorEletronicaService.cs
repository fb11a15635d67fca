/*
 * Extends the fiscal-document contract with NFC-e operations: offline-contingency issuing and two
 * methods that return signed XML strings, one for the note and one for its cancellation.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface INotaFiscalConsumidorEletronicaService : IDocumentoFiscalEletronicoService
    {
        /// <summary>
        /// emitidaEmContingenciaAutomaticamente defaults to false, so callers must pass true
        /// explicitly to record an automatic switch.
        /// </summary>
        void EmitirEmContingenciaOffline(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity, bool emitidaEmContingenciaAutomaticamente = false);
        string GerarXmlNfceAssinado(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes the justification text, as Cancelar does, but returns XML instead of a facade.
        /// </summary>
        string GerarXmlCancelamentoNfceAssinado(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity, string justificativa);
    }
}
