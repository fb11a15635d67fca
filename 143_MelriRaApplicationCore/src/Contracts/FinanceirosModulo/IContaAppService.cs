/*
 * Declares the application contract for ContaDto by combining the generic CRUD, add, update,
 * active/inactive search and reference interfaces, then adding account queries and a counter
 * lookup keyed by contaReferencia.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
	public interface IContaAppService :
		ICrudAppService<ContaDto>,
		IAdicionarAppService<ContaDto>,
		IAtualizarAppService<ContaDto>,
		IPesquisaAtivosAppService,
		IPesquisaInativosAppService,
		IReferenciaAtualizarAppService<ContaDto>,
		IReferenciaAppService<ContaDto>
	{
		Task<IEnumerable<ContaDto>> ObterContasBoleto();
		IEnumerable<ContaDto> ObterContas();
		/// <summary>
		/// Both overloads take the consolidado flag. This one scopes by the caller's
		/// IUsuarioIdentity, and the next takes an explicit idEmpresa string instead.
		/// </summary>
		IEnumerable<ContaDto> ObterContasComSaldo(bool consolidado, IUsuarioIdentity usuarioIdentity);
		IEnumerable<ContaDto> ObterContasComSaldo(bool consolidado, string idEmpresa);
		long ObterContadorAtualNossoNumero(string contaReferencia);
	}
}
