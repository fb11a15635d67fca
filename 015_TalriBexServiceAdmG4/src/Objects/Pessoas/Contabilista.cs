/*
 * Accountant record built on PessoaBase, starting with code "00001" and marked active.
 */
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas
{
	public class Contabilista : PessoaBase, IContabilistaBase
	{
		private string _telefone;
		private int _codMun;
		private Cidades _cidades;

		public Contabilista()
		{
			Codigo = "00001";
			Ativo = true;
		}

		/// <summary>
		/// Setting Fone also writes Telefone, keeping the inherited phone field in step.
		/// </summary>
		public string Fone
		{
			get => _telefone;
			set
			{
				_telefone = value;
				Telefone = _telefone;
			}
		}
		/// <summary>
		/// Setting the municipality code looks the city up in CidadeBase and copies its name and UF
		/// into the address fields; UfCrc reads the UF of that same city.
		/// </summary>
		public int Cod_Mun
		{
			get => _codMun;
			set
			{
				_codMun = value;
				_cidades = CidadeBase.ObterCidadePorCodigo(value.ToString());

				Cidade = _cidades.Cidade;
				Uf = _cidades.Uf;
			}
		}
		public string Crc { get; set; }
		public string UfCrc => _cidades?.Uf;
	}
}
