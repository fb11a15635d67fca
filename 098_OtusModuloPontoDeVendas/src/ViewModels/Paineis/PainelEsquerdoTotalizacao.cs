/*
 * Splits the amount left to pay (Troco of PainelTotalizacaoBase, read through the shared Seletor)
 * into shares and records payments against the selected shares. F2 builds the shares from
 * NumeroPessoasDivisaoConta, and Space toggles the current unpaid share. AdicionarValor takes each
 * payment amount, checks it against TotalSelecionado and may spread the rest over untouched
 * shares. It then hands off to ConfirmarValorRecebido to mark the selected shares as received.
 * Each share added to DivisoesConta is hooked so that toggling it refreshes TotalSelecionado, and
 * hiding the list clears every share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelEsquerdoTotalizacao : BindableBase, IPainelEsquerdo, IPainel
    {
        private readonly Seletor<IPainel> _seletor;

        public Lista<ItemDivisaoConta> DivisoesConta { get; set; } = new Lista<ItemDivisaoConta>();

        public ICommand DivideCommand { get; set; }
        public ICommand F2Command { get; set; }

        public ICommand CtrlWCommand { get; set; }
        public ICommand SpaceCommand { get; set; }

        public PainelEsquerdoTotalizacao(Seletor<IPainel> seletor)
        {
            _seletor = seletor;

            // Splitting needs at least two people.
            F2Command = new DelegateCommand(DividirConta, () => NumeroPessoasDivisaoConta > 1);
            CtrlWCommand = new DelegateCommand(() =>
            {
                EsconderDivisao();
                _seletor.Get<PainelTotalizacaoBase>().Informacao.ControlarFoco();
            });
            DivideCommand = new DelegateCommand(() =>
                {
                    // Hiding the list first clears any earlier shares; showing the count panel
                    // then resets the count to 2.
                    EsconderDivisao();
                    MostrarPainelDivisao = true;
                },
                () => _seletor.Get<PainelTotalizacaoBase>().Troco > 0);
            // Space toggles the current share only when that share has received nothing.
            SpaceCommand = new DelegateCommand(() => DivisoesConta.ItemSelecionado.Selecionar(),
                () => DivisoesConta.PossuiItemSelecionado && DivisoesConta.ItemSelecionado.PodeSelecionar());

            // Items added later are hooked here, so a selection toggle on any share re-raises
            // TotalSelecionado.
            DivisoesConta.WhenAdicionouItem.Subscribe(x => x.AlterouItemSelecionadoEvent += OnAlterouItemSelecionadoEvent);
        }

        private void EsconderDivisao()
        {
            MostrarPainelDivisao = false;
            MostrarListaDivisoes = false;
        }

        private void OnAlterouItemSelecionadoEvent(object sender, ItemDivisaoConta itemDivisaoConta)
        {
            RaisePropertyChanged(() => TotalSelecionado);
        }

        private void DividirConta()
        {
            // The shares are built before the panels switch, so the list shows filled, with the
            // first share already selected.
            AdicionarContas(NumeroPessoasDivisaoConta);
            MostrarPainelDivisao = false;
            MostrarListaDivisoes = true;
            _seletor.Get<PainelTotalizacaoBase>().Informacao.ControlarFoco();
        }

        public void FecharMethod()
        {
        }
        public void Load()
        {
        }

        public void UnLoad()
        {
            if (_seletor.Historico.All(x => x.GetType() != typeof(PainelBuscaCarteiraDigitalShipay))
                || _seletor.Historico.All(x => x.GetType() != typeof(PainelBuscaMeioPagamentoTerminalPos)))
            {
                EsconderDivisao();
            }
        }
        /// <summary>
        /// The panel is enabled only while the right-hand selector shows a panel of type T.
        /// </summary>
        public void Habilitar<T>(Seletor<IPainel> seletorDireito) => Habilitado = seletorDireito.Painel.Is<T>();
        public bool PodeVoltar() => false;
        public IReadOnlyCollection<string> Atalhos => new List<string>();
        public IEnumerable<ItemMenuAtalho> MenuRibbon => Enumerable.Empty<ItemMenuAtalho>();
        /// <summary>
        /// The compact keypad is used when the main window is narrower than 1680 units.
        /// </summary>
        public bool MostrarTecladoEspecieCompacto => Application.Current.MainWindow.ActualWidth < 1680;
        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
        }

        /// <summary>
        /// Sums what the selected shares owe, not what they received; paid shares are deselected
        /// and so never count.
        /// </summary>
        public decimal TotalSelecionado => DivisoesConta.Itens.Where(a => a.Selecionado).Sum(a => a.Valor);

        /// <summary>
        /// Returns the amount to charge now. That is the input itself when no share is selected,
        /// and otherwise the selected total or the accepted larger amount.
        /// </summary>
        public decimal AdicionarValor(decimal valor, ItemPagamentoViewModel itemPagamentoViewModel)
        {
            var especiePagamento = itemPagamentoViewModel.EspeciePagamento;

            // A payment smaller than the selected shares' total is rejected outright.
            if (valor < TotalSelecionado)
            {
                throw new Exception("Não é possível informar valor menor que o correspondente a parte dividida");
            }

            if (!DivisoesConta.Itens.Where(a => a.Selecionado).ToListEmptyWhenNull().Any())
            {
                return valor;
            }

            var valorSelecionado = TotalSelecionado;
            // Entering exactly the full remaining amount is taken as paying just the selected
            // shares.
            if (valor == _seletor.Get<PainelTotalizacaoBase>().Troco)
            {
                valor = valorSelecionado;
            }

            // At this point valor can only equal the selected total, because smaller values threw
            // above.
            if (valor <= valorSelecionado)
            {
                return ProcessarConfirmacaoValorRecebido(valor, itemPagamentoViewModel, especiePagamento, valorSelecionado, true);
            }

            // Only shares that are neither selected nor paid can take a redistributed remainder;
            // with none left, the excess is kept as change.
            var itens = DivisoesConta.Itens.Where(a => !a.Selecionado && a.ValorRecebido == 0).ToListEmptyWhenNull();
            if (itens.Count == 0)
            {
                return ProcessarConfirmacaoValorRecebido(valor, itemPagamentoViewModel, especiePagamento, valorSelecionado, true);
            }

            if (DialogoFactory.MostrarDialogoSimNao("O valor informado é maior que a soma dos itens selecionados.\nDeseja receber o valor e recalcular as demais partes?") != MessageBoxResult.Yes)
            {
                // When the user declines, only payment kinds with Codigo 1 or 4 may keep the
                // excess as change.
                if (especiePagamento.Codigo != 1
                    && especiePagamento.Codigo != 4)
                {
                    throw new Exception($"Não é permitido troco em {especiePagamento.Descricao}.");
                }
                return ProcessarConfirmacaoValorRecebido(valor, itemPagamentoViewModel, especiePagamento, valorSelecionado, true);
            }

            valorSelecionado = valor;

            // For example, remaining 100 and payment 50 over two untouched shares leaves 50, so
            // each gets 25. The remainder is clamped at zero when the payment covers everything.
            var valorRestoASerDividido = _seletor.Get<PainelTotalizacaoBase>().Troco - valor;
            if (valorRestoASerDividido < 0)
            {
                valorRestoASerDividido = 0;
            }
            // Truncation can leave cents over, which are added to the last share below; for 10
            // over 3 that gives 3.33, 3.33 and 3.34.
            var valorPorItemConta = (valorRestoASerDividido / itens.Count).TruncarDuasCasasDecimais();
            foreach (var itemDivisaoConta in itens)
            {
                // Here only the share's own Valor matters; the new item that ComValor returns is
                // not used.
                itemDivisaoConta.ComValor(valorPorItemConta);
            }

            var restoDiferenca = valorRestoASerDividido - itens.Sum(a => a.Valor);
            if(restoDiferenca > 0)
                itens.Last().Valor += restoDiferenca; 

            foreach (var item in itens)
            {
                // The changed shares are removed and added back to the list.
                DivisoesConta.Remover(item);
            }

            DivisoesConta.Adicionar(itens);

            DivisoesConta.WhenAdicionouItem.Subscribe(x => x.AlterouItemSelecionadoEvent -= OnAlterouItemSelecionadoEvent);
            DivisoesConta.WhenAdicionouItem.Subscribe(x => x.AlterouItemSelecionadoEvent += OnAlterouItemSelecionadoEvent);

            // registrarTroco is false here, so the selected shares' Valor is rewritten to the
            // accepted payment.
            return ProcessarConfirmacaoValorRecebido(valor, itemPagamentoViewModel, especiePagamento, valorSelecionado);
        }

        /// <summary>
        /// Returns valorSelecionado in every case. Confirmation is skipped for kinds with Codigo 2,
        /// 7, 24, 25, 26 or 27 and for ValeDetalhadoRestauranteViewModel; ConfirmarValorRecebido is
        /// public for recording those separately.
        /// </summary>
        private decimal ProcessarConfirmacaoValorRecebido(decimal valor, ItemPagamentoViewModel itemPagamentoViewModel, 
            EspeciePagamento especiePagamento, decimal valorSelecionado, bool registrarTroco = false)
        {
            if (especiePagamento.Codigo != 2
                && especiePagamento.Codigo != 7
                && especiePagamento.Codigo != 24
                && especiePagamento.Codigo != 26
                && especiePagamento.Codigo != 25
                && especiePagamento.Codigo != 27
                && !(itemPagamentoViewModel is ValeDetalhadoRestauranteViewModel))
            {
                ConfirmarValorRecebido(valor, itemPagamentoViewModel, registrarTroco);
            }

            return valorSelecionado;
        }

        /// <summary>
        /// Marks each selected share as received and moves the cursor to an unpaid share. Because
        /// receiving deselects, afterwards no paid share remains selected.
        /// </summary>
        public void ConfirmarValorRecebido(decimal valor, ItemPagamentoViewModel itemPagamentoViewModel, bool registrarTroco = false)
        {
            var especiePagamento = itemPagamentoViewModel.EspeciePagamento;

            var itens = DivisoesConta.Itens.Where(a => a.Selecionado).ToListEmptyWhenNull();
            if (!itens.Any())
                return;

            foreach (var item in itens)
            {
                // Without registrarTroco, each share's amount owed becomes an equal truncated part
                // of the payment.
                if (!registrarTroco)
                    item.Valor = (valor / itens.Count).TruncarDuasCasasDecimais();

                // With registrarTroco, each share receives exactly what it owes, and the excess
                // goes to the last share below so its Troco shows the change.
                item.ValorRecebido = registrarTroco ? item.Valor : (valor / itens.Count).TruncarDuasCasasDecimais();
                item.DescricaoEspecie = especiePagamento.Descricao;
            }

            var somaItens = itens.Sum(x => x.Valor);
            // For example, two shares owing 20 each and a payment of 50 receive 20 and 30, leaving
            // change of 10 on the last.
            itens.Last().ValorRecebido += valor - somaItens;

            DivisoesConta.Posicionar(x => x.ValorRecebido == 0);
            // The next unpaid share is selected automatically, so consecutive payments move
            // through the shares in order.
            if (DivisoesConta.PossuiItemSelecionado && DivisoesConta.ItemSelecionado.ValorRecebido == 0)
            {
                DivisoesConta.ItemSelecionado.Selecionar();
            }
        }

        public int NumeroPessoasDivisaoConta
        {
            get { return GetProperty(() => NumeroPessoasDivisaoConta); }
            set { SetProperty(() => NumeroPessoasDivisaoConta, value); }
        }

        /// <summary>
        /// Replaces every share with an equal split of the remaining amount, then selects the first
        /// one. For example, 100 over 3 gives 33.33 each, and the leftover 0.01 goes to the last
        /// share, which becomes 33.34.
        /// </summary>
        private void AdicionarContas(int numeroPessoasDivisaoConta)
        {
            DivisoesConta.Limpar();

            var troco = _seletor.Get<PainelTotalizacaoBase>().Troco;
            var valorPorItemConta = (troco / numeroPessoasDivisaoConta).TruncarDuasCasasDecimais();
            for (var i = 0; i < numeroPessoasDivisaoConta; i++)
            {
                // The item that ComValor returns is the one added to the list.
                DivisoesConta.Adicionar(ItemDivisaoConta.Criar().ComValor(valorPorItemConta));
            }

            var diferenca = troco - DivisoesConta.Itens.Sum(a => a.Valor);
            if (diferenca > 0)
                DivisoesConta.Itens.Last().Valor += diferenca;

            DivisoesConta.PosicionarNoPrimeiro();
            DivisoesConta.ItemSelecionado.Selecionar();
        }

        public bool MostrarPainelDivisao
        {
            get
            {
                return GetProperty(() => MostrarPainelDivisao);
            }
            set
            {
                SetProperty(() => MostrarPainelDivisao, value, () =>
                {
                    // Opening the count panel always starts from two people.
                    if (MostrarPainelDivisao)
                        NumeroPessoasDivisaoConta = 2;
                });
            }
        }

        public bool MostrarListaDivisoes
        {
            get
            {
                return GetProperty(() => MostrarListaDivisoes);
            }
            set
            {
                SetProperty(() => MostrarListaDivisoes, value, () =>
                {
                    // Hiding the list discards every share, including paid ones.
                    if (!MostrarListaDivisoes)
                        DivisoesConta.Limpar();
                });
            }
        }

        public bool Habilitado
        {
            get { return GetProperty(() => Habilitado); }
            set { SetProperty(() => Habilitado, value); }
        }
    }
}
