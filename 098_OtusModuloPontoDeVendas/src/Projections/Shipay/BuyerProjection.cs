/*
 * Maps a local consumer to a Shipay buyer, or null when there is none, with a digits-only document
 * and the name split at its first space.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Orders;
using Otus.Modulo.PontoDeVendas.Aggregates;

namespace Otus.Modulo.PontoDeVendas.Projections.Shipay
{
	public static class BuyerProjection
	{
		public static Buyer Morfar(this ConsumidorLocal consumidorLocal)
		{
			if (!consumidorLocal.IsNotNull())
				return null;

			return Buyer
						.Criar()
						.Comcpf(consumidorLocal.Documento?.ApenasNumeros())
						.Comemail(consumidorLocal.Pessoa?.Carteira?.EmailPrincipal?.Endereco)
						.Comfirst_name(PrimeiroNome(consumidorLocal.Nome))
						.Comlast_name(Sobrenome(consumidorLocal.Nome))
						.Comphone(consumidorLocal.Pessoa?.Carteira?.TelefonePrincipal?.Numero);
		}

		private static string PrimeiroNome(string nome)
		{
			return nome?.Trim().Split(' ')[0] ?? null;
		}

		/// <summary>
		/// Returns the rest after the first space, trimmed, so 'Ana Maria Souza' gives 'Maria
		/// Souza'; a one-word name gives null.
		/// </summary>
		private static string Sobrenome(string nome)
		{
			var nomeTrim = nome?.Trim();
			int pos = nomeTrim?.IndexOf(' ') ?? -1;
			return pos >= 0
				? nomeTrim.Substring(pos + 1).Trim()
				: null;
		}

	}
}
