/*
 * Base for forms that edit an existing movement: it passes the "Edição: " title prefix to the
 * shared base and persists by converting the form to a MovimentacaoDto and sending it through the
 * service's AtualizarAsync.
 */
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using System.Threading.Tasks;

namespace Otus.Modulo.Movimentacoes.Base.Views
{
    public abstract class FichaAtualizarMovimentacao<TViewModel, TService> : FichaMovimentacaoBase<TViewModel, TService>
		where TViewModel : class, IViewModelMovimentacao, new()
		where TService : ICrudMovimentacaoService<MovimentacaoDto>
	{
		protected FichaAtualizarMovimentacao(IWService service, IAutenticacaoService autenticacaoService, INotificacao notificacao) : base("Edição: ", service, autenticacaoService, notificacao)
		{
		}

		/// <summary>
		/// Returns the DTO the server sends back, not the one that was submitted.
		/// </summary>
		protected override async Task<MovimentacaoDto> Persistir(IFormularioEntity formulario)
		{
			var movimentacaoDto = formulario.ToDto<MovimentacaoDto>();
			var retorno = await Service.Canal(
				(TService service) => service.AtualizarAsync(movimentacaoDto)
			);
			return retorno;
		}
	}
}
