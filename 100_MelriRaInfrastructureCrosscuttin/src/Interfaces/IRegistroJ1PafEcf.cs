/*
 * Extends the read-only IRegistroJ1 header and IRegistroPafEcf with settable totals. These are
 * subtotal, discount and surcharge with their type indicators, net total, cancellation data, the
 * order in which discount and surcharge apply, the buyer and the access key.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroJ1PafEcf : IRegistroJ1, IRegistroPafEcf
    {
        /// <summary>
        /// Members inherited from IRegistroJ1 stay get-only through this interface. Only the
        /// members declared here can be assigned.
        /// </summary>
        decimal Subtotal { get; set; }
        decimal DescontoSubtotal { get; set; }
        IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal IndicadorTipoDescontoSubtotal { get; set; }
        decimal AcrescimoSubtotal { get; set; }
        IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal IndicadorTipoAcrescimoSubtotal { get; set; }
        decimal TotalLiquido { get; set; }
        IndicadorDeCancelamento IndicadorCancelamento { get; set; }
        decimal CancelamentoAcrescimoSubtotal { get; set; }
        IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal IndicadorOrdemAplicacaoDescontoAcrescimoSubtotal { get; set; }
        string NomeAdquirente { get; set; }
        string CPFCNPJAdquirente { get; set; }
        string ChaveAcesso { get; set; }
    }
}
