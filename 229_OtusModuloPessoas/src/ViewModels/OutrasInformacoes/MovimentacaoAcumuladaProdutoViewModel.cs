/*
 * Shows a person's accumulated movement totals per product as a tab with a printable grid. Unlike
 * the tabs that search by period, it has no date range and no search command. The list is copied
 * from the PessoaOutrasInformacoesDto model when ProjectedAsViewModel is called. The separate
 * PessoaDto is used only for the report subtitle.
 */
namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.ViewModels;
    using System.Collections.Generic;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    /// <summary>
    /// Movimentacaoacumulada por produto;
    /// </summary>
    public class MovimentacaoAcumuladaProdutoViewModel : ViewModelBase<PessoaOutrasInformacoesDto>,
                                                         IViewModelInformacaoAba,
                                                         IViewModelImprimirGrid
    {
        /// <summary>
        /// Pessoa;
        /// </summary>
        private readonly PessoaDto _pessoaDto;

        /// <summary>
        /// Initializes a new instance of the <see cref="MovimentacaoAcumuladaProdutoViewModel"/> class.
        /// </summary>
        /// <param name="dto">O dto.</param>
        /// <param name="pessoaDto">A pessoa.</param>
        public MovimentacaoAcumuladaProdutoViewModel(PessoaOutrasInformacoesDto dto, PessoaDto pessoaDto)
            : base(dto)
        {
            // Stored only for SubTituloRelatorio and never null-checked, so a null pessoaDto fails
            // only when the subtitle is read.
            _pessoaDto = pessoaDto;
        }

        /// <summary>
        /// Gets or sets os itens acumulados por produto;
        /// </summary>
        public IEnumerable<HistoricoAcumuladoProdutoDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Realiza o mapeamento do model para a viewmodel.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // Assigns the model's collection as it is, with no filtering or copying; calling this
            // again reassigns it from the model.
            Itens = Model.HistoricoAcumuladoProduto;
        }

        public string Titulo
        {
            get
            {
                return "Produtos";
            }
        }

        public string SubTitulo
        {
            get
            {
                return "Movimentações acumuladas";
            }
        }

        /// <summary>
        /// Fixed tag that identifies this tab's grid through IViewModelImprimirGrid.
        /// </summary>
        public string TagProperty
        {
            get
            {
                return "AcumuladoProdutosGridControl";
            }
        }

        public string TituloRelatorio
        {
            get
            {
                return "Movimentações acumuladas por produto";
            }
        }

        /// <summary>
        /// The period-based tabs build their subtitle from the date range, but with no dates here
        /// it shows the person's ToText.
        /// </summary>
        public string SubTituloRelatorio
        {
            get { return _pessoaDto.ToText; }
        }

        /// <summary>
        /// Returns false, so printing is not in portrait orientation, the same as the other tabs.
        /// </summary>
        public bool Retrato
        {
            get
            {
                return false;
            }
        }
    }
}
