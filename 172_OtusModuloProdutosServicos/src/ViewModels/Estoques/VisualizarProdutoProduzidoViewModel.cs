/*
 * Shows a produced product's raw materials and how many units they allow. On projection it fetches
 * the product's other information through the module service and lists its raw materials. It then
 * builds a text with the smallest producible quantity among materials not measured in hours. When
 * the technical sheet's production forecast differs from 1, it adds a second line scaling the
 * smallest quantity across all materials by that forecast. Its visibility flag follows a general
 * configuration setting, and the tab is always valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Validations;
using Otus.Infraestrutura.Extensions;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public class VisualizarProdutoProduzidoViewModel
        : ViewModelBase<ProdutoServicoEmpresaDto>, IViewModelInformacaoAba
    {
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;

        #region Construtores
        public VisualizarProdutoProduzidoViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
            : base(produtoServicoEmpresaDto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }
        #endregion

        public override void ProjectedAsViewModel()
        {
            // The service call is awaited synchronously and is made again on each projection.
            var produtoServicoEmpresaOutrasInformacoes = DadosSistema.GetService().Canal<IProdutoServicoModuleService, ProdutoServicoEmpresaOutrasInformacoesDto>(x => x.ObterOutrasInformacoes(_produtoServicoEmpresaDto));
            Itens = produtoServicoEmpresaOutrasInformacoes.MateriasPrimas;

            // Materials flagged MostrarQuantidadeEmHora are excluded here. The figure is the
            // bottleneck material's count. For example, materials allowing 8, 5 and 12 units give
            // 5.
            EstoqueToText = string.Format("Quantidade que pode ser montada com as matérias-primas disponíveis: {0} unidade(s)", produtoServicoEmpresaOutrasInformacoes.MateriasPrimas.Where(x => !x.MostrarQuantidadeEmHora).Min(x => x.QuantidadePossivelProduzir));

            if (_produtoServicoEmpresaDto.ProdutoEmpresa.FichaTecnica.PrevisaoProducao != 1)
            {
                // This minimum includes hour-based materials, unlike the one above. For example, a
                // forecast of 2 and a minimum of 5 gives 10 units.
                var estoqueProdutoPrevisao = _produtoServicoEmpresaDto.ProdutoEmpresa.FichaTecnica.PrevisaoProducao * produtoServicoEmpresaOutrasInformacoes.MateriasPrimas.Min(x => x.QuantidadePossivelProduzir);
                EstoqueToText += string.Format("{0}De acordo com a previsão de produção, isso significa produzir: {1} unidade(s)", Environment.NewLine, estoqueProdutoPrevisao);
            }
        }

        public IEnumerable<MateriaPrimaOutrasInformacoesDto> Itens { get; set; }
        public string EstoqueToText { get; set; }

        /// <summary>
        /// The configuration is read on every get. Collapsed when the setting is false, Visible
        /// otherwise.
        /// </summary>
        public Visibility VisualizarQuantidadeSaldoNaListaDeProdutosServicos
        {
            get
            {
                if (!DadosSistema.ConfiguracaoDto.Geral.VisualizarQuantidadeSaldoNaListaDeProdutosServicos.Valor)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public override bool Valido { get { return true; } }
        public string Titulo { get { return "MATÉRIAS-PRIMAS"; } }
        public string SubTitulo { get { return "Quantidade produzir"; } }
    }
}
