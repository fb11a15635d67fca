namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    using Otus.Infraestrutura.Interfaces;
    using System.Collections.Generic;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    /// <summary>
    /// Viewmodel de <see cref="IPagamentoModuleService" />.
    /// </summary>
    public class PagarViewModel : PesquisaParcelasViewModel<IPagamentoModuleService, PagamentoDto>,
                                  IViewModelInformacaoAba,
                                  IViewModelImprimirGrid
    {
        /// <summary>
        /// Sessão.
        /// </summary>
        private readonly ISessao _sessao;

        /// <summary>
        /// Initializes a new instance of the <see cref="PagarViewModel" /> class.
        /// </summary>
        /// <param name="dto">O Dto.</param>
        /// <param name="service">O Service.</param>
        /// <param name="navegarFichaQuitar">Delegado para quitar parcelas;</param>
        /// <param name="sessao">A sessão.</param>
        /// <param name="navigation">Gerenciador de navegação.</param>
        public PagarViewModel(PessoaDto dto, IWService service, System.Action<string, IEnumerable<PagamentoRecebimentoDto>> navegarFichaQuitar, ISessao sessao, NavigationBase navigation)
            : base(dto, service, navegarFichaQuitar, navigation)
        {
            // Kept so the permission getters are evaluated against this session on each read.
            _sessao = sessao;
        }

        /// <summary>
        /// Gets o titulo.
        /// </summary>
        public string Titulo
        {
            // Tab header text shown in the tab control.
            get { return "Pagar"; }
        }

        /// <summary>
        /// Gets o subtitulo.
        /// </summary>
        public string SubTitulo
        {
            get { return "Lançamentos contas a pagar"; }
        }

        /// <summary>
        /// Gets the view name informada a view a quitar;
        /// </summary>
        protected override string ViewFichaQuitar
        {
            get
            {
                // Name of the view opened to settle instalments; it must match a registered view
                // name.
                return "QuitacaoPagamentoFichaView";
            }
        }

        /// <summary>
        /// Gets the view informada a view a navegar para visualizar a movimentação.
        /// </summary>
        protected override string ViewFichaMovimentacao
        {
            get
            {
                // Name of the view opened to see the movement behind a payable, which is an entry
                // movement.
                return "MovimentacaoEntradaListaView";
            }
        }

        /// <summary>
        /// Gets a value indicating whether permissão quitar/renegociação;
        /// </summary>
        protected override bool PermissaoQuitar
        {
            get
            {
                // Settling or renegotiating requires the permit-settle right on the payment
                // module; the check runs on every read, not once.
                return _sessao.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.Pagamento, MelriRa.Infrastructure.Crosscutting.Right.PermitirQuitar>();
            }
        }

        /// <summary>
        /// Gets a value indicating whether navegação pela movimentação retorno;
        /// </summary>
        protected override bool PermissaoNavegarMovimentacao
        {
            get
            {
                // Opening the movement requires the view right on the entry-movement module, which
                // is a different module from the one checked for settling.
                return _sessao.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.MovimentacaoEntrada, MelriRa.Infrastructure.Crosscutting.Right.Visualizar>();
            }
        }

        /// <summary>
        /// Gets o titulo do relatório.
        /// </summary>
        public string TituloRelatorio
        {
            get
            {
                // Built from SubTitulo, so renaming the subtitle also changes the printed title,
                // e.g. "Lançamentos contas a pagar - " plus the person's text.
                return string.Format("{0} - {1}", SubTitulo, Model.ToText);
            }
        }

        /// <summary>
        /// Gets a tagproperty da grid.
        /// </summary>
        public string TagProperty
        {
            // Tag that links this view model to its grid in the view, so it must match the grid's
            // Tag there.
            get { return "PagarGridControl"; }
        }

        /// <summary>
        /// Gets a value indicando orientacao, retrato;
        /// </summary>
        public bool Retrato
        {
            get
            {
                // False means the grid is printed in landscape.
                return false;
            }
        }
    }
}
