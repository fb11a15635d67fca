/*
 * Holds export shipping details, set once through the constructor: state or country, boarding
 * place and dispatch place.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
	public class InformacaoExportacao
	{
		public InformacaoExportacao(
			string ufPais, 
			string localEmbarque, 
			string localDespacho)
		{
			UfPais = ufPais;
			LocalEmbarque = localEmbarque;
			LocalDespacho = localDespacho;
		}

		public string UfPais { get; private set; }
		public string LocalEmbarque { get; private set; }
		public string LocalDespacho { get; private set; }
	}
}
