/*
 * Payment kind, instalment count and document number passed to IEcf.AbrirComprovanteCreditoDebito.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces
{
	public interface IEcfComprovanteCreditoDebito
	{
		IEcfEspeciePagamento EspeciePagamento { get; set; }

		int NumeroParcelas { get; set; }

		int Documento { get; set; }
	}
}
