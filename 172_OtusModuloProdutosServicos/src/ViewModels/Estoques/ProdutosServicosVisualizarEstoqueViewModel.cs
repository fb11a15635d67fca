/*
 * Main view model for the product stock view: it wraps one ProdutoServicoEmpresaDto and supplies
 * the list and sheet titles, while ProdutosServicosVisualizarEstoqueFormulario builds the tabs.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Utility.Extensions.Expression;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public class ProdutosServicosVisualizarEstoqueViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>, IViewModelPrincipal
    {
        public ProdutosServicosVisualizarEstoqueViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
            : base(produtoServicoEmpresaDto)
        {
            ProdutoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        public ProdutosServicosVisualizarEstoqueViewModel()
        {
            // Uses the null object ProdutoServicoEmpresaDtoNull, so this constructor never leaves
            // the property unset.
            ProdutoServicoEmpresaDto = new ProdutoServicoEmpresaDtoNull();
        }

        public override void ProjectedAsViewModel()
        {
        }

        public ProdutoServicoEmpresaDto ProdutoServicoEmpresaDto
        {
            // Stored through the base GetProperty/SetProperty pair, keyed by the property
            // expression, rather than in a field.
            get { return GetProperty(() => ProdutoServicoEmpresaDto); }
            set { SetProperty(() => ProdutoServicoEmpresaDto, value); }
        }

        public IFormulario CriarFormulario()
        {
            throw new NotImplementedException();
        }

        public string ToTituloLista()
        {
            return "Estoque";
        }

        public string ToTituloFicha()
        {
            // Example: a product described as Dipirona gives "Estoque de: Dipirona".
            return "Estoque de: " + ProdutoServicoEmpresaDto.ProdutoServico.Descricao;
        }
    }
}
