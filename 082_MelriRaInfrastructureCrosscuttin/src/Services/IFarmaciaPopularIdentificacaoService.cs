/*
 * Yields identification strings for the station and for a request built from prescription details.
 */
using System;
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Services
{
	public interface IFarmaciaPopularIdentificacaoService
	{
		String ObterIdentificacaoEstacao();
		String ObterIdentificacaoSolicitacao(String cnpj, String cpf, String crm, String ufCrm, DateTime dataEmissaoPrescricao);
	}
}
