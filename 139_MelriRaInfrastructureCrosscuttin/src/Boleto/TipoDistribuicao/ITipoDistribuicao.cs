/*
 * Settable bank, int code and description of a distribution type; the enum members above fit
 * Codigo through a cast.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public interface ITipoDistribuicao
    {
        IBanco Banco { get; set; }

        int Codigo { get; set; }

        string Descricao { get; set; }
    }
}
