/*
 * Declares the property contract for an R07 record: one payment line with its COO, CCF and GNF
 * keys, the payment method, the amount paid, a reversal indicator and the reversed amount.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroR07 : IRegistroPafEcf, IRegistro
    {
        int NumeroDoUsuario { get; set; }
        int COO { get; set; }
        long CCF { get; set; }
        int GNF { get; set; }

        string MeioDePagamento { get; set; }

        decimal ValorPago { get; set; }

        /// <summary>
        /// Registra estorno de meio de pagamento.
        /// </summary>
        IndicadorDeEstorno IndicadorDeEstorno { get; set; }

        /// <summary>
        /// Read this together with IndicadorDeEstorno, whose members carry S, N or P.
        /// </summary>
        decimal ValorEstornado { get; set; }
        string MfAdicional { get; set; }
        string ModeloDoEcf { get; set; }
        string NumeroDeFabricacao { get; set; }
    }
}
