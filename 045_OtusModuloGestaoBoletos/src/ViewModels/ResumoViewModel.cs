/*
 * View model for the summary screen. Navigation parameters supply a title and a list of summary
 * items, and the print command turns that list into a report shown in a preview dialog. Printing
 * is enabled only while the list holds at least one item.
 */
using System.Linq;
using System.Windows.Input;
using System.Linq.Expressions;
using System.Collections.Generic;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Modulo.GestaoBoletos.Reports;
using Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel;
using Prism.Regions;
using static Otus.Infraestrutura.Models.LoaderProcessoService;

namespace Otus.Modulo.GestaoBoletos.ViewModels
{
    public class ResumoViewModel : NavigationBase
    {
        public ResumoViewModel() : base(string.Empty)
        {
            // Dispose removes this handler, so the base event stops referencing this instance.
            ParametroInformado += OnParametroInformado;
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
        }

        private void Imprimir()
        {
            try
            {
                // The finally block hides the loader whether the preview succeeds or throws.
                MostrarLoader("Imprimindo...");

                new Resumo(ListaResumo)
                    .Processar()
                    .ShowPreviewDialog();
            }
            catch (System.Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                EsconderLoader();
            }
        }

        private bool PodeImprimir()
        {
            // A null list gives null == true, which is false, so both a null list and an empty one
            // disable the command.
            return ListaResumo?.Any() == true;
        }

        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            Titulo = navigationParameters["descricao"] as string;

            // Only an IReadOnlyCollection is accepted; a value of any other type becomes null,
            // which leaves printing disabled.
            var dto =
                navigationParameters["dto"] as IReadOnlyCollection<ItemResumoViewModel>;

            ListaResumo = dto;
        }

        public IEnumerable<ItemResumoViewModel> ListaResumo
        {
            get { return GetProperty(() => ListaResumo); }
            set { SetProperty(() => ListaResumo, value); }
        }       
        public ICommand ImprimirCommand { get; set; }

        public override void Dispose()
        {
            ParametroInformado -= OnParametroInformado;

            base.Dispose();
        }
    }
}
