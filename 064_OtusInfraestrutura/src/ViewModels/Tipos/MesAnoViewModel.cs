/*
 * A month-and-year field type built on DataViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.QueryFilters;
using Prism.Regions;
using System;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class MesAnoViewModel : DataViewModel
    {
        #region Construtor

        public MesAnoViewModel(TipoDto dto) : base(dto)
        {
            // The base constructor has already set DataHora from DateTime.Now. This line reads the
            // clock again, so the final value is this second reading.
            DataHora = System.DateTime.Now;
        }

        #endregion Construtor
    }
}
