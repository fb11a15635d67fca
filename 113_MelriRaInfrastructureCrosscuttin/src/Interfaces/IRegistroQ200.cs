/*
 * Contract for a period summary with MES as a string plus amounts, balance and balance nature.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces
{
    public interface IRegistroQ200 : IRegistro
    {
        string MES { get; set; }

        decimal VL_ENTRADA { get; set; }

        decimal VL_SAIDA { get; set; }

        decimal SLD_FIN { get; set; }

        string NAT_SLD_FIN { get; set; }
    }
}
