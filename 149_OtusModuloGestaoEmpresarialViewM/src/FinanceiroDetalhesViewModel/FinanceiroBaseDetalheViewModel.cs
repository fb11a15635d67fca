/*
 * Base class for the financial detail view models. It holds the date range and the two filter
 * lists, sets their starting values in ProjectedAsViewModel and releases them in Dispose.
 * Subclasses call base.ProjectedAsViewModel first, then add their own date-filter options to the
 * FiltrosDataHora list it creates. The two abstract flags report whether the active/inactive and
 * paging filters apply to each subclass.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoEmpresarial.ViewModels.DetalhesViewModel;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.FinanceiroDetalhesViewModel
{
    public abstract class FinanceiroBaseDetalheViewModel<TDto> : BaseDetalheViewModel<TDto> where TDto : class
    {
        protected FinanceiroBaseDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService) : base (impressaoRelatorioService)
        {
        }

        public DateTime DataHoraInicial
        {
            get { return GetProperty(() => DataHoraInicial); }
            set { SetProperty(() => DataHoraInicial, value); }
        }

        public DateTime DataHoraFinal
        {
            get { return GetProperty(() => DataHoraFinal); }
            set { SetProperty(() => DataHoraFinal, value); }
        }

        public Lista<KeyValuePair<string, FiltroDataHoraFinanceiro>> FiltrosDataHora
        {
            get { return GetProperty(() => FiltrosDataHora); }
            set { SetProperty(() => FiltrosDataHora, value); }
        }

        public Lista<KeyValuePair<string, FiltroAtivoInativo>> FiltrosAtivoInativo
        {
            get { return GetProperty(() => FiltrosAtivoInativo); }
            set { SetProperty(() => FiltrosAtivoInativo, value); }
        }

        public abstract bool MostrarFiltroAtivoInativo { get; }

        public abstract bool MostrarFiltroPaginacao { get; }

        public override void ProjectedAsViewModel()
        {
            // The default range runs from midnight today to the current moment: called at 14:30,
            // it covers 00:00 to 14:30 of the same day.
            DataHoraInicial = DateTime.Now.Date;
            DataHoraFinal = DateTime.Now;

            // Created empty here, because each subclass adds only the date options it supports
            // after this method returns.
            FiltrosDataHora = new Lista<KeyValuePair<string, FiltroDataHoraFinanceiro>>();

            FiltrosAtivoInativo = new Lista<KeyValuePair<string, FiltroAtivoInativo>>();
            // Filled with the pairs HelperEnum.ObterParDeValores returns for FiltroAtivoInativo;
            // the paged searches later read the chosen value through ItemSelecionado.
            FiltrosAtivoInativo.Adicionar(HelperEnum.ObterParDeValores<FiltroAtivoInativo>());
            FiltrosAtivoInativo.PosicionarNoPrimeiro();
        }

        public override void Dispose()
        {
            // The null-conditional calls let Dispose proceed when either list is already null, and
            // both lists are released before base.Dispose runs.
            FiltrosAtivoInativo?.Dispose();
            FiltrosAtivoInativo = null;

            FiltrosDataHora?.Dispose();
            FiltrosDataHora = null;
            base.Dispose();
        }
    }
}
