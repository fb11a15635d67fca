/*
 * Settable customer data passed to IdentificarConsumidor and the consumer overloads of IEcf.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces
{
	public interface IEcfConsumidor
	{
		string Documento { get; set; }

		string Nome { get; set; }

		string Endereco { get; set; }

		int IdCliente { get; set; }
	}
}
