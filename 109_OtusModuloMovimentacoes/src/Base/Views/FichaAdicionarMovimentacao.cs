/*
 * Base for forms that create a movement. Persistir converts the form to a MovimentacaoDto and
 * sends it through the service's AdicionarAsync, returning the server's result. When navigation
 * carries a MovimentacaoDto, a view model is built from it and added to the parameters before the
 * base class processes them. An abandonment handler records a history entry with the Inutilizado
 * situation for numbered DAV documents.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Prism.Regions;
using System;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.Views
{
    public abstract class FichaAdicionarMovimentacao<TViewModel, TService> : FichaMovimentacaoBase<TViewModel, TService>
		where TViewModel : class, IViewModelMovimentacao, new()
		where TService : ICrudMovimentacaoService<MovimentacaoDto>
    {

        private void OnAbandonouAlteracoesEvent(object sender, EventArgs eventArgs)
        {
            // Nothing is recorded while the view is kept alive.
            if (KeepAlive)
                return;

            var dto = HelperObject.To<IFormularioEntity>(Formulario).ToDto<MovimentacaoDto>();
            // Only DAV documents with a non-zero Numero get the history entry.
            if (!dto.Dav || dto.Numero == 0)
                return;

            var situacao = SituacoesMovimentacao.ObterPorCodigo(new Inutilizado().Codigo);
            var historico = new HistoricoDto
            {
                MovimentacaoReferencia = dto.Id,
                SituacaoMovimentacao = SituacaoMovimentacaoProjection.ProjectedAsDto(situacao),
                Observacao = "Abandonado sem salvar alterações"
            };

            // The call is not awaited, so the handler returns before the server answers; failures
            // are only shown to the user in the continuation.
            DadosSistema
			.GetService()
			.Canal((IMovimentacaoSaidaModuleService service) => ((IMovimentacaoService<MovimentacaoBaseDto>)service).AdicionarHistoricoAsync(historico))
			.ContinueWith(task =>
			{
				if (task.IsFaulted)
					HelperException.ShowLastException(task.Exception, "", false, false);
			});
        }



        protected override async Task<MovimentacaoDto> Persistir(IFormularioEntity formulario)
		{
			var dto = formulario.ToDto<MovimentacaoDto>();
			var retorno = await Service.Canal(
				(TService service) => service.AdicionarAsync(dto)
			);
			return retorno;
		}


		protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
		{
			// Stored under the view model type's name; Activator picks the constructor that
			// accepts the DTO.
			if (navigationParameters["MovimentacaoDto"] is MovimentacaoDto movimentacaoDto)
				navigationParameters.Add(typeof(TViewModel).Name, Activator.CreateInstance(typeof(TViewModel), movimentacaoDto) as TViewModel);

			// Runs after the add so the base class already sees the new entry.
			base.OnParametroInformado(sender, navigationParameters);
		}
	}
}
