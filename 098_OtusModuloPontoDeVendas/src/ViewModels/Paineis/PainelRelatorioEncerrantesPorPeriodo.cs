/*
 * Collects a start and an end date-time and prints the encerrantes report for that interval
 * through the emitter service. The two fields are appended to Campos in the constructor. F2 prints
 * using the full date-time values, with no truncation to days, and then navigates back. If
 * printing throws, the panel stays open and the error is shown.
 */
using DevExpress.Mvvm;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelRelatorioEncerrantesPorPeriodo : PainelInteracao<PainelRelatorioEncerrantesPorPeriodo>
    {
        #region [ Atributos ]

        private readonly IEmissorService _emissorService;

        private readonly ItemInteracaoDataHoraFocusable _dataInicial;
        private readonly ItemInteracaoDataHora _dataFinal;

        #endregion

        #region [ Construtores ]

        /// <summary>
        /// Assigns nothing; the working panel is built by the other constructor.
        /// </summary>
        public PainelRelatorioEncerrantesPorPeriodo() { }

        public PainelRelatorioEncerrantesPorPeriodo(IEmissorService emissorService, Seletor<IPainel> seletorDireito)
            : base(seletorDireito)
        {
            _emissorService = emissorService;

            // Both ends default to the current moment, so the initial interval has zero length
            // until the user edits it.
            _dataInicial = ItemInteracaoBase<ItemInteracaoDataHoraFocusable, DateTime>.Criar().ComDescricao("Data inicial").ComValor(DateTime.Now).Build();
            Campos.Add(_dataInicial);

            _dataFinal = ItemInteracaoBase<ItemInteracaoDataHora, DateTime>.Criar().ComDescricao("Data final").ComValor(DateTime.Now).Build();
            Campos.Add(_dataFinal);
        }

        #endregion

        #region [ Propriedades ]

        public override string Titulo
        {
            get { return "Gerar relatório de encerrantes por período"; }
        }

        #endregion

        #region [ Metodos Protegidos ]

        protected override void F2Method()
        {
            try
            {
                // Passes the values with their time of day, so 08:00 to 18:00 on one date covers
                // only those hours.
                _emissorService.ImprimirRelatorioEncerrantesPorPeriodo(_dataInicial.Valor, _dataFinal.Valor);

                // Runs only after printing returns without throwing, so a failure keeps the user
                // on this panel with the dates intact.
                Seletor.Voltar();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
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
            // Leaving this panel is never blocked.
            return true;
        }

        public override void Dispose()
        {
        }

        #endregion
    }
}
