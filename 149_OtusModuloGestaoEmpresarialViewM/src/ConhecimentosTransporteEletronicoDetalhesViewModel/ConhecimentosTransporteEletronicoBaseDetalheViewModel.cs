/*
 * Adds a date-time range and a list of date-time filter choices to the shared detail view model,
 * for CT-e searches to read. ProjectedAsViewModel fills in their defaults. Dispose releases the
 * filter list before the base class disposes the result list.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoEmpresarial.ViewModels.DetalhesViewModel;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.ConhecimentosTransporteEletronicoDetalhesViewModel
{
    public abstract class ConhecimentosTransporteEletronicoBaseDetalheViewModel<TDto> : BaseDetalheViewModel<TDto> where TDto : class
    {
        protected ConhecimentosTransporteEletronicoBaseDetalheViewModel()
        {
        }

        protected ConhecimentosTransporteEletronicoBaseDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {
        }

        #region Propriedades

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

        public Lista<KeyValuePair<string, FiltroDataHoraMovimentacao>> FiltrosDataHora
        {
            get { return GetProperty(() => FiltrosDataHora); }
            set { SetProperty(() => FiltrosDataHora, value); }
        }

        #endregion Propriedades

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            // The default range is today so far: the start is midnight of the current day and the
            // end is the current moment, so a search run without edits covers only today.
            DataHoraInicial = DateTime.Now.Date;
            DataHoraFinal = DateTime.Now;

            // Builds the filter list from the name/value pairs HelperEnum yields for
            // FiltroDataHoraMovimentacao, then selects the first entry so the view opens with a
            // choice already made.
            FiltrosDataHora = new Lista<KeyValuePair<string, FiltroDataHoraMovimentacao>>();
            FiltrosDataHora.Adicionar(HelperEnum.ObterParDeValores<FiltroDataHoraMovimentacao>());
            FiltrosDataHora.PosicionarNoPrimeiro();
        }

        public override void Dispose()
        {
            FiltrosDataHora?.Dispose();
            FiltrosDataHora = null;

            base.Dispose();
        }

        #endregion Métodos
    }
}
