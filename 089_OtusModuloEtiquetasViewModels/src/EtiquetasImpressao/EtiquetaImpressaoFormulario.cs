/*
 * Builds the tabbed form for printing labels around one shared EtiquetaImpressaoViewModel. It
 * holds a main tab, an items tab, a configuration tab and, when the selected setup draws from
 * products, a product search tab at position 1. The shared view model receives OrigemProduto as a
 * callback, so a change of origin can add or drop that search tab. Print and DAV requests go to
 * the preview of the selected setup. The number of the last DAV generated is kept so the user is
 * warned before generating another.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class EtiquetaImpressaoFormulario : Formulario
    {
        private readonly EtiquetaImpressaoViewModel _etiquetaImpressaoViewModel;
        private readonly Action<object> _navegar;
        private readonly IWService _service;
        /// <summary>
        /// Number of the last DAV generated by this form; zero means none has been generated yet.
        /// </summary>
        private long _gerouDav;

        public EtiquetaImpressaoFormulario(List<EtiquetaConfiguracaoDto> dto, IWService service, Action<object> navegar)
        {
            _navegar = navegar;
            _service = service;
            _etiquetaImpressaoViewModel = new EtiquetaImpressaoViewModel(dto, service, navegar, OrigemProduto);
            var etiquetaImpressaoItensViewModel = new EtiquetaImpressaoItensViewModel(_etiquetaImpressaoViewModel);

            AdicionarProjetarAbas(
                new EtiquetaImpressaoAbaViewModel(_etiquetaImpressaoViewModel),
                new EtiquetaImpressaoItensAbaViewModel(etiquetaImpressaoItensViewModel),
                new EtiquetaImpressaoConfiguracaoAbaViewModel(new EtiquetaImpressaoConfiguracaoViewModel(_etiquetaImpressaoViewModel)));

            // On opening, only a selected setup whose origin description is exactly "Produtos"
            // gets the search tab.
            if (_etiquetaImpressaoViewModel.EtiquetasConfiguracaoComboBox.ItemSelecionado.IsNotNull() &&
                _etiquetaImpressaoViewModel.EtiquetasConfiguracaoComboBox.ItemSelecionado.OrigemComboBox.ItemSelecionado.Descricao == "Produtos")
            {
                InserirProjetarAba(
                    new BuscaFiltroLancamentoItemRapidoAbaViewModel(new BuscaFiltroLancamentoItemRapidoViewModel(service, _navegar,
                        _etiquetaImpressaoViewModel)), 1);
            }
        }

        public void OrigemProduto(bool produto)
        {
            // Drops the current product search tab, if there is one, before deciding. This way
            // repeated calls with true do not stack a second copy at position 1.
            RemoverAba(Abas.FirstOrDefault(aba => aba is BuscaFiltroLancamentoItemRapidoAbaViewModel));
            if (produto)
            {
                InserirProjetarAba(
                    new BuscaFiltroLancamentoItemRapidoAbaViewModel(new BuscaFiltroLancamentoItemRapidoViewModel(_service, _navegar,
                        _etiquetaImpressaoViewModel)), 1);
            }
        }

        public void Imprimir()
        {
            _etiquetaImpressaoViewModel.EtiquetasConfiguracaoComboBox.PreVisualizacaoViewModel.Imprimir(null);
        }

        public async Task GerarDav()
        {
            // Example: the first call stores, say, 57. A later call asks whether to continue and
            // returns on any answer but Yes; on Yes, the new number replaces 57.
            if (_gerouDav > 0 &&
                DialogoFactory
                    .MostrarDialogoSimNao($"O DAV nº {_gerouDav} já foi gerado para esta etiqueta que ainda está em andamento. Deseja continuar mesmo assim?")
                    != System.Windows.MessageBoxResult.Yes)
            {
                return;
            }

            _gerouDav = await _etiquetaImpressaoViewModel.EtiquetasConfiguracaoComboBox.PreVisualizacaoViewModel.GerarDav(null);
        }

        public void SetarMovimentacao(MovimentacaoDto movimentacaoDto, bool isNotaEntrada)
        {
            _etiquetaImpressaoViewModel.SetarMovimentacao(movimentacaoDto, isNotaEntrada);
        }

        /// <summary>
        /// Forwards to the shared view model, which adds the product to every setup filtering by
        /// product; quantidade defaults to 1.
        /// </summary>
        public void SetarProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, int quantidade = 1)
        {
            _etiquetaImpressaoViewModel.SetarProdutoServico(produtoServicoEmpresaDto, quantidade);
        }
    }
}
