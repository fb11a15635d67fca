/*
 * Event exposing a constant two-line warning that the station server address is unconfigured, with
 * the settings path.
 */
namespace Otus.Modulo.PontoDeVendas.Events
{
	public class SemConfiguracaoPostoServiceEvent
	{
		public string Mensagem
		{
			get { return "IP ou nome do servidor do Posto não está configurado!\nAcesse Auxiliares/Configurações/Periférico/Serviço do concentrador de abastecimentos."; }
		}
	}
}
