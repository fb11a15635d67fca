/*
 * Builds the tabs of the "other information" form. The constructor first adds the financial tabs:
 * a summary tab, a receivables tab and a payables tab. It then adds a movement-history tab. Both
 * receivable and payable view models share the same service, settlement callback and session. They
 * are kept in fields so that, once instalments are settled, OnParcelasQuitadas can refresh both
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TiposSegmentacao.ViewModels.OutrasInformacoes
{
    public class TiposSegmentacaoOutrasInformacoesFormulario : Formulario
    {
        /// <summary>
        /// Assigned in the constructor through AdicionarAbasFinanceiro, so they are set before
        /// OnParcelasQuitadas can run.
        /// </summary>
        ReceberViewModel _receberViewModel;
        PagarViewModel _pagarViewModel;

        public TiposSegmentacaoOutrasInformacoesFormulario(TiposSegmentacaoOutrasInformacoesViewModel viewModel, IWService service, Action<string, IEnumerable<PagamentoRecebimentoDto>> navegarFichaQuitar, ISessao sessao)
        {
            AdicionarAbasFinanceiro(viewModel, service, navegarFichaQuitar, sessao);

            AdicionarAbasClienteFornecedor(viewModel, service);
        }

        private void AdicionarAbasFinanceiro(TiposSegmentacaoOutrasInformacoesViewModel viewModel, IWService service, Action<string, IEnumerable<PagamentoRecebimentoDto>> navegarFichaQuitar, ISessao sessao)
        {
            _receberViewModel = new ReceberViewModel(viewModel.TipoSegmentacaoDto, service, navegarFichaQuitar, sessao);
            _pagarViewModel = new PagarViewModel(viewModel.TipoSegmentacaoDto, service, navegarFichaQuitar, sessao);
            // The summary tab gets both the form's own dto and the segmentation type, but no
            // service, unlike the receivable and payable tabs.
            AdicionarProjetarAbas(
                new InformacaoAbaViewModel(new FinanceiroViewModel(viewModel.Dto, viewModel.TipoSegmentacaoDto)),
                new InformacaoAbaViewModel(_receberViewModel),
                new InformacaoAbaViewModel(_pagarViewModel)
            );
           
        }

        private void AdicionarAbasClienteFornecedor(TiposSegmentacaoOutrasInformacoesViewModel viewModel, IWService service)
        {
            AdicionarProjetarAbas(
                new InformacaoAbaViewModel(new HistoricoMovimentacaoViewModel(viewModel.TipoSegmentacaoDto, service))
            );

        }

        public void OnParcelasQuitadas(IEnumerable<PagamentoRecebimentoDto> parcelasQuitadas)
        {
            // ToListEmptyWhenNull turns a null argument into an empty list, so both null and empty
            // input return here before either list is touched.
            if (!HelperIEnumerable.ToListEmptyWhenNull(parcelasQuitadas).Any())
            {
                return;
            }

            // Both lists get the whole settled set; each view model's AtualizarLista decides which
            // entries concern it.
            _pagarViewModel.AtualizarLista(parcelasQuitadas);
            _receberViewModel.AtualizarLista(parcelasQuitadas);
        }
    }
}
