/*
 * Settable bank, int code and description of a charge type; the enum members above fit Codigo
 * through a cast.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoCobranca
{
    public interface ITipoCobranca
    {
        IBanco Banco { get; set; }

        int Codigo { get; set; }

        string Descricao { get; set; }
    }
}
