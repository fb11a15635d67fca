/*
 * Panel where a delivery or pickup date and time is entered. Load sets the shared title, Gravar
 * (bound to GravarCommand) moves on to PainelMesaConta, and Limpar resets the date to the current
 * moment. The entered value stays in DataHoraEntregaRetirada, and Gravar neither validates nor
 * stores it.
 */
namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    using System;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class PainelEntregaRetirada : UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletor;


        #region Construtores

        public PainelEntregaRetirada(Seletor<IPainel> seletor)
        {
            this._seletor = seletor;
            this.GravarCommand = new DelegateCommand(this.Gravar);
        }

        #endregion

        #region Metodos Públicos

        /// <summary>
        /// This is navigation only. The date is not checked, so a past or default value moves on as
        /// well.
        /// </summary>
        public void Gravar()
        {
            _seletor.Selecionar<PainelMesaConta>();
        }

        public void FecharMethod()
        {

        }

        #endregion

        #region Implementação IPainel

        public void Load()
        {
            _seletor.Get<IPainelTitulo>().AlterarTitulo("Informe a data e hora para entrega");
        }

        public void UnLoad()
        {

        }

        /// <summary>
        /// Going back is always allowed from this panel.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        #endregion Implementação IPainel


        #region Propriedades

        public DateTime DataHoraEntregaRetirada
        {
            get { return GetProperty(() => this.DataHoraEntregaRetirada); }
            set { SetProperty(() => this.DataHoraEntregaRetirada, value); }
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Resets to the current local time rather than DateTime's default value, so the field
        /// starts at the present moment.
        /// </summary>
        public void Limpar()
        {
            DataHoraEntregaRetirada = DateTime.Now;
        }

        #endregion

        #region Commands

        public ICommand GravarCommand { get; set; }

        #endregion
    }
}
