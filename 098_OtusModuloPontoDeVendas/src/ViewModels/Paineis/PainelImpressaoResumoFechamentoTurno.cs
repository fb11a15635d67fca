/*
 * Lets the operator search for shifts between two dates and print a summary of one shift's
 * closing, with three optional sections. The constructor builds the input fields and inserts them
 * into Campos in a fixed order: the two dates, three on/off flags, a Pesquisar button bound to
 * F3Command, then the shift list. F3 runs Pesquisar, which replaces _turnos and refills the list
 * from the remote turn service. F2 passes the selected shift and the flags to
 * ImpressaoTurnoService, and it is enabled only after a search has returned shifts. Both actions
 * show exceptions through HelperException instead of letting them propagate.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Application.Main.Dto.Movimentacoes.Turnos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelImpressaoResumoFechamentoTurno : PainelInteracao<PainelImpressaoResumoFechamentoTurno>
    {
        #region [ Atributos ]

        private readonly IEmissorService _emissorService;
        private readonly IWService _service;

        private readonly ItemInteracaoDataFocusable _dataInicial;
        private readonly ItemInteracaoData _dataFinal;
        readonly ItemInteracaoBoleano _imprimirItensVendidos;
        readonly ItemInteracaoBoleano _imprimirMovimentacoesPrazo;
        readonly ItemInteracaoBoleano _imprimirLancamentosManuais;
        readonly ItemInteracaoListaTurno _listaTurno;

        /// <summary>
        /// Starts as an empty list rather than null, so CanF2Method's Any() returns false before
        /// the first search. Pesquisar replaces it on each search.
        /// </summary>
        private IEnumerable<TurnoDto> _turnos = new List<TurnoDto>();

        #endregion

        #region [ Construtores ]

        /// <summary>
        /// Assigns none of the services or fields; the working panel is built by the other
        /// constructor.
        /// </summary>
        public PainelImpressaoResumoFechamentoTurno() { }

        public PainelImpressaoResumoFechamentoTurno(IEmissorService emissorService, IWService service, Seletor<IPainel> seletorDireito)
            : base(seletorDireito)
        {
            _emissorService = emissorService;
            _service = service;

            // Both dates default to now, so PodePesquisar starts true because the start and end
            // days are equal.
            _dataInicial = ItemInteracaoBase<ItemInteracaoDataFocusable, DateTime>.Criar().ComDescricao("Data inicial").ComValor(DateTime.Now).Build();
            _dataFinal = ItemInteracaoBase<ItemInteracaoData, DateTime>.Criar().ComDescricao("Data final").ComValor(DateTime.Now).Build();
            _imprimirItensVendidos = ItemInteracaoBase<ItemInteracaoBoleano, bool>.Criar().ComDescricao("Imprimir itens vendidos").ComValor(false).Build();
            _imprimirMovimentacoesPrazo = ItemInteracaoBase<ItemInteracaoBoleano, bool>.Criar().ComDescricao("Imprimir lista de vendas a prazo").ComValor(false).Build();
            _imprimirLancamentosManuais = ItemInteracaoBase<ItemInteracaoBoleano, bool>.Criar().ComDescricao("Imprimir lançamentos manuais no caixa").ComValor(false).Build();
            // Created before the button below because the button captures this instance as its
            // Command; assigning F3Command later would leave the button bound to null.
            F3Command = new DelegateCommand(Pesquisar, PodePesquisar);
            _listaTurno = ItemInteracaoBase<ItemInteracaoListaTurno, Lista<ItemTurno>>.Criar().ComValor(new Lista<ItemTurno>()).Build();

            // Insert indices 0 to 6 fix the on-screen order: dates, flags, search button, then the
            // result list.
            Campos.Insert(0, _dataInicial);
            Campos.Insert(1, _dataFinal);
            Campos.Insert(2, _imprimirItensVendidos);
            Campos.Insert(3, _imprimirMovimentacoesPrazo);
            Campos.Insert(4, _imprimirLancamentosManuais);
            Campos.Insert(5, ItemInteracaoBase<ItemInteracaoButton, Button>.Criar().ComValor(new Button()
            {
                Content = "Pesquisar",
                Tag = "F3",
                HorizontalAlignment = HorizontalAlignment.Left,
                Command = F3Command,

            }).Build());
            Campos.Insert(6, _listaTurno);
        }

        #endregion

        #region [ Metodos Privados ]

        private void Pesquisar()
        {
            try
            {
                // Canal runs the lambda against ITurnoModuleService and returns its value; .Result
                // blocks this thread until the async call finishes. Only the Date parts are sent,
                // so times are ignored: 10:00 to 09:00 on the same day still queries that whole
                // day. A null reply becomes an empty list so Any and Select below stay valid.
                _turnos = _service.Canal<ITurnoModuleService, IEnumerable<TurnoDto>>(service => service.ObterTurnosPorPeriodoAsync(_dataInicial.Valor.Date, _dataFinal.Valor.Date).Result)
                          ?? new List<TurnoDto>();

                // Cleared first so a new search replaces the previous results instead of appending
                // to them.
                _listaTurno.Valor.Limpar();
                // Each item keeps the DTO itself through ComTurno, and F2Method reads it back
                // through ItemSelecionado.Turno.
                _listaTurno.Valor.Adicionar(_turnos.Select(turno =>
                              ItemTurno.Criar()
                                  .ComDataAbertura(turno.DataHoraAbertura)
                                  .ComDataFechamento(turno.Fechamento.DataHoraFechamento)
                                  .ComUsuario(turno.Usuario.Nome)
                                  .ComTurno(turno)));
            }
            catch (Exception e)
            {
                // If the service call throws, _turnos and the list keep their previous contents,
                // because the assignment never happens.
                HelperException.ShowLastException(e);
            }

        }

        private bool PodePesquisar()
        {
            // Compares whole days and allows equal ones: a start on the 5th and an end on the 4th
            // returns false, which disables F3Command and its button.
            return _dataInicial.Valor.Date <= _dataFinal.Valor.Date;
        }

        #endregion

        #region [ Propriedades ]

        public override string Titulo
        {
            get { return "Imprimir resumo de turno"; }
        }
        public override string DescricaoDoBotao
        {
            get
            {
                return "Imprimir";
            }
        }

        public ICommand F3Command { get; set; }

        #endregion

        #region [ Metodos Protegidos ]

        /// <summary>
        /// Sends the selected shift's DTO and its Id, then the flags in this order: items sold,
        /// credit-sale list, manual cash entries.
        /// </summary>
        protected override void F2Method()
        {
            try
            {
                // A new ImpressaoTurnoService is built on every print from the same emitter and
                // web service.
                var service = new ImpressaoTurnoService(_emissorService, _service);
                service.ObterRelatorioResumoFechamentoDeTurnoSintetico(_listaTurno.Valor.ItemSelecionado.Turno, _listaTurno.Valor.ItemSelecionado.Turno.Id, _imprimirItensVendidos.Valor, _imprimirMovimentacoesPrazo.Valor, _imprimirLancamentosManuais.Valor);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Depends only on whether the last search returned at least one shift.
        /// </summary>
        protected override bool CanF2Method()
        {
            return _turnos.Any();
        }

        #endregion
        #region [ Metodos Publicos ]

        public override void Load()
        {
        }

        public override void UnLoad()
        {
        }

        /// <summary>
        /// Leaving this panel is never blocked.
        /// </summary>
        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        #endregion
    }
}
