/*
 * Builds a bindable view model from a MovimentoContaDto by copying the origin's history text and
 * the competence date-time into properties that raise change notifications through the DevExpress
 * BindableBase.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using System;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class OrigemViewModel : BindableBase
    {
        #region Propriedades

        public string Historico
        {
            get { return GetProperty(() => Historico); }
            set { SetProperty(() => Historico, value); }
        }

        public DateTime DataHoraCompetencia
        {
            get { return GetProperty(() => DataHoraCompetencia); }
            set { SetProperty(() => DataHoraCompetencia, value); }
        }

        #endregion

        #region Construtor

        public OrigemViewModel(MovimentoContaDto dto)
        {
            // Reads dto.Origem directly, so both dto and its Origem must be non-null when this
            // constructor runs.
            this.Historico = dto.Origem.Historico;
            this.DataHoraCompetencia = dto.DataHoraCompetencia;
        }

        #endregion
    }
}
