/*
 * Main view model of the other-information form. It carries the other-information DTO, the
 * product/service company DTO that the form's tabs read, and a flag asking the form to open on the
 * stock tab.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public class ProdutosServicosOutrasInformacoesViewModel : ViewModelDtoBase<ProdutoServicoEmpresaOutrasInformacoesDto>, IViewModelPrincipal
    {
        public ProdutosServicosOutrasInformacoesViewModel(ProdutoServicoEmpresaOutrasInformacoesDto dto, ProdutoServicoEmpresaDto produtoServicoEmpresaDto, bool posicionarAbaEstoques=false) : base(dto)
        {
            ProdutoServicoEmpresaDto = produtoServicoEmpresaDto;
            PosicionarAbaEstoques = posicionarAbaEstoques;
        }

        public ProdutosServicosOutrasInformacoesViewModel()
        {
            // Starts with the null-object DTO instead of null, so readers of
            // ProdutoServicoEmpresaDto get an instance.
            ProdutoServicoEmpresaDto = new ProdutoServicoEmpresaDtoNull();
        }

        /// <summary>
        /// Nothing to project, since both DTOs arrive through the constructor.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }

        public ProdutoServicoEmpresaDto ProdutoServicoEmpresaDto
        {
            get { return GetProperty(() => ProdutoServicoEmpresaDto); }
            set { SetProperty(() => ProdutoServicoEmpresaDto, value); }
        }

        public bool PosicionarAbaEstoques { get; }

        public IFormulario CriarFormulario()
        {
            throw new System.NotImplementedException();
        }

        public string ToTituloLista() => "Outras informações";

        /// <summary>
        /// Appends the item's description, read through ProdutoServico on the company DTO, to a
        /// fixed prefix.
        /// </summary>
        public string ToTituloFicha() => "Outras informações: " + ProdutoServicoEmpresaDto.ProdutoServico.Descricao;
    }
}
