/*
 * Declares the MovimentoContaDto service, combining Empresa-scoped add and update with the plain
 * reference interfaces. It adds balance queries over a DateTime range, bulk saving of statement
 * movements, a lookup by documento, contaReferencia, identity and data, EstornarLancamento,
 * attachment queries, and the Conciliar and Desconciliar pair.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
	public interface IMovimentoContaAppService :
		IAdicionarEmpresaAppService<MovimentoContaDto>,
		IAtualizarEmpresaAppService<MovimentoContaDto>,
		IReferenciaAppService<MovimentoContaDto>,
		IReferenciaAtualizarAppService<MovimentoContaDto>
	{
		/// <summary>
		/// ObterSaldo and ObterSaldoConsolidado have identical parameter lists and return types and
		/// differ only in name.
		/// </summary>
		Task<IEnumerable<ContaMovimentacaoDto>> ObterSaldo(System.DateTime dataInicial, System.DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
		Task<IEnumerable<ContaMovimentacaoDto>> ObterSaldoConsolidado(System.DateTime dataInicial, System.DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
		/// <summary>
		/// Takes and returns a sequence of MovimentoContaDto, so a whole statement is saved in one
		/// call.
		/// </summary>
		Task<IEnumerable<MovimentoContaDto>> SalvarMovimentosContaExtrato(IEnumerable<MovimentoContaDto> movimentosConta, IUsuarioIdentity usuarioIdentity);
		Task<MovimentoContaDto> ObterPorDocumentoContaReferenciaData(string documento, string contaReferencia, decimal identity, System.DateTime data, IUsuarioIdentity usuarioIdentity);
		void EstornarLancamento(string id, IUsuarioIdentity usuarioIdentity);
		Task<IEnumerable<AnexoMovimentoContaDto>> ObterImagens(string movimentoReferencia);
		Task<IEnumerable<AnexoMovimentoContaDto>> ObterArquivos(string movimentoReferencia);
		/// <summary>
		/// Conciliar and Desconciliar mirror each other, and observacao is optional with a default
		/// of null.
		/// </summary>
		void Conciliar(string id, IUsuarioIdentity usuarioIdentity, string observacao = null);
		void Desconciliar(string id, IUsuarioIdentity usuarioIdentity, string observacao = null);
	}
}
