/*
 * Tab showing how many units of a composition product can be assembled from the available
 * components. ProjectedAsViewModel queries the product service for current data instead of reading
 * the DTO it was built with. It formats the result into EstoqueToText for display.
 */
using DevExpress.Xpf.Editors.Helpers;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Utility.Extensions.Expression;
using Otus.Infraestrutura.Enums;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System.Windows;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public class VisualizarComposicaoViewModel : ViewModelBase<ProdutoServicoEmpresaDto>, IViewModelInformacaoAba
    {
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;

        public VisualizarComposicaoViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
            : base(produtoServicoEmpresaDto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        public override void ProjectedAsViewModel()
        {
            // Fetches the product by ProdutoServico.Id through the service channel; only
            // QuantidadeParaMontarComposicao is read from the reply.
            var produtoServicoEmpresa = DadosSistema
                .GetService()
                .Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(h => h.ObterProdutoServicoEmpresaPorIdentificador(_produtoServicoEmpresaDto.ProdutoServico.Id));

            // Example: a returned quantity of 12 gives text ending in "disponíveis: 12".
            EstoqueToText = string.Format("Quantidade que pode ser montada com os componentes disponíveis: {0}",
                produtoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeParaMontarComposicao);
        }

        public string EstoqueToText { get; set; }

        public Visibility VisualizarQuantidadeSaldoNaListaDeProdutosServicos
        {
            // Collapsed when the general setting is off, Visible otherwise; the setting is read on
            // every get.
            get { return !DadosSistema.ConfiguracaoDto.Geral.VisualizarQuantidadeSaldoNaListaDeProdutosServicos.Valor ? Visibility.Collapsed : Visibility.Visible; }
        }

        public override bool Valido
        {
            // Always true, so this tab never reports itself invalid.
            get { return true; }
        }

        public string Titulo { get { return "COMPOSICÃO"; } }
        public string SubTitulo { get { return "Quantidade"; } }
    }
}
