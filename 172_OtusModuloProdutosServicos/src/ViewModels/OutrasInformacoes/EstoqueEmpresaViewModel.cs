/*
 * Wraps a product's list of stock per company for an information tab and for a portrait report.
 * ProjectedAsViewModel copies the model into EstoquesEmpresa. Both Total and ObterRelatorio read
 * that property, so it must run before either is used.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using DevExpress.XtraReports.UI;
    using Infraestrutura.Interfaces;
    using Infraestrutura.ViewModels;

    #region EstoquesEmpresaViewModel

    public class EstoqueEmpresaViewModel : ViewModelBase<IEnumerable<EstoqueEmpresaDto>>,
        IViewModelInformacaoAba,
        IViewModelItemImprimirRelatorio
    {
        #region Construtor

        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;
        public EstoqueEmpresaViewModel(IEnumerable<EstoqueEmpresaDto> dto, ProdutoServicoEmpresaDto produtoServicoEmpresaDto) : base(dto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        #endregion

        #region Propriedades

        public IEnumerable<EstoqueEmpresaDto> EstoquesEmpresa
        {
            get
            {
                return GetProperty(() => EstoquesEmpresa);
            }
            set
            {
                SetProperty(() => EstoquesEmpresa, value);
            }
        }

        /// <summary>
        /// Adds up QuantidadeSaldo over every entry. For example, balances of 5 and 7.5 give 12.5,
        /// and an empty list gives 0.
        /// </summary>
        public decimal Total => EstoquesEmpresa.Sum(x => x.Estoque.QuantidadeSaldo);

        #endregion

        #region DtoProjectedAsViewModel		

        public override void ProjectedAsViewModel()
        {
            EstoquesEmpresa = Model;
        }

        public string Titulo => "Estoques empresa";

        public string SubTitulo => "Quantidades por empresa";

        #endregion

        #region IViewModelItemImprimirRelatorio

        public string TituloRelatorio => Titulo;

        /// <summary>
        /// The report subtitle comes from the product DTO passed to the constructor, not from the
        /// stock list.
        /// </summary>
        public string SubTituloRelatorio => _produtoServicoEmpresaDto.ToText;

        /// <summary>
        /// Builds the report on a separate task from the current EstoquesEmpresa, so the list shown
        /// in the tab and the printed list are the same.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            return await Task.Factory.StartNew(() => Reports.EstoquesEmpresa.Criar()
                    .ComDto(EstoquesEmpresa)
                    .Build());
        }

        public bool Retrato => true;

        #endregion
    }

    #endregion
}
