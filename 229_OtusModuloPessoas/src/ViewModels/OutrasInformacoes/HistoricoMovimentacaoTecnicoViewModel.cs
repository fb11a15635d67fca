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
    /// Viewmodel para o historico de movimentação do técnico.
    /// </summary>
    public class HistoricoMovimentacaoTecnicoViewModel : OutrasInformacoesViewModelBase<HistoricoMovimentacaoVendedorTecnicoDto>,
                                                  IViewModelInformacaoAba,
                                                  IViewModelImprimirGrid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HistoricoMovimentacaoTecnicoViewModel"/> class.
        /// </summary>
        /// <param name="dto">O dto.</param>
        /// <param name="service">O service.</param>
        public HistoricoMovimentacaoTecnicoViewModel(PessoaDto dto, IWService service)
            : base(dto, service)
        {
        }

        /// <summary>
        /// Método que chama a pesquisa por periodo;
        /// </summary>
        /// <returns>As movimentações do técnico.</returns>
        protected override Task<IEnumerable<HistoricoMovimentacaoVendedorTecnicoDto>> ExecutarPesquisa()
        {
            // Queries the technician movements of this person for the chosen range; the result
            // type is shared with the seller tab.
            return Service.Canal((IPessoaOutrasInformacoesModuleService service) => service.ObterHistoricosMovimentacaoTecnico(Model.Id, DataInicial, DataFinal));
        }

        /// <summary>
        /// Gets o titulo da aba no tab control.
        /// </summary>
        public string Titulo
        {
            get
            {
                // Tab header text shown in the tab control.
                return "Saídas Técnico";
            }
        }

        /// <summary>
        /// Gets o titulo da Information;
        /// </summary>
        public string SubTitulo
        {
            get
            {
                return "Movimentações do técnico";
            }
        }

        /// <summary>
        /// Built from SubTitulo, so renaming the subtitle also changes the printed title, e.g.
        /// "Movimentações do técnico - " plus the person's text.
        /// </summary>
        public string TituloRelatorio
        {
            get
            {
                return string.Format("{0} - {1}", SubTitulo, Model.ToText);
            }
        }

        /// <summary>
        /// Gets the tag property.
        /// </summary>
        public string TagProperty
        {
            get
            {
                // Same grid tag as the seller tab, since both tabs show the same row type in the
                // same grid layout.
                return "HistoricoVendedorTecnicoGridControl";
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
