/*
 * Normalises a postal address at construction and resolves its IBGE city code, UF and BACEN
 * country code from the lists loaded into CidadeBase and PaisBase, so those lists must be filled
 * first.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public class EnderecoBase
	{
		public EnderecoBase(string cep, string endereco, string numero, string bairro, string cidade, string complemento, string pais, string uf)
		{
			// A UF of "EX" marks a foreign address; a missing CEP or number gets the fixed
			// fallback "99999999" or "s/n".
			Exterior = uf == "EX";
			Cep = cep.IsNotNullOrEmpty() ? cep : "99999999";
			Endereco = endereco;
			Numero = numero.IsNotNullOrEmpty() ? numero : "s/n";
			Bairro = bairro;
			Complemento = complemento;
			SetarCidade(cidade, uf);
			SetarPais(pais);
		}

		private void SetarCidade(string cidade, string uf)
		{
			// The lookup is skipped only when both values are null; a city with no match leaves
			// CidadeCodigoIbge at 0 and SiglaUf null.
			if (!cidade.IsNotNull() && !uf.IsNotNull())
			{
				return;
			}
			var cidadeEncontrada = CidadeBase.ObterCidadePorNomeEUf(cidade, uf);
			if (cidadeEncontrada.IsNull())
			{
				return;
			}

			CidadeCodigoIbge = cidadeEncontrada.CodCidade.ToInt();
			SiglaUf = cidadeEncontrada.Uf;
		}

		private void SetarPais(string pais)
		{
			// An unknown country gives code 0; an empty name resolves through PaisBase's default
			// entry.
			PaisCodigoBacen = (PaisBase.ObterPaisPorNome(pais)?.CodBacen ?? "0").ToInt();
		}

		public bool Exterior { get; }
		public string Cep { get; }
		public string Endereco { get; }
		public string Numero { get; }
		public string Bairro { get; }
		public int CidadeCodigoIbge { get; private set; }
		public string SiglaUf { get; private set; }
		public string Complemento { get; }
		public int PaisCodigoBacen { get; private set; }
	}
}
