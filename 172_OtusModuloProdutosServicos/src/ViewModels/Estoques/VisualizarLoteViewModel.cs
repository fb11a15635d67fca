/*
 * Tab listing the lots of a product whose stock is kept by lot. ProjectedAsViewModel copies the
 * lot list from the stock DTO. The Visibility property hides balance quantities when the general
 * setting is off.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Utility.Extensions.Expression;
using Otus.Infraestrutura.Enums;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Windows;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public class VisualizarLoteViewModel : ViewModelBase<ProdutoServicoEmpresaDto>, IViewModelInformacaoAba
    {
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;

        public VisualizarLoteViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
            : base(produtoServicoEmpresaDto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        public override void ProjectedAsViewModel()
        {
            _produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.ToDo<EstoqueLoteDto>(x => Lotes = x.Lotes);
        }

        public IEnumerable<LoteDto> Lotes { get; set; }

        public Visibility VisualizarQuantidadeSaldoNaListaDeProdutosServicos
        {
            // Collapsed when the setting's Valor is false, Visible when it is true.
            get { return !DadosSistema.ConfiguracaoDto.Geral.VisualizarQuantidadeSaldoNaListaDeProdutosServicos.Valor ? Visibility.Collapsed : Visibility.Visible; }
        }

        public override bool Valido
        {
            // Always true, so this tab never reports itself invalid.
            get { return true; }
        }

        public string Titulo { get { return "LOTES"; } }
        public string SubTitulo { get { return "Lotes do produto"; } }
    }
}
