/*
 * Prints a receipt for the captured item without linking it to a comanda. Processar runs the base
 * capture, prints, tells the customer to take the ticket on the main thread, turns the
 * ignore-substitute switch off and then pauses two seconds. The substitute decision is read from
 * the live switch each time Substituir is evaluated. Every printed receipt gets comanda number 0.
 */
namespace Otus.Modulo.AutoatendimentoBalancas.ViewModels
{
    using System;
    using System.Threading;
    using DevExpress.XtraReports.UI;
    using MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Models;
    using Otus.Modulo.AutoatendimentoBalancas.Reports;

    public class ImpressaoCapturaPesoViewModel: CapturaPesoViewModel
    {
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly Func<bool> _ativouIgnorarProdutoSubstituto;
        private readonly Action _desativarIgnorarProdutoSubstituto;

        public ImpressaoCapturaPesoViewModel(IBalancaService balancaService, IImpressoraNaoFiscalService impressoraNaoFiscalService, AutoatendimentoBalancaDto autoatendimentoBalanca, Func<bool> ativouIgnorarProdutoSubstituto, Action desativarIgnorarProdutoSubstituto) : base(balancaService, autoatendimentoBalanca, ativouIgnorarProdutoSubstituto)
        {
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _ativouIgnorarProdutoSubstituto = ativouIgnorarProdutoSubstituto;
            _desativarIgnorarProdutoSubstituto = desativarIgnorarProdutoSubstituto;
        }

        protected override void Processar()
        {
            base.Processar();
            Imprimir();
            // The message is set through ThreadPrincipal because Processar may run off the main
            // thread.
            ThreadPrincipal.Executar(() => MensagemOrientacao = "RETIRE A COMANDA");
            _desativarIgnorarProdutoSubstituto();
            // This two-second block holds the "RETIRE A COMANDA" message before Processar returns.
            Thread.Sleep(2000);
        }

        /// <summary>
        /// Re-evaluated on every read; all reads happen inside Imprimir, before the switch is
        /// turned off, so they agree.
        /// </summary>
        private bool Substituir
        {
            get
            {
                return !_ativouIgnorarProdutoSubstituto() && Item.ProdutoSubstituto.IsNot<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDtoNull>() && Total > Item.ProdutoSubstituto.Preco.PrecoVendaVigente;
            }
        }

        private void Imprimir()
        {
            try
            {
                var itemLancamentoManual = Item is ItemLancamentoManual;
                var pesoImprimir = itemLancamentoManual ? QuantidadeItemManual : Peso;
                // A manual item prints price times quantity; a weighed one prints the substitute
                // price when substituting, else the total.
                var totalImprimir = itemLancamentoManual ? Item.Preco * QuantidadeItemManual : Substituir ? Item.ProdutoSubstituto.Preco.PrecoVendaVigente : Total;

                // A bobina size of _76Mm selects the 56/57/58 mm layout; other sizes use 79/80 mm.
                var relatorio = DadosSistema.TamanhoBobina == TamanhoBobina._76Mm ?
                    new RelatorioAutoatendimento56Mm57Mm58Mm(Item, totalImprimir, pesoImprimir, Substituir, 0).Processar() :
                    new RelatorioAutoatendimento79Mm80Mm(Item, totalImprimir, pesoImprimir, Substituir, 0).Processar();

                ThreadPrincipal.Executar(() => _impressoraNaoFiscalService.Imprimir(relatorio));
            }
            catch (Exception ex)
            {
                // Any failure while building or printing is shown to the user and does not stop
                // Processar.
                HelperException.ShowLastException(ex);
            }
        }
    }
}
