/*
 * Event exposing a constant warning that the fuel-dispenser concentrator service is unreachable.
 */
namespace Otus.Modulo.PontoDeVendas.Events
{
	public class SemComunicacaoPostoServiceEvent
	{
		public string Mensagem
		{
			get { return "Sem comunicação com o serviço do concentrador de abastecimentos! Verifique."; }
		}
	}
}
