/*
 * Lets the operator search for shifts between two dates and reprint the closing of one of them.
 * The constructor inserts the start date, end date, a Pesquisar button bound to F3Command and the
 * shift list into Campos, in that order. F3 calls Pesquisar, which asks the remote turn service
 * for the shifts in the date range and fills the list. F2 sends the selected shift to
 * ImpressaoTurnoService.ExecutarFechamentoTurno, and it is enabled only once a search has returned
 * shifts. Exceptions from both actions are shown through HelperException.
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
using System.Windows.Controls;
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelReimpressaoFechamentoTurno : PainelInteracao<PainelReimpressaoFechamentoTurno>
    {
        #region [ Atributos ]
        private readonly IEmissorService _emissorService;
        private readonly IWService _service;

        private readonly ItemInteracaoDataFocusable _dataInicial;
        private readonly ItemInteracaoData _dataFinal;
        readonly ItemInteracaoListaTurno _listaTurno;

        /// <summary>
        /// Empty rather than null, so CanF2Method returns false before any search.
        /// </summary>
        private IEnumerable<TurnoDto> _turnos = new List<TurnoDto>();

        #endregion

        #region [ Construtores ]

        /// <summary>
        /// Assigns none of the services or fields; the working panel comes from the other
        /// constructor.
        /// </summary>
        public PainelReimpressaoFechamentoTurno() { }

        public PainelReimpressaoFechamentoTurno(IEmissorService emissorService, IWService service, Seletor<IPainel> seletorDireito)
            : base(seletorDireito)
        {
            _emissorService = emissorService;
            _service = service;

            _dataInicial = ItemInteracaoBase<ItemInteracaoDataFocusable, DateTime>.Criar().ComDescricao("Data inicial").ComValor(DateTime.Now).Build();
            _dataFinal = ItemInteracaoBase<ItemInteracaoData, DateTime>.Criar().ComDescricao("Data final").ComValor(DateTime.Now).Build();
            // Must exist before the button at index 2 is built, since the button captures this
            // instance as its Command.
            F3Command = new DelegateCommand(Pesquisar, PodePesquisar);
            _listaTurno = ItemInteracaoBase<ItemInteracaoListaTurno, Lista<ItemTurno>>.Criar().ComValor(new Lista<ItemTurno>()).Build();

            Campos.Insert(0, _dataInicial);
            Campos.Insert(1, _dataFinal);
            Campos.Insert(2, ItemInteracaoBase<ItemInteracaoButton, Button>.Criar().ComValor(new Button()
            {
                Content = "Pesquisar",
                Tag = "F3",
                HorizontalAlignment = HorizontalAlignment.Left,
                Command = F3Command,

            }).Build());
            Campos.Insert(3, _listaTurno);
        }

        #endregion

        #region [ Metodos Privados ]

        private void Pesquisar()
        {
            try
            {
                // The blocking .Result waits for the async call, and only the date parts of the
                // fields are sent. A null reply is turned into an empty list.
                _turnos = _service.Canal<ITurnoModuleService, IEnumerable<TurnoDto>>(service => service.ObterTurnosPorPeriodoAsync(_dataInicial.Valor.Date, _dataFinal.Valor.Date).Result)
                          ?? new List<TurnoDto>();

                // Clearing first makes each search replace the list rather than add to it.
                _listaTurno.Valor.Limpar();
                // ComTurno stores the DTO on each item so F2Method can hand it, and its Id, to the
                // print service.
                _listaTurno.Valor.Adicionar(_turnos.Select(turno =>
                              ItemTurno.Criar()
                                  .ComDataAbertura(turno.DataHoraAbertura)
                                  .ComDataFechamento(turno.Fechamento.DataHoraFechamento)
                                  .ComUsuario(turno.Usuario.Nome)
                                  .ComTurno(turno)));
            }
            catch (Exception e)
            {
                // A failure in the service call leaves the earlier results in place.
                HelperException.ShowLastException(e);
            }

        }

        private bool PodePesquisar()
        {
            // The same day for both ends is allowed; a start after the end disables the search
            // command.
            return _dataInicial.Valor.Date <= _dataFinal.Valor.Date;
        }

        #endregion

        #region [ Propriedades ]

        public override string Titulo
        {
            get { return "Imprimir fechamento de turno"; }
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

        protected override void F2Method()
        {
            try
            {
                var service = new ImpressaoTurnoService(_emissorService, _service);
                // Passes the whole selected shift DTO plus its Id.
                service.ExecutarFechamentoTurno(_listaTurno.Valor.ItemSelecionado.Turno, _listaTurno.Valor.ItemSelecionado.Turno.Id);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        protected override bool CanF2Method()
        {
            // Based only on the result of the last search.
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
