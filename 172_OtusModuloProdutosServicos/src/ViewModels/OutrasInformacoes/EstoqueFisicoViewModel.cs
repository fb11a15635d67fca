/*
 * Wraps a product's physical stock quantities for an information tab and for a portrait report.
 * ProjectedAsViewModel copies the model into EstoquesFisicos. ObterRelatorio builds its report
 * from that property, so the projection must run before printing.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using DevExpress.XtraReports.UI;
    using Infraestrutura.Interfaces;
    using Infraestrutura.ViewModels;

    #region EstoqueFisicoViewModel

    public class EstoqueFisicoViewModel : ViewModelBase<IEnumerable<EstoqueFisicoQuantidadeDto>>,
        IViewModelInformacaoAba,
        IViewModelItemImprimirRelatorio
    {
        #region Construtor

        /// <summary>
        /// Kept only so that SubTituloRelatorio can show the product's ToText.
        /// </summary>
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;
        public EstoqueFisicoViewModel(IEnumerable<EstoqueFisicoQuantidadeDto> dto, ProdutoServicoEmpresaDto produtoServicoEmpresaDto) : base(dto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        #endregion

        #region Propriedades

        public IEnumerable<EstoqueFisicoQuantidadeDto> EstoquesFisicos
        {
            get
            {
                return GetProperty(() => EstoquesFisicos);
            }
            set
            {
                SetProperty(() => EstoquesFisicos, value);
            }
        }
        #endregion

        #region DtoProjectedAsViewModel		

        public override void ProjectedAsViewModel()
        {
            EstoquesFisicos = Model;
        }

        public string Titulo => "Estoques físicos";

        public string SubTitulo => "Quantidades";

        #endregion

        #region IViewModelItemImprimirRelatorio

        public string TituloRelatorio => Titulo;

        public string SubTituloRelatorio => _produtoServicoEmpresaDto.ToText;

        /// <summary>
        /// The report is built on a separate task from the current EstoquesFisicos, using the
        /// EstoquesFisicosQuantidade report builder.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            return await Task.Factory.StartNew(() => Reports.EstoquesFisicosQuantidade.Criar()
                    .ComDto(EstoquesFisicos)
                    .Build());
        }

        public bool Retrato => true;

        #endregion
    }

    #endregion
}
