/*
 * Tab listing a product's output conversion factors, each given the current stock figures.
 * ProjectedAsViewModel takes the factors from ProdutoServico. It then pushes the stock's
 * QuantidadeSaldo and Quantidade into every factor, converted to double.
 */
using DevExpress.Xpf.Editors.Helpers;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Utility.Extensions.Expression;
using MoreLinq;
using Otus.Infraestrutura.Enums;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Windows;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public class VisualizarFatoresConversaoSaidaViewModel : ViewModelBase<ProdutoServicoEmpresaDto>, IViewModelInformacaoAba
    {
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;

        public VisualizarFatoresConversaoSaidaViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
            : base(produtoServicoEmpresaDto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        public override void ProjectedAsViewModel()
        {
            // The setter calls below run on the items of this sequence; the form adds this tab
            // only when the sequence is non-empty.
            FatorConversaoSaida = _produtoServicoEmpresaDto.ProdutoServico.FatoresConversaoSaida;

            // Two passes: each factor first receives the balance quantity, then the quantity, both
            // read from the stock DTO and converted with TryConvertToDouble.
            FatorConversaoSaida.ForEach(x =>
                x.SetarQuantidadeSaldo(ObjectToDoubleConverter.TryConvertToDouble(_produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeSaldo)));

            FatorConversaoSaida.ForEach(x =>
                x.SetarQuantidade(ObjectToDoubleConverter.TryConvertToDouble(_produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Quantidade)));
        }

        public IEnumerable<FatorConversaoSaidaDto> FatorConversaoSaida { get; set; }

        public override bool Valido
        {
            get { return true; }
        }

        public string Titulo { get { return "FATORES DE CONVERSÃO"; } }
        public string SubTitulo { get { return "Lista de fatores"; } }
    }
}
