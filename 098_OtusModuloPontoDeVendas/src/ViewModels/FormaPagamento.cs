/*
 * Holds the terms of a payment method: instalment count, interval in days, first due date,
 * interest rate and custom intervals. Four of the properties raise PropertyChanged through the
 * BindableBase storage, and WhenPropertyChanged turns those notifications into an observable
 * stream of this object, so subscribers can recalculate whenever one of them changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reactive.Linq;
using DevExpress.Mvvm;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class FormaPagamento : BindableBase
    {
        public FormaPagamento()
        {
            // Intervalo starts as an empty list so callers can add to it without a null check; the
            // public setter can still replace it, including with null.
            Intervalo = new List<int>();
        }

        public ObjectId Id { get; set; }
        public string Descricao { get; set; }

        /// <summary>
        /// Only the four GetProperty and SetProperty properties raise PropertyChanged;
        /// Personalizada, TaxaJuro, Intervalo and the other auto-properties change without
        /// notifying WhenPropertyChanged.
        /// </summary>
        public int QuantidadeParcelas
        {
            get { return GetProperty(() => QuantidadeParcelas); }
            set { SetProperty(() => QuantidadeParcelas, value); }
        }

        public int DiasIntervalo
        {
            get { return GetProperty(() => DiasIntervalo); }
            set { SetProperty(() => DiasIntervalo, value); }
        }

        public DateTime PrimeiroVencimento
        {
            get { return GetProperty(() => PrimeiroVencimento); }
            set { SetProperty(() => PrimeiroVencimento, value); }
        }

        public bool FixarDiaVencimento
        {
            get { return GetProperty(() => FixarDiaVencimento); }
            set { SetProperty(() => FixarDiaVencimento, value); }
        }

        public bool Personalizada { get; set; }
        public int DiasPrimeira { get; set; }
        public int MesPrimeiroVencimento { get; set; }
        public int DiaPrimeiroVencimento { get; set; }
        public decimal TaxaJuro { get; set; }
        public IList<int> Intervalo { get; set; }

        /// <summary>
        /// Each read builds a new observable; subscribing attaches a PropertyChanged handler,
        /// disposing the subscription detaches it, and each event emits the sender rather than the
        /// property name.
        /// </summary>
        public IObservable<FormaPagamento> WhenPropertyChanged => Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(h => PropertyChanged += h, h => PropertyChanged -= h)
            .Select(x => x.Sender as FormaPagamento);
    }
}
