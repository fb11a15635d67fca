/*
 * Request message types that carry either IAbastecimento items or a company and bico identifier
 * pair. Each constructor stores its arguments directly, with no null checks, so a request holds
 * the same enumerable instance the caller passed in.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
	public class RemoverQuebraContinuidadeEncerranteRequest
	{
		public RemoverQuebraContinuidadeEncerranteRequest(string idEmpresa, string idBico)
		{
			IdEmpresa = idEmpresa;
			IdBico = idBico;
		}

		/// <summary>
		/// Protected setters let derived classes change these values after construction; other code
		/// can only read them.
		/// </summary>
		public string IdEmpresa { get; protected set; }
		public string IdBico { get; protected set; }
	}

	public class RemoverAbastecimentosRequest
	{
		public IEnumerable<IAbastecimento> Abastecimentos { get; }

		public RemoverAbastecimentosRequest(IEnumerable<IAbastecimento> abastecimentos)
		{
			Abastecimentos = abastecimentos;
		}
	}

	public class AdicionarAbastecimentosRequest
	{
		public IEnumerable<IAbastecimento> Abastecimentos { get; }
		public string IdEmpresa { get; }

		public AdicionarAbastecimentosRequest(IEnumerable<IAbastecimento> abastecimentos, string idEmpresa)
		{
			Abastecimentos = abastecimentos;
			IdEmpresa = idEmpresa;
		}
	}
}
