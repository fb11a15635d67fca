/*
 * Receivable-installments tab for one person. The generic base is parameterized with the
 * receivable service contract and RecebimentoDto. This class supplies the view names for settling
 * and for movement navigation, permission checks made against the session, and the labels used
 * when printing the grid. The form keeps this instance so that it can refresh its list after
 * installments are settled.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public class ReceberViewModel : PesquisaParcelasViewModel<IRecebimentoModuleService, RecebimentoDto>, IViewModelImprimirGrid
    {
        /// <summary>
        /// Used only by the two permission getters. Nothing is cached, so each read asks the
        /// session again.
        /// </summary>
        private readonly ISessao _sessao;

        public ReceberViewModel(PessoaDto dto, IWService service, Action<string, IEnumerable<PagamentoRecebimentoDto>> navegarFichaQuitar, ISessao sessao, NavigationBase navigation)
            : base(dto, service, navegarFichaQuitar, navigation)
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
            // View name handed to the base class when opening the settlement form for receivables.
            get { return "QuitacaoRecebimentoFichaView"; }
        }

        protected override string ViewFichaMovimentacao
        {
            // Receivables link to outbound movements. The permission check for this navigation
            // also targets MovimentacaoSaida, so the two should be kept in step.
            get { return "MovimentacaoSaidaListaView"; }
        }

        protected override bool PermissaoQuitar
        {
            // True only when the session grants PermitirQuitar on Recebimento.
            get { return _sessao.VerificarPermissao<Recebimento, PermitirQuitar>(); }
        }

        protected override bool PermissaoNavegarMovimentacao
        {
            // Requires Visualizar on MovimentacaoSaida, the same movement kind as
            // ViewFichaMovimentacao.
            get { return _sessao.VerificarPermissao<MovimentacaoSaida, Visualizar>(); }
        }

        public string TituloRelatorio
        {
            // Reuses SubTitulo: for Model.ToText "X" this yields "Lançamentos contas a receber -
            // X".
            get { return string.Format("{0} - {1}", SubTitulo, Model.ToText); }
        }

        public string TagProperty
        {
            get { return "ReceberGridControl"; }
        }

        public bool Retrato
        {
            // Always false for this grid.
            get { return false; }
        }
    }
}
