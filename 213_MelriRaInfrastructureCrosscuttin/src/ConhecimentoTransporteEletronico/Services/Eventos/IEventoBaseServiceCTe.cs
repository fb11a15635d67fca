/*
 * Event service that sends XML, returns a covariant TRetorno result and exposes a QR code address.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Services.Eventos
{
    public interface IEventoBaseServiceCTe<out TRetorno>
    {
        TRetorno ObterRetorno();
        string ObterEnderecoQrCode();
        void EnviarXml();
    }
}
