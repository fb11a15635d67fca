/*
 * Builds one room entry for the room map from a stay DTO. The constructor copies the planned
 * check-in and check-out into DataInicial and DataFinal, derives the display texts, and sets four
 * schedule flags by comparing the stay's situation and dates with the clock. Most properties go
 * through DevExpress GetProperty/SetProperty, so bindings are notified when they change. Id,
 * Hospedagem and the four commands are plain auto-properties with no notification. The commands
 * are not assigned here and stay null until a caller sets them. Each subclass shown adds only a
 * Cor property.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Entities.Hospedagens.Enums;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Hospedagens.ViewModels.MapaQuartos
{
    public class QuartoViewModel : BindableBase
    {
        public bool AllDay
        {
            get { return GetProperty(() => AllDay); }
            set { SetProperty(() => AllDay, value); }
        }

        public bool EntraHoje
        {
            get { return GetProperty(() => EntraHoje); }
            set { SetProperty(() => EntraHoje, value); }
        }

        public bool SaiHoje
        {
            get { return GetProperty(() => SaiHoje); }
            set { SetProperty(() => SaiHoje, value); }
        }

        public bool CheckoutAtrasado
        {
            get { return GetProperty(() => CheckoutAtrasado); }
            set { SetProperty(() => CheckoutAtrasado, value); }
        }

        public bool CheckInAtrasado
        {
            get { return GetProperty(() => CheckInAtrasado); }
            set { SetProperty(() => CheckInAtrasado, value); }
        }
        
        public string DescricaoAgrupamento
        {
            get { return GetProperty(() => DescricaoAgrupamento); }
            set { SetProperty(() => DescricaoAgrupamento, value); }
        }

        public string TextoCompromissoSelecionado
        {
            get { return GetProperty(() => TextoCompromissoSelecionado); }
            set { SetProperty(() => TextoCompromissoSelecionado, value); }
        }

        public int CodigoCorQuarto
        {
            get { return GetProperty(() => CodigoCorQuarto); }
            set { SetProperty(() => CodigoCorQuarto, value); }
        }
        
        /// <summary>
        /// Typed as object because it holds either the stay's own Id or a freshly generated one, as
        /// decided in the constructor.
        /// </summary>
        public object Id { get; set; }
        
        public string ToolTip
        {
            get { return GetProperty(() => ToolTip); }
            set { SetProperty(() => ToolTip, value); }
        }
        
        public string DescricaoQuarto
        {
            get { return GetProperty(() => DescricaoQuarto); }
            set { SetProperty(() => DescricaoQuarto, value); }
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

        public int Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public HospedagemDto Hospedagem { get; set; }

        public ICommand<object> NavegarRestauranteCommand { get; set; }
        
        public ICommand<object> EmitirConferenciaCommand { get; set; }
        
        public ICommand<object> EmitirDocumentoFiscalCommand { get; set; }
        
        public ICommand<object> EmitirPreviewConferenciaCommand { get; set; }

        /// <summary>
        /// Both hospedagem and its SituacaoHospedagem are dereferenced without checks, so they must
        /// not be null. DateTime.Now is read only here, so the flags keep their values as time
        /// passes until a new instance is built.
        /// </summary>
        public QuartoViewModel(int numero, string descricaoAgrupamento, HospedagemDto hospedagem)
        {
            DataInicial = hospedagem.DataPrevisaoCheckIn;

            DataFinal = hospedagem.DataPrevisaoCheckOut;

            // CodigoCorQuarto receives the raw situation code itself.
            CodigoCorQuarto = hospedagem.SituacaoHospedagem.Codigo;

            DescricaoQuarto = string.Format("Quarto {0}", numero);
            
            // Client names are followed by a space and a newline, then both planned dates in the
            // current culture's default DateTime format, one per line.
            ToolTip = string.Format("{0} \n", hospedagem.ClientesToText)
                + string.Format("Check-in: {0}\n", hospedagem.DataPrevisaoCheckIn)
                + string.Format("Check-out: {0}", hospedagem.DataPrevisaoCheckOut);

            // The first matching rule wins. Code 4 gives "EM LIMPEZA", 9 gives "AGUARDANDO
            // LIMPEZA", 8 gives "MANUTENÇÃO" and 10 gives "AGUARDANDO MANUTENÇÃO". Any other code
            // shows the client names in upper case, or "HÓSPEDE NÃO INFOR." when IsNullOrEmpty
            // reports true. For example, code 3 with names "abc" yields "ABC".
            TextoCompromissoSelecionado = hospedagem.SituacaoHospedagem.Codigo == 4
                                              ? "EM LIMPEZA"
                                              : hospedagem.SituacaoHospedagem.Codigo == 9
                                                    ? "AGUARDANDO LIMPEZA"
                                                    : hospedagem.SituacaoHospedagem.Codigo == 8
                                                          ? "MANUTENÇÃO"
                                                          : hospedagem.SituacaoHospedagem.Codigo == 10
                                                                ? "AGUARDANDO MANUTENÇÃO"
                                                                : hospedagem.ClientesToText.IsNullOrEmpty()
                                                                      ? "HÓSPEDE NÃO INFOR."
                                                                      : string.Format("{0}", hospedagem.ClientesToText.ToUpper());

            // Id is cast to IEnumerable before the emptiness test, so a non-null Id that is not
            // enumerable throws InvalidCastException. An Id the helper reports as empty is
            // replaced by HelperObjectId.GenerateId, so the entry still gets an identifier.
            Id = DevExpress.XtraPrinting.Native.Helper.IsEmpty((System.Collections.IEnumerable)hospedagem.Id) ? HelperObjectId.GenerateId() : hospedagem.Id;
            Numero = numero;
            Hospedagem = hospedagem;
            DescricaoAgrupamento = descricaoAgrupamento;
            
            #region Compromissos Quartos

            // Set only for an Ocupado stay whose planned checkout time is already past.
            CheckoutAtrasado = hospedagem.SituacaoHospedagem.Codigo == (int)EnumSituacaoHospedagem.Ocupado && hospedagem.DataPrevisaoCheckOut < DateTime.Now;
            // Covers both Reservado and ReservadoPendente. For example, a Reservado stay with
            // check-in at 10:00 today, built at 11:00, sets both this flag and EntraHoje.
            CheckInAtrasado = (hospedagem.SituacaoHospedagem.Codigo == (int) EnumSituacaoHospedagem.Reservado ||
                               hospedagem.SituacaoHospedagem.Codigo == (int) EnumSituacaoHospedagem.ReservadoPendente) &&
                              hospedagem.DataPrevisaoCheckIn < DateTime.Now;
            // EntraHoje and SaiHoje compare calendar dates only, ignoring the time of day, and are
            // set only for the two reserved situations.
            EntraHoje = (hospedagem.SituacaoHospedagem.Codigo == (int) EnumSituacaoHospedagem.Reservado ||
                         hospedagem.SituacaoHospedagem.Codigo == (int) EnumSituacaoHospedagem.ReservadoPendente) &&
                        hospedagem.DataPrevisaoCheckIn.Date.Equals(DateTime.Now.Date);
            SaiHoje = (hospedagem.SituacaoHospedagem.Codigo == (int) EnumSituacaoHospedagem.Reservado ||
                       hospedagem.SituacaoHospedagem.Codigo == (int) EnumSituacaoHospedagem.ReservadoPendente) &&
                      hospedagem.DataPrevisaoCheckOut.Date.Equals(DateTime.Now.Date);

            #endregion
            

            AllDay = false;

        }
    }
}
