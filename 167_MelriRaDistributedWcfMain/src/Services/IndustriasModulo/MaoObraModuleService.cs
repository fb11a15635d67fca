/*
 * Exposes the MaoObra settings over WCF with one read and one save. Each awaits the application
 * service and passes it the injected IUsuarioIdentity.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto.Industrias.MaosObra;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]

	public class MaoObraModuleService : IMaoObraModuleService
	{
		private readonly IMaoObraAppService _maoObraAppService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public MaoObraModuleService(IMaoObraAppService maoObraAppService, IUsuarioIdentity usuarioIdentity)
		{
			_maoObraAppService = maoObraAppService;
			_usuarioIdentity = usuarioIdentity;
		}

		/// <summary>
		/// SalvarAsync returns a bare Task, so a caller learns only that the save completed. To see
		/// the stored values it must call ObterDtoAsync, and both calls demand only Visualizar.
		/// </summary>
		[Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)EModulos.CadastrosMaoObra, Direito = (int)EDireito.Visualizar)]
		public async Task SalvarAsync(MaoObraDto dto)
		{
			await _maoObraAppService.Salvar(dto, _usuarioIdentity);
		}

		[Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)EModulos.CadastrosMaoObra, Direito = (int)EDireito.Visualizar)]
		public async Task<MaoObraDto> ObterDtoAsync()
		{
			return await _maoObraAppService.Obter(_usuarioIdentity);
		}
	}
}
