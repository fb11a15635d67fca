/*
 * Base for label data sources. Setting QuantidadeEtiquetas clears DadosRelatorio and refills it on
 * a background task, adding this same object once per label, so a report over the list prints the
 * same data that many times. A loader message shows during filling and is hidden on the
 * synchronization context captured when the change handler ran.
 */
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Xpf.Core;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public class DadoBase : ViewModelValidationBase, IDado
    {
        public DadoBase(long quantidadeEtiquetas)
        {
            DadosRelatorio = new Lista<IDado>();
            QuantidadeEtiquetas = quantidadeEtiquetas;
        }

        public Lista<IDado> DadosRelatorio { get; protected set; }

        public long QuantidadeEtiquetas
        {
            get { return GetProperty(() => QuantidadeEtiquetas); }
            set { SetProperty(() => QuantidadeEtiquetas, value, OnQuantidadeEtiquetasChanged); }
        }

        private void OnQuantidadeEtiquetasChanged()
        {
            DadosRelatorio.Limpar();
            // A zero or negative quantity leaves the list empty and shows no loader.
            if (QuantidadeEtiquetas <= 0) return;
            LoaderProcessoService.MostrarLoader("Gerando etiqueta(s)...");
            Task.Factory.StartNew(() =>
            {
                // For example, a quantity of 3 adds the same reference three times.
                for (int i = 1; i <= QuantidadeEtiquetas; i++)
                {
                    DadosRelatorio.Adicionar(this);
                    DispatcherHelper.DoEvents();
                }
            }).ContinueWith(_ =>
            {
                LoaderProcessoService.EsconderLoader();
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Method form of the setter, so the same change handler runs.
        /// </summary>
        public void SetarQuantidadeEtiquetas(long quantidadeEtiquetas)
        {
            QuantidadeEtiquetas = quantidadeEtiquetas;
        }
    }
}
