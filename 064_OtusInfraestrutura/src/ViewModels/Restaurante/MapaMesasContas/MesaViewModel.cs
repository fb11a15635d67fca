/*
 * Base view model for one tile on the table map. At construction it fixes its labels from global
 * DadosSistema settings, keeps a bindable number, title and delivery flag, and builds four
 * commands. Each command forwards the table passed as its command parameter, not necessarily this
 * instance, to a callback given by whoever creates the tile. With no callback a command does
 * nothing. The state subclasses add only totals and override Cor.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.ViewModels.Restaurante.MapaMesasContas
{
    public class MesaViewModel : BindableBase
    {
        /// <summary>
        /// Both the normal and the preview conferência commands use this callback; the bool tells
        /// them apart, false from EmitirConferencia and true from EmitirPreviewConferencia.
        /// </summary>
        private readonly Action<MesaViewModel, bool> _emitirConferencia;
        private readonly Action<MesaViewModel> _emitirDocumentoFiscal;
        private readonly Action<MesaViewModel> _navegarRestaurante;

        public MesaViewModel(IEnumerable<ReservaMesaDto> reservas, long numero, long numeroMesaMobile, string tituloAutoAtendimento, bool isDelivery, Action<MesaViewModel, bool> emitirConferencia=null,
            Action<MesaViewModel> emitirDocumentoFiscal=null, Action<MesaViewModel> navegarRestaurante = null)
        {
            _emitirConferencia = emitirConferencia;
            _emitirDocumentoFiscal = emitirDocumentoFiscal;
            _navegarRestaurante = navegarRestaurante;
            // The prefix is read once from DadosSistema.TipoMesaConta; changing that setting later
            // does not relabel tiles that already exist.
            MesaConta = DadosSistema.TipoMesaConta == TipoMesaContaCliente.Conta ? "CONTA: " : "MESA: ";
            Numero = numero;
            // Example: numeroMesaMobile 12 gives "MESA: 12" when IsRestaurante is true and
            // "QUARTO: 12" otherwise; 0 or a negative value gives an empty string, which hides the
            // label.
            NumeroMesaMobile = numeroMesaMobile > 0  ?  (DadosSistema.IsRestaurante == true ? "MESA: " : "QUARTO: ") + numeroMesaMobile : string.Empty;
            Reservas = reservas;
            TituloAutoAtendimento = tituloAutoAtendimento;
            IsDelivery = isDelivery;
            EmitirConferenciaCommand = new DelegateCommand<object>(EmitirConferencia);  
            NavegarRestauranteCommand = new DelegateCommand<object>(NavegarRestaurante);
            EmitirDocumentoFiscalCommand = new DelegateCommand<object>(EmitirDocumentoFiscal);
            EmitirPreviewConferenciaCommand = new DelegateCommand<object>(EmitirPreviewConferencia);
        }

        public string MesaConta
        {
            get { return GetProperty(() => MesaConta); }
            set { SetProperty(() => MesaConta, value); }
        }
        public long Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }
        public string NumeroMesaMobile
        {
            get { return GetProperty(() => NumeroMesaMobile); }
            set { SetProperty(() => NumeroMesaMobile, value); }
        }      
        public string TituloAutoAtendimento
        {
            get { return GetProperty(() => TituloAutoAtendimento); }
            set { SetProperty(() => TituloAutoAtendimento, value); }
        }

        /// <summary>
        /// Computed from NumeroMesaMobile on each read and never raises its own change
        /// notification, so setting NumeroMesaMobile later does not by itself refresh a binding to
        /// this.
        /// </summary>
        public Visibility MostrarNumeroMesaMobile
        {
            get
            {
                if (!string.IsNullOrEmpty(NumeroMesaMobile))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Visible only when DadosSistema.IsPafEcf is exactly false; the value is read again on
        /// every access.
        /// </summary>
        public Visibility MostrarTotal => DadosSistema.IsPafEcf == false ? Visibility.Visible : Visibility.Collapsed;
        public IEnumerable<ReservaMesaDto> Reservas { get; set; }

        private void EmitirConferencia(object obj)
        {                    
            // A parameter that is not a MesaViewModel, null included, makes the command a silent
            // no-op.
            if (!(obj is MesaViewModel mesa) || _emitirConferencia == null) return;
            _emitirConferencia(mesa, false);
        }
        private void NavegarRestaurante(object obj)
        {
            // Unlike the other handlers this one does not filter the parameter: a null or
            // non-MesaViewModel parameter reaches the callback as null.
            var mesa = obj as MesaViewModel;
            _navegarRestaurante?.Invoke(mesa);
        }

        private void EmitirDocumentoFiscal(object obj)
        {
            if (!(obj is MesaViewModel mesa) || _emitirDocumentoFiscal == null) return;
            _emitirDocumentoFiscal(mesa);
        }

        private void EmitirPreviewConferencia(object obj)
        {
            if (!(obj is MesaViewModel mesa) || _emitirConferencia == null) return;
            // The check above already guarantees a callback here; true asks for the preview form
            // of the conferência.
            _emitirConferencia?.Invoke(mesa, true);
        }
        public bool IsDelivery
        {
            get { return GetProperty(() => IsDelivery); }
            set { SetProperty(() => IsDelivery, value); }
        }

        /// <summary>
        /// Fallback colour for tiles that are not one of the state subclasses; each subclass shown
        /// overrides it and gives delivery tiles a shared colour.
        /// </summary>
        public virtual string Cor
        {
            get
            {
                return "#708090";
            }
        }
        public ICommand<object> EmitirConferenciaCommand { get; set; }
        public ICommand<object> NavegarRestauranteCommand { get; set; }
        public ICommand<object> EmitirDocumentoFiscalCommand { get; set; }
        public ICommand<object> EmitirPreviewConferenciaCommand { get; set; }
    }
}
