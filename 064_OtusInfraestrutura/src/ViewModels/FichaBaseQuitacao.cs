/*
 * Settles installments from a form. QuitarCommand is enabled while the form exists and is valid.
 * It converts the form to TDto, calls Quitar through the injected service's TService channel and
 * keeps the returned QuitadoDto. It then closes the view without the close confirmation, and the
 * returned navigation parameters carry the settled installments under "ParcelasQuitadas".
 * CriarFormulario builds the form and title from a TViewModel instance created with DtoAtualizado.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class FichaBaseQuitacao<TDto, TViewModel, TService, TDtoEspecifico> : FichaBase<TDto, TViewModel>
        where TDto : QuitacaoDto
        where TViewModel : class, new()
        where TService : IPagamentoRecebimentoQuitacaoService<TDtoEspecifico>
    {
        protected readonly IWService Service;
        protected QuitadoDto Quitado;

        protected FichaBaseQuitacao(IWService service) : base(string.Empty)
        {
            QuitarCommand = new DelegateCommand(QuitarParcela, PodeQuitarParcela);
            Service = service;
        }

        protected void QuitarParcela()
        {
            try
            {
                var dto = ((IFormularioEntity)Formulario).ToDto<TDto>();
                Quitado = Service.Canal<TService, QuitadoDto>(x => x.Quitar((QuitacaoDto)(object)dto));
                // Subscribed only after Quitar returns, so Quitado is already set when the handler
                // reads its installments.
                ParametroRetornado += OnParametroRetornado;
                DisableConfirmOnClose();
                FecharView();
            }
            catch (Exception e)
            {
                // Errors show only the exception message in the confirmation dialog, and the view
                // is not closed.
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        protected virtual void OnParametroRetornado(object sender, NavigationContext navigationContext)
        {
            navigationContext.Parameters.Add("ParcelasQuitadas", Quitado.Parcelas);
        }

        bool PodeQuitarParcela()
        {
            return Formulario != null && Formulario.Valido;
        }

        public ICommand QuitarCommand { get; set; }

        protected override void CriarFormulario()
        {
            // TViewModel needs a constructor taking the DTO and must implement
            // IViewModelPrincipal, or this throws at run time; the new() constraint ensures
            // neither.
            var viewModel = (IViewModelPrincipal)Activator.CreateInstance(typeof(TViewModel), DtoAtualizado);
            Titulo = viewModel.ToTituloFicha();
            Formulario = viewModel.CriarFormulario();
        }

        public override void Dispose()
        {
            ParametroRetornado -= OnParametroRetornado;
            QuitarCommand = null;
            base.Dispose();
        }
    }
}
