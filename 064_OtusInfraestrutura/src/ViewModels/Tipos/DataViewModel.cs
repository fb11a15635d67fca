/*
 * Base view model for date fields. It holds one bindable DateTime, DataHora, which is set to the
 * local clock's current value when the object is built. It has no DTO conversion of its own.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.QueryFilters;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto;
using System;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class DataViewModel : TipoViewModelBase
    {
        #region Construtor

        public DataViewModel(TipoDto dto)
            : base(dto)
        {
            // DateTime.Now is read once here, so the value stays at the creation time until
            // something assigns it.
            DataHora = System.DateTime.Now;
        }

        #endregion Construtor

        public System.DateTime DataHora
        {
            get { return GetProperty(() => DataHora); }
            set { SetProperty(() => DataHora, value); }
        }
    }
}
