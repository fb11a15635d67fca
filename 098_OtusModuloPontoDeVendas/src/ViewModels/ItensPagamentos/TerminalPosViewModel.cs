/*
 * POS terminal payment item whose typed amount opens a payment-method search panel instead of
 * being counted directly. Criar, ComEmissorService and ComSeletorDireito each store their argument
 * and return a new instance carrying both dependencies, so chained calls keep earlier settings.
 * The amount is counted only when AdicionarPagamentoTransacao receives a PagamentoTransacaoDto,
 * which is also kept in PagamentosTransacoes.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using EspeciePagamentoValueObjectService = MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos.EspeciePagamentoValueObjectService;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
	public class TerminalPosViewModel : ItemPagamentoViewModel, ITerminalPos
    {
        #region Constructors
        public TerminalPosViewModel() { }

        private TerminalPosViewModel(IEmissorService emissorService, Seletor<IPainel> seletorDireito)
        {
            EmissorService = emissorService;
            SeletorDireito = seletorDireito;
        }
        #endregion

        #region IProperties
        public IEmissorService EmissorService { get; protected set; }
        public Seletor<IPainel> SeletorDireito { get; protected set; }
        public override string Especie => $"[ M ] {Descricao}";
        /// <summary>
        /// Filled only by AdicionarPagamentoTransacao.
        /// </summary>
        public IList<PagamentoTransacaoDto> PagamentosTransacoes { get; protected set; } = new List<PagamentoTransacaoDto>();
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(27);
        public override int EspeciePagamentoPosicionar => 27;
        #endregion

        #region Methods

        public static TerminalPosViewModel Criar()
        {
            return new TerminalPosViewModel();
        }

        public TerminalPosViewModel ComEmissorService(IEmissorService emissorService)
        {
            EmissorService = emissorService;
            return Build();
        }

        public TerminalPosViewModel ComSeletorDireito(Seletor<IPainel> seletorDireito)
        {
            SeletorDireito = seletorDireito;
            return Build();
        }

        private TerminalPosViewModel Build()
        {
            // Only EmissorService and SeletorDireito are carried over; Valor and
            // PagamentosTransacoes are not copied.
            return new TerminalPosViewModel(EmissorService, SeletorDireito);
        }

        public override void SomarValor(decimal valor)
        {
            // The amount is set on the panel before it is selected, so the panel opens with it;
            // Valor here stays unchanged.
            SeletorDireito.Get<PainelBuscaMeioPagamentoTerminalPos>().SetarValor(valor);
            SeletorDireito.Selecionar<PainelBuscaMeioPagamentoTerminalPos>();
        }

        public void AdicionarPagamentoTransacao(PagamentoTransacaoDto pagamentoTransacao)
        {
            // Calls base.SomarValor directly, because the override above would reopen the search
            // panel instead of adding the transaction's Valor.
            base.SomarValor(pagamentoTransacao.Valor);
            PagamentosTransacoes.Add(pagamentoTransacao);
        }
        #endregion
    }
}
