/*
 * Cash payment option (code 0) that works out the change owed: when the amount handed over
 * changes, the delivery total with freight is read through the delegate given to the constructor
 * and subtracted from that amount.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Windows;

namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    public class Dinheiro : ViewModelDtoBase<EntregaDeliveryDto>, IBasePagamento
    {
        private readonly Func<decimal> _retornarTotalComFrete;

        public Dinheiro(Func<decimal> retornarTotalComFrete)
        {
            _retornarTotalComFrete = retornarTotalComFrete;

            Codigo = 0;
            Descricao = "Dinheiro";
        }

        public decimal ValorParaCalculoTroco
        {
            get { return GetProperty(() => ValorParaCalculoTroco); }
            set { SetProperty(() => ValorParaCalculoTroco, value, OnAlterouValorParaCalculoTroco); }
        }

        public decimal TrocoCalculado
        {
            get { return GetProperty(() => TrocoCalculado); }
            set { SetProperty(() => TrocoCalculado, value); }
        }

        public Visibility TrocoCalculadoVisivel
        {
            get
            {
                return TrocoCalculado > decimal.Zero ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Example: 50.00 handed over for a 42.50 total gives 7.50 and shows the change; 40.00
        /// gives -2.50, which is stored but hidden because only positive change is visible.
        /// Visibility is computed, so its change is raised by hand.
        /// </summary>
        private void OnAlterouValorParaCalculoTroco()
        {
            var totalComFrete = _retornarTotalComFrete();

            TrocoCalculado = ValorParaCalculoTroco - totalComFrete;
            RaisePropertyChanged(() => TrocoCalculadoVisivel);
        }

        /// <summary>
        /// Assigning the property runs the change callback, so the total delegate must already work
        /// when projection happens.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ValorParaCalculoTroco = Dto.ValorParaCalculoTroco;
        }

        public int Codigo { get; }
        public string Descricao { get; }
    }
}
