/*
 * Backs the financial tab of a selected client. On projection the view model exposes the client
 * relationship DTO as Itens and works out whether a credit limit was entered. It is always valid,
 * and the tab class supplies the title and subtitle.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Anotacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente;
using MelriRa.Application.Main.Dto.Cadastros.Veiculos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.ClienteSelecionado
{
    public class FinanceiroViewModel : ViewModelDtoBase<RelacionamentoClienteDto>
    {
        public RelacionamentoClienteDto Itens { get; set; }
        public bool LimiteCreditoInformado { get; set; }

        public FinanceiroViewModel(RelacionamentoClienteDto dto)
            : base(dto)
        {
        }

        #region Overrides of ViewModelBase

        public override void ProjectedAsViewModel()
        {
            Itens = Dto;
            // Only a strictly positive limit counts: 150 gives true, while 0 or any negative value
            // gives false.
            LimiteCreditoInformado = Itens.LimiteCredito > 0;
            // LimiteCreditoInformado is a plain auto-property, so without this notification a
            // bound view would not see the new value.
            RaisePropertyChanged(() => LimiteCreditoInformado);
        }
        #endregion

        #region Overrides of ViewModelDtoBase
        public override bool Valido
        {
            get { return true; }
        }

        #endregion
    }

    public class FinanceiroAbaViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.AbaViewModelBase
    {
        public FinanceiroAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelBase viewModel)
            : base("Financeiro", "Valores quitados e pendentes", viewModel)
        {
        }
    }
}
