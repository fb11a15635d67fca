/*
 * Base for the date-ranged history searches of one object. It holds the ObjetoDto as Model, the
 * IWService used by derived classes, a DataInicial–DataFinal range and the resulting Itens.
 * PesquisarCommand calls the derived Pesquisar and is enabled only while PodePesquisar holds, and
 * ProjectedAsViewModel sets the range to the current month.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Objetos.ViewModels.OutrasInformacoes
{
    public abstract class PesquisaViewModel<T> : ViewModelBase<ObjetoDto>
    {
        protected readonly IWService Service;

        protected PesquisaViewModel(ObjetoDto dto, IWService service)
            : base(dto)
        {
            Service = service;
            PesquisarCommand = new DelegateCommand(Pesquisar, PodePesquisar);
        }

        protected abstract void Pesquisar();

        /// <summary>
        /// Allows a search when the start is on or before the end, so a one-day range with equal
        /// dates is accepted.
        /// </summary>
        protected virtual bool PodePesquisar()
        {
            return DataInicial <= DataFinal;
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }   
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }     
        }

        public IEnumerable<T> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public ICommand PesquisarCommand { get; set; }

        public override void ProjectedAsViewModel()
        {
            // For a 30-day month the range runs from day 1 to day 30, and DaysInMonth returns 29
            // for a leap-year February.
            int mes = DateTime.Now.Month;
            int ano = DateTime.Now.Year;

            DataInicial = new DateTime(ano, mes, 1);
            DataFinal = new DateTime(ano, mes, DateTime.DaysInMonth(ano, mes));
        }
    }
}
