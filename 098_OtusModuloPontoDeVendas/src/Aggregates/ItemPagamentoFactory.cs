using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.PagamentoRecebimentoAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PreDocumentoFiscalAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class ItemPagamentoFactory
    {
        private ItemPagamentoViewModel _itemPagamentoViewModel;
        private PreDocumentoFiscal _preDocumentoFiscal;
        private PagamentoRecebimentoFactory _recebimentoFactory;

        /// <summary>
        /// All three Setar methods must run before Criar, because Criar dereferences every field
        /// without a null check.
        /// </summary>
        public ItemPagamentoFactory SetarItemPagamentoViewModel(ItemPagamentoViewModel itemPagamentoViewModel)
        {
            _itemPagamentoViewModel = itemPagamentoViewModel;
            return this;
        }

        public ItemPagamentoFactory SetarPreDocumentoFiscal(PreDocumentoFiscal preDocumentoFiscal)
        {
            _preDocumentoFiscal = preDocumentoFiscal;
            return this;
        }

        public ItemPagamentoFactory SetarRecebimento(PagamentoRecebimentoFactory recebimentoFactory)
        {
            _recebimentoFactory = recebimentoFactory;
            return this;
        }

        public ItemPagamento Criar()
        {
            // If no block assigns it, pagamento stays null and Criar returns null.
            ItemPagamento pagamento = null;

            _itemPagamentoViewModel.ToDo<IDinheiro>(dinheiro =>
            {
                // Cash keeps the full tendered amount as its second value. The first value drops
                // the change whenever TotalTrocoDinheiro is positive. For example, paying 100 with
                // Troco 20 gives ItemPagamentoDinheiro(80, 100).
                pagamento = new ItemPagamentoDinheiro(_preDocumentoFiscal.TotalTrocoDinheiro > decimal.Zero ? 
                dinheiro.Valor - _preDocumentoFiscal.Troco : dinheiro.Valor, dinheiro.Valor);
            });

            _itemPagamentoViewModel.ToDo<IVale>(vale =>
            {
                // For a voucher, change is deducted only when both ContraVale and Troco are
                // positive. For example, Valor 50 with Troco 10 gives (40, 50) and an empty
                // voucher-info list.
                pagamento = new ItemPagamentoVale(_preDocumentoFiscal.ContraVale > decimal.Zero && _preDocumentoFiscal.Troco > decimal.Zero ?
                                                    vale.Valor - _preDocumentoFiscal.Troco : vale.Valor, vale.Valor, new List<InformacaoVale>());
            });

            _itemPagamentoViewModel.ToDo<ICreditoLoja>(vale =>
            {
                // Store credit follows the same deduction rule as a voucher but builds an
                // ItemPagamentoValeTroca.
                pagamento = new ItemPagamentoValeTroca(_preDocumentoFiscal.ContraVale > decimal.Zero && _preDocumentoFiscal.Troco > decimal.Zero ?
                                                    vale.Valor - _preDocumentoFiscal.Troco : vale.Valor, vale.Valor);
            });

            _itemPagamentoViewModel.ToDo<IValeDetalhado>(vale =>
            {
                // Same rule as the plain voucher. This registered value is compared with ValorPago
                // below.
                var valorDoPagamento = _preDocumentoFiscal.ContraVale > decimal.Zero && _preDocumentoFiscal.Troco > decimal.Zero ?
                                     vale.Valor - _preDocumentoFiscal.Troco : vale.Valor;

                // The gap goes to the last voucher type. For example, if valorDoPagamento is 40
                // and ValorPago is 50, the last type's paid value becomes 10.
                if (valorDoPagamento != vale.ValorPago)
                    vale.TiposDeVale.LastOrDefault().SetarValorPago(vale.ValorPago - valorDoPagamento);

                pagamento = new ItemPagamentoVale(valorDoPagamento, vale.Valor, vale.TiposDeVale.Select(x => x.Obter()).ToListEmptyWhenNull());
            });

            _itemPagamentoViewModel.ToDo<ICartao>(cartao =>
            {
                // Card payments register and tender the same value, with no change deducted.
                pagamento = new ItemPagamentoCartao(cartao.Valor, cartao.Valor, cartao.Cartoes);
            });

            _itemPagamentoViewModel.ToDo<ICartaoPos>(cartaoPos =>
            {
                pagamento = new ItemPagamentoCartaoPos(cartaoPos.Valor, cartaoPos.Valor, cartaoPos.Redes.Select(x => x.Obter()).ToListEmptyWhenNull());
            });

            _itemPagamentoViewModel.ToDo<ICheque>(cheque =>
            {
                // The check details come from the pre-document, not from the view model.
                pagamento = new ItemPagamentoCheque(cheque.Valor, cheque.Valor, _preDocumentoFiscal.Cheque);
            });

            _itemPagamentoViewModel.ToDo<IPrazo>(prazo =>
            {
                // Only ParcelaPrazo installments whose species code is 3 belong to this payment.
                pagamento = new ItemPagamentoPrazo(prazo.Valor, prazo.Valor,
                                _preDocumentoFiscal.Parcelas.OfType<ParcelaPrazo>().Where(x => x.CodigoEspeciePagamento == 3));
            });

            _itemPagamentoViewModel.ToDo<ConvenioFarmaciaPopularViewModel>(convenio =>
            {
                pagamento = new ItemPagamentoConvenio(convenio.Valor, convenio.Valor, TipoConvenio.FarmaciaPopular);
            });

            _itemPagamentoViewModel.ToDo<ConvenioPbmViewModel>(convenio =>
            {
                // PBM maps ConsigaAki to ConsigaAki and Moderna to Moderna. Every other PBM value
                // falls through to Qualifarma.
                pagamento = new ItemPagamentoConvenio(convenio.Valor, convenio.Valor, convenio.Pbm == TipoPbm.ConsigaAki ? TipoConvenio.ConsigaAki :
                                                                                       convenio.Pbm == TipoPbm.Moderna ? TipoConvenio.Moderna : TipoConvenio.Qualifarma);
            });

            _itemPagamentoViewModel.ToDo<IDepositoBancario>(depositoBancario =>
            {
                pagamento = new ItemPagamentoDepositoBancario(depositoBancario.Valor, depositoBancario.Valor);
            });

            _itemPagamentoViewModel.ToDo<ITed>(depositoBancario =>
            {
                pagamento = new ItemPagamentoTed(depositoBancario.Valor, depositoBancario.Valor);
            });

            _itemPagamentoViewModel.ToDo<IDoc>(depositoBancario =>
            {
                pagamento = new ItemPagamentoDoc(depositoBancario.Valor, depositoBancario.Valor);
            });

            _itemPagamentoViewModel.ToDo<IValePresente>(valePresente =>
            {
                // Only the Ids of the gift vouchers are passed on.
                pagamento = new ItemPagamentoValePresente(valePresente.GetValePresente().Select(x => x.Id), valePresente.Valor, valePresente.Valor);
            });

            _itemPagamentoViewModel.ToDo<ICarteiraDigital>(carteiraDigital =>
            {
                pagamento = new ItemPagamentoCarteiraDigital(carteiraDigital.Valor, carteiraDigital.Valor, carteiraDigital.InformacoesTransacoes);
            });

            _itemPagamentoViewModel.ToDo<ITerminalPos>(mobile =>
            {
                // The terminal's transactions are reshaped by TransacaoProjection before they are
                // stored.
                pagamento = new ItemPagamentoTerminalPos(mobile.Valor, mobile.Valor, TransacaoProjection.MorfarCollectionPagamentosTransacoes(mobile.PagamentosTransacoes));
            });

            _itemPagamentoViewModel.ToDo<IPagamentoPosterior>(pagamentoPosterior =>
            {
                // Same filter as the IPrazo case, but with species code 29.
                pagamento = new ItemPagamentoPagamentoPosterior(pagamentoPosterior.Valor, pagamentoPosterior.Valor,
                                _preDocumentoFiscal.Parcelas.OfType<ParcelaPrazo>().Where(x => x.CodigoEspeciePagamento == 29));
            });

            // The receipt factory receives installments only when a payment was built. They are
            // computed from the pre-document and the view model's payment species, and a null
            // result becomes an empty list.
            if (pagamento.IsNotNull())
            {
                _recebimentoFactory.SetarParcelas(pagamento.ObterParcelas(_preDocumentoFiscal, _itemPagamentoViewModel.EspeciePagamento).ToListEmptyWhenNull());
            }

            return pagamento;
        }
    }
}
