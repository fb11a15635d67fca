/*
 * Keeps the installments (payments or receipts) linked to a cheque, and offers a delete command
 * and a selection parameter for adding more. ProjectedAsViewModel fills the list from the parent
 * cheque model and builds the selection parameter. It rebuilds that parameter whenever the
 * parent's Tipo selection changes, so an emitted cheque picks from payment lists and any other
 * picks from receipt lists. Picked items replace entries with the same Id, and AtualizarDto writes
 * the list back into a ChequeDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Cheques.ViewModels
{
    public class ChequeParcelasViewModel : ViewModelDtoBase<ChequeViewModel>
    {
        #region Construtores

        public ChequeParcelasViewModel(ChequeViewModel chequeViewModel) : base(chequeViewModel)
        {
            // The can-execute predicate lets the command run only while the list reports a
            // selected item.
            ExcluirParcelaCommand = new DelegateCommand(() =>
            {
                Parcelas.Remover(Parcelas.ItemSelecionado);
            },
            () => Parcelas.PossuiItemSelecionado); ;
        }

        #endregion

        #region Propriedades

        public Lista<PagamentoRecebimentoDto> Parcelas
        {
            get
            {
                return GetProperty(() => Parcelas);
            }
            set
            {
                SetProperty(() => Parcelas, value);
            }
        }

        public ISelecaoCommandParameter ParcelasCommandParameter { get; set; }
        public ICommand ExcluirParcelaCommand { get; set; }

        #endregion

        #region Metodos

        public override void ProjectedAsViewModel()
        {
            Parcelas = new Lista<PagamentoRecebimentoDto>();
            Parcelas.Adicionar(Dto.Model.Parcelas);

            CriarParcelaCommandParameter(Dto.Model.IsChequeEmitido); 
            // Dto here is the parent ChequeViewModel, whose Tipo list is created in its own
            // projection; that projection must run first or Dto.Tipo is null here.
            Dto.Tipo.WhenAlterouItemSelecionado.Subscribe(tipo=>
            {
                CriarParcelaCommandParameter(tipo.Tipo == SituacaoCheque.Emitido);
            });
        }

        private void CriarParcelaCommandParameter(bool chequeEmitido)
        {
            // Both branches call AdicionarParcelas, and the cast gives the conditional a common
            // type. For example, Emitido opens "PagamentoListaView" with payment DTOs, while
            // Recebido opens "RecebimentoListaView".
            ParcelasCommandParameter = chequeEmitido ? (ISelecaoCommandParameter)new SelecaoCommandParameter<IEnumerable<PagamentoDto>>("PagamentoListaView", AdicionarParcelas, true) : new SelecaoCommandParameter<IEnumerable<RecebimentoDto>>("RecebimentoListaView", AdicionarParcelas, true);
            // ParcelasCommandParameter is a plain auto-property, so bindings learn of the new
            // instance only through this manual notification.
            RaisePropertyChanged(() => ParcelasCommandParameter);
        }

        private void AdicionarParcelas(IEnumerable<PagamentoRecebimentoDto> parcelas)
        {
            // Existing entries whose Id is in the incoming set are gathered first and then
            // removed, so picking them again replaces them instead of duplicating them. Example:
            // the list holds Ids 1 and 2 and the pick is 2 and 3; Id 2 is removed, then 2 and 3
            // are added, giving 1, 2 and 3.
            foreach (var parcela in Parcelas.Itens.Where(x => parcelas.Select(i => i.Id).Contains(x.Id)).ToListEmptyWhenNull())
            {
                Parcelas.Remover(parcela);
            }

            Parcelas.Adicionar(parcelas);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only a ChequeDto is updated; for any other type the method does nothing and the base
            // is not called.
            if(dto is ChequeDto chequeDto)
            {
                chequeDto.Parcelas = Parcelas.Itens;
                base.AtualizarDto(ref chequeDto);
                return;
            }
        }
        #endregion
    }
}
