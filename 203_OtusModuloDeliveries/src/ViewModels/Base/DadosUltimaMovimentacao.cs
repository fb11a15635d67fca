/*
 * Shows a read-only summary of the last movement (issue date and time, total, note and items),
 * copied once from the movement DTO.
 */
using System;
using System.Collections.ObjectModel;
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Deliveries.ViewModels.Base
{
    public class DadosUltimaMovimentacao : ViewModelPartialBase<MovimentacaoDto>
    {
        public DateTime DataEmissao
        {
            get => GetProperty(() => DataEmissao);
            set => SetProperty(() => DataEmissao, value);
        }
        public decimal Total
        {
            get => GetProperty(() => Total);
            set => SetProperty(() => Total, value);
        }
        public string Observacao
        {
            get => GetProperty(() => Observacao);
            set => SetProperty(() => Observacao, value);
        }
        public ObservableCollection<ItemDto>? Itens
        {
            get => GetProperty(() => Itens);
            set => SetProperty(() => Itens, value);
        }
        public DadosUltimaMovimentacao(MovimentacaoDto dto) : base(dto)
        {
        }
        protected override void ProjectedAsPartialViewModel()
        {
            DataEmissao = Dto.DataHoraEmissao;
            Total = Dto.Total;
            Observacao = Dto.Observacao;
            // The items are copied into a new collection, so adding or removing entries here does
            // not change the DTO's list.
            Itens = new ObservableCollection<ItemDto>(Dto.Itens);
        }
        /// <summary>
        /// Empty: nothing shown here is written back to a DTO.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto) {
        }
    }
}
