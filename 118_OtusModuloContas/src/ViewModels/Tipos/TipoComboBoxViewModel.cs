/*
 * Type combo for an account, built with the cash-book entry first and the bank entry second. Only
 * the currently selected entry is listened to, so only that entry's changes re-raise Valido. Every
 * selection change also refreshes the boleto tab. Projection reaches both entries, while
 * AtualizarDto lets only the selected one write to the DTO.
 */
using System;
using System.ComponentModel;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.Tipos
{
    public sealed class TipoComboBoxViewModel : Lista<Tipo>
    {
        public TipoComboBoxViewModel(ContaDto dto, Action<BancoDto> adicionarAbaBoleto)
        {
            Adicionar(new LivroCaixaViewModel(adicionarAbaBoleto)); 
            Adicionar(new BancoViewModel(dto.Agencia, adicionarAbaBoleto));

            // An account whose agency is an AgenciaDtoNull starts on the cash-book entry.
            if (dto.Agencia.Is<AgenciaDtoNull>())
                PosicionarNoPrimeiro();

            AlterouItemSelecionadoEvent += OnAlterouItemSelecionadoEvent;
        }

        private void OnAlterouItemSelecionadoEvent(object sender, Tipo tipo)
        {
            foreach (var item in Itens)
            {
                // Handlers are removed from every entry before attaching to the new one, so
                // switching back and forth never stacks duplicate subscriptions.
                item.PropertyChanged -= ItemSelecionadoOnPropertyChanged;
            }

            ItemSelecionado.PropertyChanged += ItemSelecionadoOnPropertyChanged;
            ItemSelecionado.AtualizarAbaBoleto();
        }

        private void ItemSelecionadoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valido);
        }

        public override bool Valido
        {
            // False while nothing is selected.
            get { return PossuiItemSelecionado && ItemSelecionado.Valido; }
        }

        public void ProjectedAsViewModel()
        {
            foreach (var item in Itens)
            {
                item.ProjectedAsViewModel();
            }
        }

        public void AtualizarDto<TDto>(ref TDto dto)
        {
            ItemSelecionado.AtualizarDto(ref dto);
        }

        public override void Dispose()
        {
            foreach (var item in Itens)
            {
                item.PropertyChanged -= ItemSelecionadoOnPropertyChanged;
            }
            AlterouItemSelecionadoEvent -= OnAlterouItemSelecionadoEvent;
            base.Dispose();
        }
    }
}
