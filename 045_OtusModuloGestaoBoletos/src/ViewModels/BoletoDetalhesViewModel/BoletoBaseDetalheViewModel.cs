/*
 * Base for the two boleto detail screens. It holds two filter lists, active/inactive and
 * anticipation status, both built from enum value pairs. ProjectedAsViewModel fills them and
 * selects their first entry, and Dispose releases them. Subclasses read each list's selected value
 * when they build a search, so they call base.ProjectedAsViewModel before searching.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoBoletos.ViewModels.DetalhesViewModel;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Infrastructure.Crosscutting.Contracts.Report;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel
{
    public abstract class BoletoBaseDetalheViewModel<TDto> : BaseDetalheViewModel<TDto> where TDto : class
    {
        protected BoletoBaseDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService)
            : base(impressaoRelatorioService)
        {
        }

        public Lista<KeyValuePair<string, FiltroAtivoInativo>> FiltrosAtivoInativo
        {
            get { return GetProperty(() => FiltrosAtivoInativo); }
            set { SetProperty(() => FiltrosAtivoInativo, value); }
        }

        public Lista<KeyValuePair<string, SituacaoAntecipacaoBoleto>> FiltrosSituacaoAntecipacaoBoleto
        {
            get { return GetProperty(() => FiltrosSituacaoAntecipacaoBoleto); }
            set { SetProperty(() => FiltrosSituacaoAntecipacaoBoleto, value); }
        }

        /// <summary>
        /// Selecting the first entry gives each list a selected item from the start, because the
        /// subclass searches read ItemSelecionado.Value without checking for null.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            FiltrosAtivoInativo = new Lista<KeyValuePair<string, FiltroAtivoInativo>>();
            FiltrosAtivoInativo.Adicionar(HelperEnum.ObterParDeValores<FiltroAtivoInativo>());
            FiltrosAtivoInativo.PosicionarNoPrimeiro();

            FiltrosSituacaoAntecipacaoBoleto = new Lista<KeyValuePair<string, SituacaoAntecipacaoBoleto>>();
            FiltrosSituacaoAntecipacaoBoleto.Adicionar(HelperEnum.ObterParDeValores<SituacaoAntecipacaoBoleto>());
            FiltrosSituacaoAntecipacaoBoleto.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Each list is disposed and set to null before the base class is disposed. The
        /// null-conditional calls let this run even if ProjectedAsViewModel was never called.
        /// </summary>
        public override void Dispose()
        {
            FiltrosAtivoInativo?.Dispose();
            FiltrosAtivoInativo = null;

            FiltrosSituacaoAntecipacaoBoleto?.Dispose();
            FiltrosSituacaoAntecipacaoBoleto = null;

            base.Dispose();
        }

        /// <summary>
        /// Subclasses return true when their search is paged (the settled-boletos view) and false
        /// when results arrive in one request.
        /// </summary>
        public abstract bool MostrarFiltroPaginacao { get; }
    }
}
