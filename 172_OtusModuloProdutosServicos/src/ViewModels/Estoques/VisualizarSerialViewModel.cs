/*
 * Shows a product's serial numbers as an information tab. On projection it copies the serial list
 * from the product's stock when that stock is typed as serial stock.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Validations;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public class VisualizarSerialViewModel : ViewModelBase<ProdutoServicoEmpresaDto>, IViewModelInformacaoAba
    {
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;

        #region Construtores
        public VisualizarSerialViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
            : base(produtoServicoEmpresaDto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }
        #endregion

        public override void ProjectedAsViewModel()
        {
            // The action receives the stock as EstoqueSerialDto. If the action does not run,
            // Seriais keeps its previous value, which is null on a new instance.
            _produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.ToDo<EstoqueSerialDto>(x =>
            {
                Seriais = x.Seriais;
            });
        }

        public IEnumerable<SerialDto> Seriais { get; set; }

        /// <summary>
        /// There is no input to check, so the tab always reports itself valid.
        /// </summary>
        public override bool Valido { get { return true; } }
        public string Titulo { get { return "SERIAIS"; } }
        public string SubTitulo { get { return "Seriais do produto"; } }
    }
}
