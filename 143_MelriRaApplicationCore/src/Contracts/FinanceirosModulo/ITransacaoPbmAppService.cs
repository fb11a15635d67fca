/*
 * Declares queries over a DateTime range filtered by TipoPbm. Pesquisar scopes by
 * IUsuarioIdentity, while ObterRelatorioTransacoesPbm takes an idEmpresa string instead.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Financeiros.TransacoesPbm;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
	public interface ITransacaoPbmAppService
	{
		Task<IEnumerable<TransacaoPbmDto>> Pesquisar(DateTime dataInicial, DateTime dataFinal, TipoPbm tipoPbm, IUsuarioIdentity usuarioIdentity);
		Task<IEnumerable<TransacaoPbmDto>> ObterRelatorioTransacoesPbm(DateTime dataInicial, DateTime dataFinal, TipoPbm tipoPbm, string idEmpresa);
	}
}
