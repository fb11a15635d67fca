namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    using Otus.Infraestrutura.Interfaces;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Application.Main.Dto.Financeiros.Comissoes;

    /// <summary>
    /// ViewModel para Histórico de Comissão.
    /// </summary>
    public class HistoricoComissaoViewModel : OutrasInformacoesViewModelBase<ComissaoDto>,
                                              IViewModelInformacaoAba,
                                              IViewModelImprimirGrid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HistoricoComissaoViewModel"/> class.
        /// </summary>
        /// <param name="dto">O dto.</param>
        /// <param name="service">O service.</param>
        public HistoricoComissaoViewModel(PessoaDto dto, IWService service)
            : base(dto, service)
        {
        }

        /// <summary>
        /// Método que chama a pesquisa por periodo;
        /// </summary>
        /// <returns>As comissões.</returns>
        protected override Task<IEnumerable<ComissaoDto>> ExecutarPesquisa()
        {
            // Queries only the commissions of this person as seller, for the range set in the base
            // class; the base class hides the loader and shows any fault when the task ends.
            return Service.Canal((IPessoaOutrasInformacoesModuleService service) => service.ObterHistoricosComissaoVendedor(Model.Id, DataInicial, DataFinal));
        }

        /// <summary>
        /// Gets o titulo da aba no tab control.
        /// </summary>
        public string Titulo
        {
            get
            {
                // Tab header text; SubTitulo is shown under it and is not reused in this report
                // title.
                return "Comissões";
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
                return "HistoricoComissaoGridControl";
            }
        }

        /// <summary>
        /// Report title joins a fixed heading with the person's text, so each printout names whom
        /// it belongs to.
        /// </summary>
        public string TituloRelatorio
        {
            get
            {
                return string.Format("Histórico de comissões - {0}", Model.ToText);
            }
        }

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
