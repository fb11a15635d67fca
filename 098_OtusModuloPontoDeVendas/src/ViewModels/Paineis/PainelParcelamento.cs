/*
 * Builds the installment-plan panel of the point of sale and turns a chosen payment form and a
 * total amount into a list of dated, valued installments. The constructor fills one combo box with
 * payment forms, and every selection change or edit of a form calls AdicionarParcelas, which
 * throws away the previous installment list and builds a new one. Callers set the total with
 * SetarValorParcelamento, and may set a preferred form or next-day due dates, before Load runs.
 * Load adds rows about the consumer and makes the first selection, F2 confirms the plan, and
 * UnLoad keeps the list only when it was confirmed.
 */
using DevExpress.Mvvm;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Threading;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// Installments are kept as one ItemInteracaoListaParcelamento inside Campos, next to the combo
    /// box and the consumer rows, and the Parcelas property finds that entry again each time it is
    /// read.
    /// </summary>
    public class PainelParcelamento : PainelInteracao<PainelParcelamento>, IPainelIndicaConsumidor
    {
        #region Atributos

        /// <summary>
        /// Account view models loaded once in the constructor; the same list is handed to every
        /// installment as its choice of accounts.
        /// </summary>
        private readonly List<ContaViewModel> _contas;
        /// <summary>
        /// Set only by F2Method and reset by Load; UnLoad reads it to decide whether the
        /// installment list stays in Campos.
        /// </summary>
        private bool _parcelamentoConfirmado;
        /// <summary>
        /// Total to split; AdicionarParcelas reads it, so it must be set before a form is selected
        /// or Load runs.
        /// </summary>
        private decimal _valorParcelamento;
        /// <summary>
        /// When true, RetornarDataVencimento gives every installment tomorrow's date, whatever the
        /// form says; UnLoad clears it.
        /// </summary>
        private bool _vencimentoParaDiaSeguinte;

        /// <summary>
        /// Assigned only in the parameterized constructor; holds the combined list of special and
        /// repository payment forms.
        /// </summary>
        private readonly ItemInteracaoComboBoxFocusable _comboBoxFormasPagamento;
        
        /// <summary>
        /// Preferred form matched by SetarFormaPagamento; Load selects it if set, otherwise the
        /// first entry.
        /// </summary>
        private ItemInteracaoFormaPagamento _formaPagamentoPessoa;

        /// <summary>
        /// Read-only rows inserted by Load and removed by UnLoad, so they are rebuilt with the
        /// current consumer on each load.
        /// </summary>
        private ItemInteracaoTextBlockDescricaoValorMesmaLinha _nome;
        private ItemInteracaoTextBlockDescricaoValorMesmaLinha _limite;
        private ItemInteracaoTextBlockDescricaoValorMesmaLinha _saldoLimite;
        private ItemInteracaoTextBlockDescricaoValorMesmaLinha _diaAcerto;
        /// <summary>
        /// Only created for a natural person who has authorized people; F2Method reads the ones
        /// marked as selected.
        /// </summary>
        private ItemInteracaoListaPessoaAutorizada _pessoasAutorizadas;

        #endregion

        #region Construtores

        /// <summary>
        /// Builds none of the panel's fields; the combo box and account list stay null.
        /// </summary>
        public PainelParcelamento()
        {
        }

        public PainelParcelamento(IRepositoryRead<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento.FormaPagamento> formaPagamentoRepositoryRead, IRepositoryRead<Conta> contaRepositoryRead, Seletor<IPainel> seletor)
            : base(seletor)
        {
            // Entries of the payment-form combo box, in display order: special entries first, then
            // repository forms.
            var lstComboBox = new Lista<IItemInteracao>();

            // The 'Nenhuma' and 'Personalizada' entries, where the operator types the installment
            // data, are offered only with the manual-payment-form permission.
            if (DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.PontoDeVenda, PermitirInformarFormaPagamentoManual>())
            {
                #region Forma pagamento 'Nenhuma'

                // Editable form whose installment count the operator sets; with 30 days to the
                // first installment and 30 between installments, three installments fall 30, 60
                // and 90 days after today.
                var formaPagamentoNenhuma = new FormaPagamento
                {
                    Descricao = "Nenhuma",
                    DiasIntervalo = 30,
                    DiasPrimeira = 30,
                    QuantidadeParcelas = 1
                };

                var itemNenhuma = ItemInteracaoBase<ItemInteracaoFormaPagamentoNenhuma, FormaPagamento>
                    .Criar()
                    .ComDescricao("Número de parcelas")
                    .ComValor(formaPagamentoNenhuma)
                    .Build();

                // Any property edit on this form rebuilds the installments, throttled by 200 ms so
                // quick typing gives a single rebuild.
                formaPagamentoNenhuma
                    .WhenPropertyChanged
                    .Throttle(TimeSpan.FromMilliseconds(200))
                    .SubscribeOn(new DispatcherSynchronizationContext())
                    .Subscribe(AdicionarParcelas);

                var lstNenhuma = new Lista<IItemInteracao>();

                lstNenhuma.Adicionar(itemNenhuma);

                // Wrapped in its own nested combo box; the selection handler below reaches the
                // editor through ItemSelecionado of this nested combo.
                var itemComboBoxNenhuma = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>
                    .Criar()
                    .ComDescricao("Nenhuma")
                    .ComValor(lstNenhuma)
                    .Build();

                lstComboBox.Adicionar(itemComboBoxNenhuma);

                #endregion

                #region Forma pagamento 'Personalizada'

                // Custom form: the first due date defaults to today and later ones follow
                // DiasIntervalo or FixarDiaVencimento in RetornarDataVencimento.
                var formaPagamentoPersonalizada = new FormaPagamento
                {
                    Descricao = "Personalizada",
                    Personalizada = true,
                    PrimeiroVencimento = DateTime.Today,
                    DiasIntervalo = 30,
                    QuantidadeParcelas = 1
                };

                var itemPersonalizada = ItemInteracaoBase<ItemInteracaoFormaPagamentoPersonalizada, FormaPagamento>
                    .Criar()
                    .ComDescricao("Primeiro vencimento")
                    .ComValor(formaPagamentoPersonalizada)
                    .Build();

                formaPagamentoPersonalizada
                    .WhenPropertyChanged
                    .Throttle(TimeSpan.FromMilliseconds(200))
                    .SubscribeOn(new DispatcherSynchronizationContext())
                    .Subscribe(AdicionarParcelas);

                var lstPersonalizada = new Lista<IItemInteracao>();

                lstPersonalizada.Adicionar(itemPersonalizada);

                var itemComboBoxPersonalizada = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>
                    .Criar()
                    .ComDescricao("Personalizada")
                    .ComValor(lstPersonalizada)
                    .Build();

                lstComboBox.Adicionar(itemComboBoxPersonalizada);

                #endregion
            }

            // Active repository forms, sorted by description.
            var lstFormasPagamento = formaPagamentoRepositoryRead.Find(EntitySpecification<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento.FormaPagamento>.Ativo()).
                OrderBy(x => x.Descricao);

            // Keeps only forms with a month-of-first-due-date reference or a positive number of
            // days to the first installment, and copies each into a FormaPagamento so the rest of
            // the panel reads one shape; fields the form lacks become 0 or null.
            lstComboBox.Adicionar(lstFormasPagamento.Where(x => x is MesReferenciaPrimeiraParcela || x.To<IFormaPagamentoDiasPrimeiroVencimento>().DiasPrimeiraParcela > 0).
                Select(x => ItemInteracaoBase<ItemInteracaoFormaPagamento, FormaPagamento>.Criar().
                ComDescricao(x.Descricao).ComValor(new FormaPagamento
                {
                    Id = x.Id,
                    Descricao = x.Descricao,
                    DiasIntervalo = x.DiasIntervalo,
                    DiasPrimeira = x.To<IFormaPagamentoDiasPrimeiroVencimento>()?.DiasPrimeiraParcela ?? 0,
                    MesPrimeiroVencimento = x.To<MesReferenciaPrimeiraParcela>()?.MesPrimeiroVencimento ?? 0,
                    DiaPrimeiroVencimento = x.To<MesReferenciaPrimeiraParcela>()?.DiaPrimeiroVencimento ?? 0,
                    QuantidadeParcelas = x.QuantidadeParcela,
                    TaxaJuro = x.TaxaJuro,
                    Intervalo = x.To<DiasDinamicosReferenciaPrimeiraParcela>()?.Intervalo
                }).Build()));

            _comboBoxFormasPagamento = ItemInteracaoBase<ItemInteracaoComboBoxFocusable, Lista<IItemInteracao>>
                .Criar()
                .ComDescricao("Formas de pagamento")
                .ComValor(lstComboBox)
                .Build();

            // Selection changes are throttled by 200 ms and repeated values are dropped, then the
            // installments are rebuilt for the new form.
            _comboBoxFormasPagamento
                .Valor
                .WhenAlterouItemSelecionado
                .Throttle(TimeSpan.FromMilliseconds(200))
                .DistinctUntilChanged()
                .SubscribeOn(new DispatcherSynchronizationContext())
                .Subscribe(x =>
                {
                    // A repository form is selected directly; otherwise the selection is a nested
                    // combo whose selected editor holds the 'Nenhuma' or 'Personalizada' form.
                    var item = x as ItemInteracaoFormaPagamento;

                    if (item != null)
                    {
                        AdicionarParcelas(item.Valor);
                    }
                    else
                    {
                        var itemForma = (x as ItemInteracaoComboBox)?.Valor.ItemSelecionado;

                        var formaPagamento = (itemForma as ItemInteracaoFormaPagamentoNenhuma)?.Valor ??
                            (itemForma as ItemInteracaoFormaPagamentoPersonalizada)?.Valor;

                        // A nested combo with no selected editor leaves the current installments
                        // unchanged.
                        if (formaPagamento != null)
                        {
                            AdicionarParcelas(formaPagamento);
                        }
                    }
                });

            Campos.Add(_comboBoxFormasPagamento);

            #region Contas

            // Every active account, wrapped once so each rebuild reuses the same view models.
            var contas = contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo());

            _contas = new List<ContaViewModel>(contas.Select(x => ContaViewModel.Criar().ComConta(x)));

            #endregion
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Rebuilds the installment list from scratch: it removes the old list, works out the first
        /// due date, creates QuantidadeParcelas installments with equal rounded values and chained
        /// due dates, and adds the new list to Campos.
        /// </summary>
        protected void AdicionarParcelas(FormaPagamento item)
        {
            RemoverParcelas();

            // Default account comes from the fiscal document panel's species–account relation,
            // which must be registered in Seletor.
            var relacaoEspecieConta = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.
                ObterRelacaoEspecieConta(3, string.Empty);

            // The client's reference account wins over the species default when it is one of the
            // loaded accounts.
            var contaRelacionada = ObterContaDoCliente()?.Conta ?? relacaoEspecieConta.Conta;

            var parcelas = new Lista<Parcela>();
            var vencimento = this.ObterPrimeiroVencimento(item);

            // Forms with a fixed first-due month use that month and day, moved to next year when
            // the month has already passed. For example, in November with month 3 and day 10 the
            // date is 10 March of the next year. new DateTime throws if the day does not exist in
            // that month.
            if (item.MesPrimeiroVencimento > 0)
            {
                int anoVencimento = DateTime.Today.Year;
                if (DateTime.Today.Month > item.MesPrimeiroVencimento)
                    anoVencimento = anoVencimento + 1;

                vencimento = DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor ?
                     new DateTime(anoVencimento, item.MesPrimeiroVencimento, item.DiaPrimeiroVencimento).ObterDataEmDiaUtil() :
                     new DateTime(anoVencimento, item.MesPrimeiroVencimento, item.DiaPrimeiroVencimento);
            }

            // One reference per installment, indexed by order minus one.
            var lstSequenciaReferencia = Referencia.GerarSequencia(item.QuantidadeParcelas).ToArray();

            for (int j = 1; j <= item.QuantidadeParcelas; j++)
            {
                // vencimento is passed by ref, so each call moves it forward and the next
                // installment counts from the date just given.
                var parcela =
                    Parcela.Criar()
                        .ComOrdem(j)
                        .ComVencimento(RetornarDataVencimento(ref vencimento, j, item))
                        .ComEspecie(new Dinheiro())
                        .ComContas(_contas)
                        .ComContaRelacionada(contaRelacionada)
                        .ComValor(
                            (_valorParcelamento / item.QuantidadeParcelas).ArredondarParaDuasCasasDecimais())
                        .ComReferencia(lstSequenciaReferencia[j - 1])
                        .ComTaxaJuro(item.TaxaJuro)
                        .Build();

                // Edits made by the operator on one installment cascade to the installments of
                // higher order only.
                parcela.WhenPropertyChanged.Subscribe(x =>
                {
                    switch (x.EventArgs.PropertyName)
                    {
                        case "ContaSelecionada":

                            // A changed account is copied to every later installment.
                            foreach (var parcelaItem in Parcelas.Valor.Itens.Where(a => a.Ordem > parcela.Ordem).ToListEmptyWhenNull())
                            {
                                parcelaItem.ContaSelecionada = parcela.ContaSelecionada;
                            }
                            break;

                        case "Vencimento":

                            ReajustarDiaVencimentoParcelaOrdemMaior(parcela);

                            break;

                        case "Valor":

                            ReajustarValorParcelaOrdemMaior(parcela);

                            break;
                    }
                });

                parcelas.Adicionar(parcela);
            }

            // Rounding can leave the sum short of or above the total, and the first installment
            // absorbs the difference. For example, 100 split into 3 gives 33.33 three times, so
            // the first becomes 33.34.
            var primeiraParcela = parcelas.Itens.FirstOrDefault();

            if (primeiraParcela != null)
            {
                primeiraParcela.Valor = primeiraParcela.Valor + (this._valorParcelamento - parcelas.Itens.Sum(x => x.Valor));
            }

            Campos.Add(ItemInteracaoBase<ItemInteracaoListaParcelamento, Lista<Parcela>>.Criar().ComDescricao("Parcelas").ComValor(parcelas).ComValorParcelamento(this._valorParcelamento).Build());
        }

        /// <summary>
        /// Returns the loaded account matching the consumer's ContaReferencia, or null when the
        /// chain is empty, the id is default, or no loaded account has that id.
        /// </summary>
        private ContaViewModel ObterContaDoCliente()
        {
            var contaReferencia = Seletor.Get<PainelDocumentoFiscal>()?.Consumidor?.Pessoa?.Cliente?.
                ContaReferencia ?? ObjectId.Empty;

            if (contaReferencia.IsDefaultOrEmpty() == false)
            {
                return _contas.FirstOrDefault(x => x.Id.Equals(contaReferencia));
            }
            return null;
        }

        /// <summary>
        /// Start date for the due-date chain. Custom forms use the chosen date, or today when it is
        /// unset. Dynamic-interval forms use now plus the first offset, keeping the time of day.
        /// Other forms use today unless they carry a month reference, which then rolls over to next
        /// year as in AdicionarParcelas.
        /// </summary>
        private DateTime ObterPrimeiroVencimento(FormaPagamento formaPagamento)
        {
            if (formaPagamento.IsNotNull() && formaPagamento.Personalizada)
                return formaPagamento.PrimeiroVencimento == DateTime.MinValue ?
                       DateTime.Today : formaPagamento.PrimeiroVencimento.Date;

            if (formaPagamento.IsNotNull() && formaPagamento.Intervalo?.Any() == true)
            {
                return DateTime.Now.AddDays(formaPagamento.Intervalo.FirstOrDefault().ToInt());
            }

            if (formaPagamento.IsNull() || formaPagamento.Is<MesReferenciaPrimeiraParcela>() == false)
            {
                return DateTime.Today;
            }

            var anoVencimento = DateTime.Today.Year;
            if (DateTime.Today.Month > formaPagamento.MesPrimeiroVencimento)
            {
                anoVencimento = anoVencimento + 1;
            }

            return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor ?
                     new DateTime(anoVencimento, formaPagamento.MesPrimeiroVencimento, formaPagamento.DiaPrimeiroVencimento).ObterDataEmDiaUtil() :
                     new DateTime(anoVencimento, formaPagamento.MesPrimeiroVencimento, formaPagamento.DiaPrimeiroVencimento);
        }

        /// <summary>
        /// Must come before the form selection that builds the installments; a value of zero gives
        /// installments of zero, which F2Method refuses.
        /// </summary>
        public void SetarValorParcelamento(decimal valor)
        {
            _valorParcelamento = valor;
        }

        public void SetarVencimentoParaDiaSeguinte()
        {
            _vencimentoParaDiaSeguinte = true;
        }

        /// <summary>
        /// Only repository forms, not the special entries, are matched by Id; a default id is
        /// ignored, and no match leaves the preference null.
        /// </summary>
        public void SetarFormaPagamento(ObjectId formaPagamentoReferencia)
        {
            if (formaPagamentoReferencia.ToString().IsObjectIdDefaultOrEmpty() == false)
            {
                this._formaPagamentoPessoa = this._comboBoxFormasPagamento.Valor.Itens.OfType<ItemInteracaoFormaPagamento>().FirstOrDefault(x => x.Valor.Id == formaPagamentoReferencia);
            }
        }

        #endregion

        #region Métodos privados

        /// <summary>
        /// Disposes and detaches the current list so the next one, or a new load, starts empty;
        /// with no list it does nothing.
        /// </summary>
        private void RemoverParcelas()
        {
            if (Parcelas == null)
                return;

            Parcelas.Dispose();
            Campos.Remove(Parcelas);
        }

        /// <summary>
        /// Due today moves to tomorrow, then later installments keep their own year and month but
        /// take the edited day, capped at 28 for February and at 30 otherwise. For example, day 31
        /// gives 30 March and 28 February.
        /// </summary>
        private void ReajustarDiaVencimentoParcelaOrdemMaior(Parcela parcela)
        {
            if (Parcelas == null)
                return;

            if (parcela.Vencimento == DateTime.Today)
            {
                parcela.Vencimento = DateTime.Today.AddDays(1);
            }

            //Seta o mesmo dia de vencimento que o informado pelo usuário na parcela ordem maior para as demais parcelas
            foreach (var parcelaItem in Parcelas.Valor.Itens.Where(a => a.Ordem > parcela.Ordem).ToListEmptyWhenNull())
            {
                parcelaItem.Vencimento = parcela.Vencimento.Day > 28 && parcelaItem.Vencimento.Month == 2 ?
                   new DateTime(parcelaItem.Vencimento.Year, parcelaItem.Vencimento.Month, 28) :
                   parcela.Vencimento.Day > 30 ? new DateTime(parcelaItem.Vencimento.Year, parcelaItem.Vencimento.Month, 30) :
                   new DateTime(parcelaItem.Vencimento.Year, parcelaItem.Vencimento.Month, parcela.Vencimento.Day);
            }
        }

        /// <summary>
        /// Runs only while the list reports a nonzero Diferenca. What is left of the total after
        /// the installments up to the edited one is split evenly among the later ones, and the last
        /// of them also gets Diferenca. For example, a total of 300 with the first installment set
        /// to 120 gives 90 each to two later installments.
        /// </summary>
        private void ReajustarValorParcelaOrdemMaior(Parcela parcela)
        {
            if (Parcelas == null || Parcelas.Diferenca == 0m)
                return;

            var parcelaRestantes = Parcelas.Valor.Itens.Where(a => a.Ordem > parcela?.Ordem).ToListEmptyWhenNull();

            // Soma os valores das parcelas até a atual.
            var valorParcelasAnteriores = Parcelas.Valor.Itens.Where(a => a.Ordem <= parcela?.Ordem).ToListEmptyWhenNull().Sum(a => a.Valor);

            foreach (var parcelaRestante in parcelaRestantes)
            {
                parcelaRestante.Valor = ((Parcelas.ValorParcelamento - valorParcelasAnteriores) / parcelaRestantes.Count).
                    ArredondarParaDuasCasasDecimais();

                if (parcelaRestante.Ordem == parcelaRestantes.LastOrDefault()?.Ordem)
                {
                    parcelaRestante.Valor += Parcelas.Diferenca;
                }
            }
        }

        /// <summary>
        /// Null when no list exists; because AdicionarParcelas removes the old list before adding a
        /// new one, the first match is the current list.
        /// </summary>
        public ItemInteracaoListaParcelamento Parcelas
            => Campos.FirstOrDefault(x => x is ItemInteracaoListaParcelamento) as ItemInteracaoListaParcelamento;

        /// <summary>
        /// Due date for one installment. It returns the date and may move the shared vencimento
        /// forward for the next call. When the setting to avoid weekend due dates is on, most dates
        /// are passed through ObterDataEmDiaUtil.
        /// </summary>
        private DateTime RetornarDataVencimento(ref DateTime vencimento, int ordemParcela, FormaPagamento item)
        {
            // The next-day mode overrides every form and uses now plus one day, time included.
            if (_vencimentoParaDiaSeguinte)
            {
                return DateTime.Now.AddDays(1);
            }

            if (item?.Personalizada == true)
            {
                #region Personalizada

                if (ordemParcela == 1)
                {
                    return vencimento;
                }

                // After the first installment, step one calendar month when the day is fixed,
                // otherwise DiasIntervalo days. For example, a first date of 10 March and an
                // interval of 15 gives 25 March and then 9 April.
                vencimento = item.FixarDiaVencimento ? vencimento.AddMonths(1) : vencimento.AddDays(item.DiasIntervalo);

                return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor ? vencimento.ObterDataEmDiaUtil() : vencimento;

                #endregion
            }
            else if (item?.Intervalo?.Any() == true)
            {
                #region Dia com intervalo dinâmico

                if (ordemParcela == 1)
                {
                    return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor ? vencimento.ObterDataEmDiaUtil() : vencimento;
                }

                // Each later installment is offset from now by its own entry in Intervalo, not
                // from the previous date; ElementAt throws when Intervalo has fewer entries than
                // the installment count.
                int diasDoVencimento = item.Intervalo.ElementAt(ordemParcela - 1);

                return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor ? DateTime.Now.AddDays(diasDoVencimento.ToInt()).ObterDataEmDiaUtil() :
                    DateTime.Now.AddDays(diasDoVencimento.ToInt()); 

                #endregion
            }
            else
            {
                #region Dia padrão

                // A consumer without a settlement day gives 0, so dates just add days.
                var diaAcerto = Consumidor?.DiaAcerto ?? 0;
                var diasPrimeiraParcela = item.DiasPrimeira;         //dias para primeira parcela
                var diasIntervaloDiferente = item.DiasIntervalo;     //dias para as próximas parcelas.
                var mesPrimeiroVencimento = item.MesPrimeiroVencimento;

                // Zero days to the first installment means the first is due on the start date,
                // with no weekend adjustment.
                if (ordemParcela == 1 && diasPrimeiraParcela == 0)
                {
                    return vencimento;
                }

                // dataBase keeps the date before this step and is passed to
                // ObterVencimentoNoDiaAcerto together with the moved date.
                var dataBase = vencimento;
                vencimento = vencimento.AddDays(ordemParcela == 1 ? diasPrimeiraParcela : diasIntervaloDiferente);

                if (diaAcerto == 0)
                {
                    return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor ? vencimento.ObterDataEmDiaUtil() : vencimento;
                }

                // With no month reference and no interval, the first installment is pushed one
                // more month before it is aligned to the settlement day.
                if (ordemParcela == 1 && mesPrimeiroVencimento == 0 && diasIntervaloDiferente == 0)
                {
                    vencimento = vencimento.AddMonths(1);
                }

                //Calcula próximo dia de acerto.
                vencimento = vencimento.ObterVencimentoNoDiaAcerto(diaAcerto, dataBase);

                return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor ?
                    vencimento.ObterDataEmDiaUtil() : vencimento;
                #endregion
            }
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// True only after a successful F2 within the current load.
        /// </summary>
        public bool Confirmado => _parcelamentoConfirmado;

        #endregion

        #region Override PainelInteracao

        public override void Load()
        {
            // Each load starts unconfirmed, so leaving without F2 discards the installments on
            // UnLoad.
            _parcelamentoConfirmado = false;

            var comboBox = Campos.FirstOrDefault(a => a is ItemInteracaoComboBoxFocusable) as ItemInteracaoComboBoxFocusable;

            // Without the permission and with no repository form passing the filter the combo is
            // empty; the panel shows the message and goes back without building anything.
            if (comboBox == null || comboBox.Valor.Itens.Count == 0)
            {
                DialogoFactory.MostrarDialogoConfirma("Usuário não pode informar quantidade de parcelas manualmente e " +
                    "nenhuma forma de pagamento foi localizada", false);

                Seletor.Voltar();
                return;
            }

            _nome = ItemInteracaoBase<ItemInteracaoTextBlockDescricaoValorMesmaLinha, string>
                .Criar()
                .ComDescricao("Pessoa:")
                .ComValor(Consumidor?.Nome)
                .Build();

            // Consumer rows go at fixed positions 0 to 3 above the combo box; they stay empty text
            // when no consumer is set.
            Campos.Insert(0, _nome);

            _limite = ItemInteracaoBase<ItemInteracaoTextBlockDescricaoValorMesmaLinha, string>
                .Criar()
                .ComDescricao("Limite:")
                .ComValor(Consumidor?.LimiteDeCredito.FormatarCampoValor())
                .Build();

            Campos.Insert(1, _limite);

            _saldoLimite = ItemInteracaoBase<ItemInteracaoTextBlockDescricaoValorMesmaLinha, string>
                .Criar()
                .ComDescricao("Saldo limite:")
                .ComValor(Consumidor?.SaldoLimiteDeCredito.FormatarCampoValor())
                .Build();

            Campos.Insert(2, _saldoLimite);

            _diaAcerto = ItemInteracaoBase<ItemInteracaoTextBlockDescricaoValorMesmaLinha, string>
                .Criar()
                .ComDescricao("Dia de acerto:")
                .ComValor(Consumidor?.DiaAcerto.ToString())
                .Build();

            Campos.Insert(3, _diaAcerto);

            // Authorized people are listed only for a natural person with a non-empty list, at
            // position 4.
            if (Consumidor?.Pessoa.IsFisica == true && Consumidor.Pessoa.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Fisica>().
                PessoasAutorizadas.IsNotNull() && Consumidor.Pessoa.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Fisica>().PessoasAutorizadas.Any())
            {
                _pessoasAutorizadas = ItemInteracaoBase<ItemInteracaoListaPessoaAutorizada, Lista<ItemPessoaAutorizada>>
                    .Criar()
                    .ComDescricao("Pessoas autorizadas:")
                    .ComValor(new Lista<ItemPessoaAutorizada>(Consumidor?.Pessoa?.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Fisica>().PessoasAutorizadas
                        .Select(x => ItemPessoaAutorizada.Criar().ComNome(x))))
                    .Build();

                Campos.Insert(4, _pessoasAutorizadas);
            }

            // Selects the preferred form when one was matched by SetarFormaPagamento, otherwise
            // the first entry, which is 'Nenhuma' when the permission exists.
            if (_formaPagamentoPessoa.IsNotNull())
            {
                comboBox.Valor.Posicionar(x => x == _formaPagamentoPessoa);
            }
            else
            {
                comboBox.Valor.PosicionarNoPrimeiro();
            }

            comboBox.Valor.ItemSelecionado.ToDo((ItemInteracaoComboBox itemComboBox) =>
            {
                var itemNenhuma = itemComboBox.Valor.ItemSelecionado as ItemInteracaoFormaPagamentoNenhuma;

                if (itemNenhuma != null)
                {
                    itemNenhuma.Valor.QuantidadeParcelas = 1;

                    AdicionarParcelas(itemNenhuma.Valor);
                }
                else
                {
                    var itemPersonalizada = itemComboBox.Valor.ItemSelecionado as ItemInteracaoFormaPagamentoPersonalizada;

                    if (itemPersonalizada == null)
                        return;

                    AdicionarParcelas(itemPersonalizada.Valor);
                }
            });

            // A directly selected repository form builds its installments at once, without waiting
            // for the throttled subscription.
            comboBox.Valor.ItemSelecionado.ToDo((ItemInteracaoFormaPagamento item) =>
            {
                AdicionarParcelas(item.Valor);
            });
        }

        public override void UnLoad()
        {
            // A confirmed list stays in Campos so the caller can read Parcelas after the panel
            // closes.
            if (!_parcelamentoConfirmado)
            {
                RemoverParcelas();
            }

            // Clears the per-sale settings so the next sale starts with the defaults.
            _formaPagamentoPessoa = null;
            _vencimentoParaDiaSeguinte = false;
            Campos.RemoveIfExists(_nome);
            Campos.RemoveIfExists(_limite);
            Campos.RemoveIfExists(_saldoLimite);
            Campos.RemoveIfExists(_diaAcerto);
            Campos.RemoveIfExists(_pessoasAutorizadas);
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Confirms only when a list exists, has a selected item and every installment has a value
        /// above zero. It writes a note naming the selected authorized people, singular or plural,
        /// on every installment, marks the plan confirmed and goes back.
        /// </summary>
        protected override void F2Method()
        {
            var itemListaParcelamento = Campos.FirstOrDefault(a => a is ItemInteracaoListaParcelamento) as ItemInteracaoListaParcelamento;

            if (itemListaParcelamento != null && itemListaParcelamento.Valor.PossuiItemSelecionado &&
                    itemListaParcelamento.Valor.Itens.All(x => x.Valor > 0))
            {
                string observacao = (_pessoasAutorizadas?.Valor?.Itens?.Any(x => x.Selecionado) == true) ?
                    _pessoasAutorizadas.Valor.Itens.Count(x => x.Selecionado) == 1 ?
                        $"Pessoa autorizada que efetuou a compra: {string.Join("; ", _pessoasAutorizadas.Valor.Itens.Where(x => x.Selecionado).Select(y => y.Nome)).Trim()}" :
                            $"Pessoas autorizadas que efetuaram a compra: {string.Join("; ", _pessoasAutorizadas.Valor.Itens.Where(x => x.Selecionado).Select(y => y.Nome)).Trim()}" :
                                string.Empty;

                foreach (var item in Parcelas.Valor.Itens)
                {
                    item.ComObservacao(observacao);
                }

                _parcelamentoConfirmado = true;

                Seletor.Voltar();
            }
        }

        /// <summary>
        /// Enabled only when installments exist, they add up exactly to the total (Diferenca zero)
        /// and none is due before today.
        /// </summary>
        protected override bool CanF2Method()
        {
            if (Parcelas != null && Parcelas.Valor.Itens.Any() == true && Parcelas.Diferenca == 0 &&
                Parcelas.Valor.Itens.Any(x => x.Vencimento.Date < DateTime.Now.Date) == false)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Consumer is read from the totalization panel, while IndicarConsumidor below passes the
        /// consumer on to the fiscal document panel.
        /// </summary>
        public ConsumidorLocal Consumidor => Seletor.Get<PainelTotalizacaoEmissorBase>().Consumidor;

        public override string Titulo => "Parcelamento";

        #endregion

        #region Inteface IPainelIndicaConsumidor

        /// <summary>
        /// Forwards the consumer to the fiscal document panel; this panel keeps no copy of its own.
        /// </summary>
        public void IndicarConsumidor(ConsumidorLocal consumidor)
        {
            Seletor.Get<PainelDocumentoFiscal>().IndicarConsumidor(consumidor);
        }

        #endregion
    }
}
