/*
 * Lets the operator pick a card payment method and type the card's first six digits, then finds
 * which Scanntech promotions accept that card and passes the result to the totalization panel.
 * SetarPromocoesScanntechMeioPagamento must run before Load, because Load builds the combo from
 * the descriptions it derives. SetarCallBack must run before EnterMethod or FecharMethod, since
 * both invoke the callback after returning to the previous panel. Load rebuilds both fields on
 * every call, and EnterMethod reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Cadastros.ProgramaFidelidade;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Modulo.PontoDeVendas.Aggregates.Scanntech;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelPromocaoScanntechMeioPagamento : PainelInteracao<PainelPromocaoScanntechMeioPagamento>
    {
        protected readonly IWService _service;
        protected readonly IEventPublisher _eventPublisher;
        protected Lista<Interfaces.IItemInteracao> _meiosPagamento;
        protected ItemInteracaoTextoLimitado _bin;
        protected IEnumerable<string> _descricaoMeiosPagamento;
        /// <summary>
        /// Full promotion list stored by SetarPromocoesScanntechMeioPagamento, which EnterMethod
        /// filters against the selected method and the typed BIN.
        /// </summary>
        private IEnumerable<PromocaoScanntech> _promocoesScanntechMeioPagamento;
        private ItemInteracaoComboBoxFocusable _comboBoxMeioPagamento;

        public PainelPromocaoScanntechMeioPagamento(){}

        public PainelPromocaoScanntechMeioPagamento(IWService service, IEventPublisher eventPublisher, Seletor<IPainel> seletorDireito) : base(seletorDireito)
        {
            _service = service;
            _eventPublisher = eventPublisher;
        }

        public override void Load()
        {
            // Resets the previous fields before Campos is emptied and rebuilt, so a reload starts
            // from blank inputs.
            _meiosPagamento?.Limpar();
            _bin?.Limpar();
            Campos.Clear();
            try
            {
                _meiosPagamento = new Lista<Interfaces.IItemInteracao>();
                // Throws if SetarPromocoesScanntechMeioPagamento was never called, and the catch
                // below then shows the error and returns to the previous panel.
                foreach (var promocao in _descricaoMeiosPagamento)
                {
                    // Each description becomes one option whose description and value are the same
                    // text. For example, promotions accepting "Visa" and "Master" give two
                    // options.
                    var meioPagamento = ItemInteracaoTexto.Criar().ComDescricao(promocao).ComValor(promocao).Build();
                    _meiosPagamento.Adicionar(meioPagamento);
                }
                _comboBoxMeioPagamento = ItemInteracaoComboBoxFocusable.Criar().ComDescricao("Cartão").ComValor(_meiosPagamento).Build();
                Campos.Add(_comboBoxMeioPagamento);
                // The limit of 6 matches the length check in EnterMethod.
                _bin = ItemInteracaoTextoLimitado.Criar().ComDescricao("6 primeiros dígitos do cartão").ComLimiteCaracteres(6).ComValor(string.Empty).Build();
                Campos.Add(_bin);

            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
                Seletor.Voltar();
            }
        }

        public override void UnLoad()
        {
        }
        
        public override bool PodeVoltar()
        {
            return true;
        }

        public override bool CanEnterMethod()
        {
            // Enter is allowed only after Load has created both fields.
            return _meiosPagamento.IsNotNull() && _bin.IsNotNull();
        }

        public override void Dispose()
        {
        }

        public override void FecharMethod()
        {
            base.FecharMethod();
            Seletor.Voltar();
            CallBack.Invoke();
        }

        protected override void F2Method()
        {
        }

        protected override bool CanF2Method()
        {
            return false;
        }

        public override void EnterMethod()
        {
            // A short BIN such as "4111" shows a prompt and keeps the panel open without changing
            // the totalization panel.
            if (_bin.Valor.IsNullOrEmpty() || _bin.Valor.Length != 6)
            {
                DialogoFactory.MostrarDialogoConfirma("Informe os 6 primeiros dígitos do cartão");
                return;
            }

            IList<PromocaoScanntech> promocaoScanntech = new List<PromocaoScanntech>();

            // A promotion is added once for each of its payment methods that matches the selected
            // description and lists the BIN, so it can appear more than once in the result.
            foreach (PromocaoScanntech promocao in _promocoesScanntechMeioPagamento.Where(x=>x.Detalhe.Condicao.FormasPagamento.Any(y=>y.Descricao.Equals(_comboBoxMeioPagamento.Valor.ItemSelecionado.To<ItemInteracaoTexto>().Descricao))))
            {
                foreach (FormaPagamento formaPagamento in promocao.Detalhe.Condicao.FormasPagamento.Where(x => x.Descricao.Equals(_comboBoxMeioPagamento.Valor.ItemSelecionado.To<ItemInteracaoTexto>().Descricao)))
                {
                    if (formaPagamento.Bins.Any(y => y.Equals(_bin.Valor)))
                    {
                        promocaoScanntech.Add(promocao);
                    }
                }
            }

            if (promocaoScanntech.Any())
            {
                Seletor.Get<PainelTotalizacaoBase>().SetarMeioPagamentoElegivelParaPromocao(promocaoScanntech);
                Seletor.Get<PainelTotalizacaoBase>().SetarBinInformado(_bin.Valor);
                // Debit is set only when every matching payment method of every eligible promotion
                // has CodigoTipoPagamento "13". A single match with another code makes it false.
                Seletor.Get<PainelTotalizacaoBase>().SetarDebito(promocaoScanntech.All(x=> x.Detalhe.Condicao.FormasPagamento.Where(y=>y.Descricao.Equals(_comboBoxMeioPagamento.Valor.ItemSelecionado.To<ItemInteracaoTexto>().Descricao)).All(y=>y.CodigoTipoPagamento.Equals("13"))));
            }
            else
            {
                // Clearing all three values stops a previously accepted card from staying applied
                // after an ineligible one.
                DialogoFactory.MostrarDialogoConfirma("Cartão não elegível para aplicação da promoção Scanntech");
                Seletor.Get<PainelTotalizacaoBase>().SetarMeioPagamentoElegivelParaPromocao(null);
                Seletor.Get<PainelTotalizacaoBase>().SetarBinInformado(null);
                Seletor.Get<PainelTotalizacaoBase>().SetarDebito(false);
            }
            Seletor.Voltar();
            CallBack.Invoke();
        }

        public override string Titulo
        {
            get { return string.Empty; }
        }

        public void SetarPromocoesScanntechMeioPagamento(IEnumerable<PromocaoScanntech> promocoesScanntechMeioPagamento)
        {
            _promocoesScanntechMeioPagamento = promocoesScanntechMeioPagamento;
            // Promotions whose FormasPagamento is null are skipped before flattening. The
            // remaining descriptions are de-duplicated, so two promotions that accept the same
            // method yield one combo option.
            List<string> descricaoMeiosPagamento = promocoesScanntechMeioPagamento.Where(x=>x.Detalhe.Condicao.FormasPagamento.IsNotNull()).SelectMany(x=>x.Detalhe?.Condicao?.FormasPagamento?.Select(y=>y.Descricao)).Distinct().ToListEmptyWhenNull();
            _descricaoMeiosPagamento = descricaoMeiosPagamento;
        }

        public void SetarCallBack(Action callBack)
        {
            CallBack = callBack;
        }

        public Action CallBack { get; protected set; }
    }
}
