/*
 * Main view model for container control, holding one product DTO in a bindable property and
 * supplying the list and sheet titles.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.ControleVasilhames
{
    public class ControleVasilhamesViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>, IViewModelPrincipal
    {
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresaDto
        {
            get { return GetProperty(() => ProdutoServicoEmpresaDto); }
            set { SetProperty(() => ProdutoServicoEmpresaDto, value); }
        }

        public IFormulario CriarFormulario()
        {
            // Always throws NotSupportedException; the sheet view model names
            // ControleVasilhamesFormulario as the form type for this screen.
            throw new NotSupportedException();
        }

        public override void ProjectedAsViewModel()
        {
        }

        public ControleVasilhamesViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
            : base(produtoServicoEmpresaDto)
        {
            ProdutoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        public ControleVasilhamesViewModel()
        {
            // Uses the ProdutoServicoEmpresaDtoNull object so the property is not null when no
            // product is supplied.
            ProdutoServicoEmpresaDto = new ProdutoServicoEmpresaDtoNull();
        }

        public string ToTituloLista()
        {
            return "Controle de vasilhame";
        }

        public string ToTituloFicha()
        {
            // For a description "X" this returns "Controle do vasilhame: X"; ProdutoServico must
            // be set on the DTO.
            return "Controle do vasilhame: " + ProdutoServicoEmpresaDto.ProdutoServico.Descricao;
        }
    }
}
