/*
 * Supplies the "Receber" (receivables) tab for a segmentation type. It reuses the instalment
 * search and settlement flow of PesquisaParcelasViewModel, typed to IRecebimentoModuleService and
 * RecebimentoDto. It adds the tab titles, the view name used for settling, a permission check
 * through the session and the settings for printing the grid.
 */
using System;
using System.Collections.Generic;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TiposSegmentacao.ViewModels.OutrasInformacoes
{
    public class ReceberViewModel :
        PesquisaParcelasViewModel<IRecebimentoModuleService, RecebimentoDto>,
        IViewModelInformacaoAba,
        IViewModelImprimirGrid
    {
        private readonly ISessao _sessao;

        /// <summary>
        /// The dto, the service and the settlement navigation callback go straight to the base
        /// class; the session is kept only for the permission check.
        /// </summary>
        public ReceberViewModel(TipoSegmentacaoDto dto, IWService service, Action<string, IEnumerable<PagamentoRecebimentoDto>> navegarFichaQuitar, ISessao sessao) : base(dto, service, navegarFichaQuitar)
        {
            _sessao = sessao;
        }

        public string Titulo
        {
            get { return "Receber"; }
        }

        public string SubTitulo
        {
            get { return "Lançamentos contas a receber"; }
        }

        protected override string ViewFichaQuitar
        {
            // View name the base class uses when it opens the settlement screen for receivables.
            get { return "QuitacaoRecebimentoFichaView"; }
        }

        protected override bool PermissaoQuitar
        {
            // Asks the session on every read whether the user holds the PermitirQuitar right on
            // Recebimento, so the result is never cached.
            get { return _sessao.VerificarPermissao<Recebimento, MelriRa.Infrastructure.Crosscutting.Right.PermitirQuitar>(); }
        }

        public string TituloRelatorio
        {
            // The report title is the subtitle plus the model's text, for example "Lançamentos
            // contas a receber - " followed by Model.ToText.
            get { return string.Format("{0} - {1}", SubTitulo, Model.ToText); }
        }

        public string TagProperty
        {
            // Tag string that ties this view model to its grid control for printing.
            get { return "ReceberGridControl"; }
        }

        public bool Retrato
        {
            get { return false; }
        }
    }
}
