/*
 * Describes the cash payment option (code 0) and computes change: setting the amount handed over
 * subtracts the order total with freight, which comes from a delegate the caller supplies, and
 * updates whether the change is shown.
 */
using System;
using System.Windows;
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Deliveries.ViewModels.Atendimentos {
    public class Dinheiro : ViewModelDtoBase<EntregaDeliveryDto>, IBasePagamento {
        private readonly Func<decimal> _retornarTotalComFrete;

        public Dinheiro(Func<decimal> retornarTotalComFrete) {
            _retornarTotalComFrete = retornarTotalComFrete;
            Codigo = 0;
            Descricao = "Dinheiro";
        }

        public int Codigo { get; } = 0;

        public string Descricao { get; }
        public decimal ValorParaCalculoTroco {
            get => GetProperty(() => ValorParaCalculoTroco);
            set => SetProperty(() => ValorParaCalculoTroco, value,OnAlterouValorParaCalculoTroco);
        }

        public decimal TrocoCalculado {
            get => GetProperty(() => TrocoCalculado);
            set => SetProperty(() => TrocoCalculado, value);
        }

        public Visibility TrocoCalculadoVisivel => TrocoCalculado > 0 ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Runs as the change callback passed to SetProperty. For example, a total of 45.50 and
        /// 50.00 handed over give change 4.50 and Visible, while 40.00 gives -5.50 and Collapsed.
        /// The visibility is a computed property, so its change must be raised here.
        /// </summary>
        private void OnAlterouValorParaCalculoTroco() {
            var total = _retornarTotalComFrete.Invoke();
            TrocoCalculado = ValorParaCalculoTroco - total;
            RaisePropertyChanged(() => TrocoCalculadoVisivel);
        }

        public override void ProjectedAsViewModel() {
            ValorParaCalculoTroco = Dto.ValorParaCalculoTroco;
        }
    }
}
