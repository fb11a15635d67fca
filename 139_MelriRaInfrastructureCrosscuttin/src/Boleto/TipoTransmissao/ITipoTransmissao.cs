/*
 * Settable bank, int code and description of a transmission type; the enum members above fit
 * Codigo through a cast.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoTransmissao
{
    public interface ITipoTransmissao
    {
        IBanco Banco { get; set; }

        int Codigo { get; set; }

        string Descricao { get; set; }
    }
}
