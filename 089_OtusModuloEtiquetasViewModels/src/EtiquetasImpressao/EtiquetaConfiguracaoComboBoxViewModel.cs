/*
 * Turns a set of label configuration DTOs into a selectable list and builds a print preview from
 * the selected configuration. The constructor wraps each DTO in an EtiquetaConfiguracaoViewModel
 * and selects the first one. It subscribes to selection changes only after that, so the callback
 * is not invoked for the initial selection. Each later change resets the chosen source's type
 * filter to its first entry. It then reports through the callback whether that source is described
 * as "Produtos". Dispose unsubscribes first, then disposes every item, then the base list.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using Otus.Modulo.Etiquetas.ViewModels.Tipos.Alinhamentos;
using System;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class EtiquetaConfiguracaoComboBoxViewModel : Lista<EtiquetaConfiguracaoViewModel>
    {
        /// <summary>
        /// Receives true only when a configuration is selected and its source's Descricao equals
        /// "Produtos" exactly (case-sensitive); it receives false otherwise, including when the
        /// selection is cleared.
        /// </summary>
        private readonly Action<bool> _origemProduto;

        public EtiquetaConfiguracaoComboBoxViewModel(IEnumerable<EtiquetaConfiguracaoDto> dto, Action<bool> origemProduto)
        {
            _origemProduto = origemProduto;

            foreach (var item in dto)
            {
                var viewModel = new EtiquetaConfiguracaoViewModel(item);
                viewModel.ProjectedAsViewModel();
                Adicionar(viewModel);
            }

            PosicionarNoPrimeiro();

            AlterouItemSelecionadoEvent += OnAlterouItemSelecionadoEvent;
        }

        private void OnAlterouItemSelecionadoEvent(object sender, EtiquetaConfiguracaoViewModel etiquetaConfiguracaoViewModel)
        {
            // The null-conditional skips the filter reset when the selection was cleared to null.
            etiquetaConfiguracaoViewModel?.OrigemComboBox.ItemSelecionado.Filtro.TipoComboBox.PosicionarNoPrimeiro();

            _origemProduto.Invoke(etiquetaConfiguracaoViewModel != null && etiquetaConfiguracaoViewModel.OrigemComboBox.ItemSelecionado.Descricao.Equals("Produtos"));
        }

        /// <summary>
        /// Rebuilt from the current selection on every read rather than cached, so it needs an item
        /// to be selected because ItemSelecionado is dereferenced directly.
        /// </summary>
        public PreVisualizacaoViewModel PreVisualizacaoViewModel
        {
            get
            {
                //página
                var viewModelPagina = new PaginaViewModel(ItemSelecionado.Dto.Pagina);
                viewModelPagina.ProjectedAsViewModel();

                //etiqueta
                var viewModelEtiqueta = new EtiquetaViewModel(ItemSelecionado.Dto.Etiqueta);
                viewModelEtiqueta.ProjectedAsViewModel();

                //campos
                var campos = ItemSelecionado.Dto.Campos.Select(x => new CampoEtiquetaViewModel(x, ItemSelecionado.OrigemComboBox.ItemSelecionado.Campos.Itens)).ToList();
                var viewModelCampos = new CampoViewModel(campos,ItemSelecionado);
                viewModelCampos.ProjectedAsViewModel();

                //objeto principal - preview
                var preVisualizacao = new PreVisualizacao(viewModelPagina, viewModelEtiqueta, viewModelCampos);

                return new PreVisualizacaoViewModel(preVisualizacao, ItemSelecionado.OrigemComboBox.ItemSelecionado.ObterDadosParaImpressao());
            }
        }

        /// <summary>
        /// The null check on OrigemComboBox runs before its Valido is read, and &amp;&amp; stops at
        /// the first failing condition.
        /// </summary>
        public override bool Valido => base.Valido && 
                                       PossuiItemSelecionado && 
                                       !HelperObject.IsNull(ItemSelecionado.OrigemComboBox) && 
                                       ItemSelecionado.OrigemComboBox.Valido;

        public override void Dispose()
        {
            AlterouItemSelecionadoEvent -= OnAlterouItemSelecionadoEvent;

            // The items are disposed here because this list created them in its constructor.
            foreach (var item in Itens)
            {
                item.Dispose();
            }

            base.Dispose();
        }
    }
}
