namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    using Otus.Infraestrutura.Interfaces;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    /// <summary>
    /// Viewmodel para o historico de movimentação da pessoa.
    /// </summary>
    public class HistoricoMovimentacaoViewModel : OutrasInformacoesViewModelBase<HistoricoMovimentacaoPessoaDto>,
                                                  IViewModelInformacaoAba,
                                                  IViewModelImprimirGrid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HistoricoMovimentacaoViewModel"/> class.
        /// </summary>
        /// <param name="dto">O dto.</param>
        /// <param name="service">O service.</param>
        public HistoricoMovimentacaoViewModel(PessoaDto dto, IWService service)
            : base(dto, service)
        {
        }

        /// <summary>
        /// Queries every movement of this person in the chosen range, with no seller or technician
        /// filter.
        /// </summary>
        protected override Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ExecutarPesquisa()
        {
            // Model.Id and both dates are read when the call is made, so a later date edit needs a
            // new search.
            return Service.Canal((IPessoaOutrasInformacoesModuleService service) => service.ObterHistoricosMovimentacaoPessoa(Model.Id, DataInicial, DataFinal));
        }
        /// <summary>
        /// Gets o titulo da aba no tab control.
        /// </summary>
        public string Titulo
        {
            get
            {
                // Tab header text shown in the tab control.
                return "Movimentações";
            }
        }

        /// <summary>
        /// Gets o titulo da Information;
        /// </summary>
        public string SubTitulo
        {
            get
            {
                return "Histórico de lançamentos";
            }
        }

        /// <summary>
        /// Gets the tag property.
        /// </summary>
        public string TagProperty
        {
            get
            {
                // Tag that links this view model to its grid in the view, so it must match the
                // grid's Tag there.
                return "PessoaHistoricoMovimentacaoGridControl";
            }
        }

        /// <summary>
        /// Gets the Titulo do relatorio;
        /// </summary>
        public string TituloRelatorio
        {
            get
            {
                // Report title with the person's text, so each printout names whom it belongs to.
                return string.Format("Histórico das movimentações - {0}", Model.ToText);
            }
        }

        /// <summary>
        /// Gets a value indicating whether portrait.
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
