/*
 * Record of a fiscal printer's sequential number, model and manufacturing serial, set once through
 * the constructor.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
	public class DadosEcf
	{
		public DadosEcf(
			int numeroSequencial, 
			string modelo, 
			string numeroFabricacao)
		{
			NumeroSequencial = numeroSequencial;
			Modelo = modelo;
			NumeroFabricacao = numeroFabricacao;
		}

		public int NumeroSequencial { get; private set; }
		public string Modelo { get; private set; }
		public string NumeroFabricacao { get; private set; }
	}
}
