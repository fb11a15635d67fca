/*
 * Support types for the stock-count screens: an immutable payload carrying the counted items, a
 * direction flag and a movement type; a combo box that copies the key of its selected pair into
 * its edit value; and two tab view models that only pass fixed titles to their base classes.
 */
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.Editors;
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConferenciasEstoque.ViewModels
{

    public struct AbrirMovimentacaoEvent
    {
        public AbrirMovimentacaoEvent(bool entrada, Lista<ItemConferenciaEstoqueDto> itens, MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao tipoMovimentacao)
        {
            TipoMovimentacao = tipoMovimentacao;
            Entrada = entrada;
            Itens = itens;
        }

        public MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao TipoMovimentacao { get; }
        public bool Entrada { get; }
        public Lista<ItemConferenciaEstoqueDto> Itens { get; }
    }

    public class ComboBoxBusca : ComboBoxEdit
    {
        public ComboBoxBusca()
        {
            SelectedIndexChanged += OnSelectedIndexChanged;
            EditValueChanged += OnEditValueChanged;
        }

        private void OnEditValueChanged(object sender, EditValueChangedEventArgs editValueChangedEventArgs)
        {
            // KeyValuePair's ToString gives this text when the key and the value are both null, so
            // a default pair shown as text is replaced with an empty string.
            if (EditValue?.ToString() == "[, ]")
                EditValue = "";
        }

        private void OnSelectedIndexChanged(object sender, RoutedEventArgs routedEventArgs)
        {
            // Items must be KeyValuePair<string, ItemConferenciaEstoqueViewModel>, and any other
            // type fails the cast. Setting EditValue also raises EditValueChanged, which runs the
            // check above.
            EditValue = SelectedItem == null ? "" : ((KeyValuePair<string, ItemConferenciaEstoqueViewModel>) SelectedItem).Key;
        }
    }
    public class ConferenciaEstoqueAbaViewModel : AbaPrincipalViewModelBase
    {
        public ConferenciaEstoqueAbaViewModel(IViewModelPrincipal viewModel) : base("CONFERÊNCIA DE ESTOQUE", "Dados principais", viewModel)
        {
        }
    }
    
    public class ConferenciaEstoqueDiferencaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ConferenciaEstoqueDiferencaAbaViewModel(IViewModelDtoBase viewModel) : base("DIFERENÇAS", "Diferenças de estoque", viewModel)
        {
        }
    }
}
