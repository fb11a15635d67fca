/*
 * Record screen view model that loads the entry PIS/COFINS relation from the remote module
 * service, wraps it in a form, and saves it back on command. OnParametroInformado builds
 * Formulario only once. Gravar converts the form back to a DTO and sends it through the service
 * channel. On success it closes the view on the main thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Entradas.RelacoesPisCofinsEntrada;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.RelacoesPisCofinsEntrada.ViewModels
{
    public class RelacaoPisCofinsEntradaFichaViewModel : FichaBase<RelacaoPisCofinsEntradaDto, RelacaoPisCofinsEntradaViewModel>
    {

        public RelacaoPisCofinsEntradaFichaViewModel()
            : base("Relação de CST PIS/COFINS de entrada através do XML")
        {
            GravarCommand = new AsyncCommand(Gravar);
        }

        private async Task Gravar()
        {
            // Assumes Formulario is the RelacaoPisCofinsEntradaFormulario built in
            // OnParametroInformado, because only that type offers the conversion back to the DTO.
            var dto = ((RelacaoPisCofinsEntradaFormulario) Formulario).ToDto<RelacaoPisCofinsEntradaDto>();

            await DadosSistema.GetService()
                .Canal((IRelacaoPisCofinsEntradaModuleService service) => service.SalvarAsync(dto))
                .ContinueWith((task) =>
                {
                    // A failed save only reports the error, and the view stays open with its
                    // current data.
                    if (task.IsFaulted)
                    {
                        task.Exception.ShowLastException();
                    }
                    else
                    {
                        // The continuation may run off the UI thread, so the close is marshalled
                        // through ThreadPrincipal. Confirmation is disabled first so FecharView
                        // does not ask before closing a record that was just saved.
                        ThreadPrincipal
                            .Executar(() =>
                            {
                                DisableConfirmOnClose();
                                FecharView();
                            });
                    }
                });
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                // The guard keeps a form that is already being edited when the view is navigated
                // to again, so only the first navigation fetches data.
                if (Formulario.IsNull())
                {
                    var relacoesPisCofinsEntrada =
                            DadosSistema.GetService().Canal((IRelacaoPisCofinsEntradaModuleService service) =>
                                service.ObterRelacaoPisCofinsEntrada());

                    Formulario = new RelacaoPisCofinsEntradaFormulario(relacoesPisCofinsEntrada);
                }
            }
            catch (Exception ex)
            {
                // Any load failure is reported and the view is closed, since without a form there
                // is nothing to edit or save.
                ex.ShowLastException();
                FecharView();
            }
        }

        public ICommand GravarCommand { get; set; }
    }
}
