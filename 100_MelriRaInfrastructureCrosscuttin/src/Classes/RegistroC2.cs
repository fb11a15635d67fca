/*
 * Holds one C2 record and writes it as a fixed-layout line. A new record starts with status
 * Pendente. The values behind NumeroDeFabricacaoDoEcf, Data, Hora and COO are always stored, but
 * their getters return empty, DateTime.MinValue or 0 unless StatusDoAbastecimento is one of four
 * emitted values. Layout reads those getters, so the status at the moment Layout runs decides
 * whether the stored values or zero-filled columns are written. It is therefore irrelevant whether
 * the status is set before or after those fields.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;



namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroC2 : Registro, IRegistroC2
    {
        /// <summary>
        /// dataAbastecimento is assigned to both DataDoAbastecimento and HorarioDoAbastecimento.
        /// Layout writes the date part of the first and the time part of the second.
        /// </summary>
        public RegistroC2(
            DateTime dataAbastecimento, 
            string idAbastecimento, 
            string cnpj, 
            string numeroDoTanque, 
            string numeroDaBomba, 
            int numeroDoBico, 
            string combustivel, 
            decimal encerranteInicial, 
            decimal encerranteFinal)
        {
            CNPJ = cnpj;
            IdDoAbastecimento = idAbastecimento;
            NumeroDoTanque = numeroDoTanque;
            NumeroDaBomba = numeroDaBomba;
            NumeroDoBico = numeroDoBico;
            Combustivel = combustivel;
            DataDoAbastecimento = dataAbastecimento;
            HorarioDoAbastecimento = dataAbastecimento;
            EncerranteInicial = encerranteInicial;
            EncerranteFinal = encerranteFinal;
            // Every new record starts as Pendente, so the masked properties read as empty or zero
            // until a caller moves the status to an emitted value.
            StatusDoAbastecimento = StatusDoAbastecimento.Pendente;
        }

        public override string REG
        {
            get
            {
                return "C2";
            }
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return ArquivoTipo.TipoDeOcorrencia.Opcional;
            }
        }

        public string CNPJ { get; set; }
        public string IdDoAbastecimento { get; set; }
        public string NumeroDoTanque { get; set; }
        public string NumeroDaBomba { get; set; }
        public int NumeroDoBico { get; set; }
        public string Combustivel { get; set; }
        public DateTime DataDoAbastecimento { get; set; }
        public DateTime HorarioDoAbastecimento { get; set; }
        public decimal EncerranteInicial { get; set; }
        public decimal EncerranteFinal { get; set; }

        public StatusDoAbastecimento StatusDoAbastecimento { get; set; }

        /// <summary>
        /// True for exactly four statuses: EmitidoCupomFiscal, EmitidoCupomFiscalAutomatico,
        /// EmitidoCupomFiscalCancelado and EmitidoCupomFiscalManualmente. Any other status,
        /// including Pendente, masks the dependent properties.
        /// </summary>
        private Boolean _emitidoCF => (StatusDoAbastecimento == StatusDoAbastecimento.EmitidoCupomFiscal
                                        || StatusDoAbastecimento == StatusDoAbastecimento.EmitidoCupomFiscalAutomatico
                                        || StatusDoAbastecimento == StatusDoAbastecimento.EmitidoCupomFiscalCancelado
                                        || StatusDoAbastecimento == StatusDoAbastecimento.EmitidoCupomFiscalManualmente);

        private string _numeroDeFabricacaoDoEcf;
        public string NumeroDeFabricacaoDoEcf
        {
            get
            {
                // Only reading is masked; the setter always stores. A value set while the record
                // is pending reappears as soon as the status becomes an emitted one.
                return _emitidoCF == false ? string.Empty : _numeroDeFabricacaoDoEcf;
            }
            set
            {
                _numeroDeFabricacaoDoEcf = value;
            }
        }
      
        #region fields
        
        /// <summary>
        /// These backing fields hold the raw values regardless of status. The public getters below
        /// apply the _emitidoCF mask on the way out.
        /// </summary>
        private DateTime _data;
        private DateTime _hora;
        private int _coo;
        #endregion fields

        public DateTime Data
        {
            get
            {
                return _emitidoCF == false ? DateTime.MinValue : _data;
            }
            set
            {
                _data = value;
            }
        }
        
        public DateTime Hora
        {
            get
            {
                return _emitidoCF == false ? DateTime.MinValue : _hora;
            }
            set
            {
                _hora = value;
            }
        }
        
        public int COO
        {
            get
            {
                // Returns 0 when no fiscal coupon was emitted. Layout also writes zero for any COO
                // of zero or below.
                return _emitidoCF == false ? 0 : _coo;
            }
            set
            {
                _coo = value;
            }
        }

        /// <summary>
        /// Neither this nor VolumeComercializado is masked by status. Layout writes
        /// NumeroDaNotaFiscal at width 6 only when it is positive, and zero otherwise.
        /// </summary>
        public Int64 NumeroDaNotaFiscal { get; set; }

        public Decimal VolumeComercializado { get; set; }

        /// <summary>
        /// The last five columns come from the masked getters, so their content depends on the
        /// status when this is called.
        /// </summary>
        public override string Layout()
        {
            // IdDoAbastecimento first passes through RemoverPontoBarraHifen, then CopiarTexto with
            // Sentido.Direita and 15, before the 15-wide formatting. The status column is its
            // DescricaoAttribute text at width 10. When Data or Hora reads as MinValue, zero is
            // written at width 8 or 6 instead. This happens for a Pendente record even if _data
            // was set, and for an emitted record whose date was never set. COO is written at width
            // 9 and VolumeComercializado at width 10 with 3 decimals.
            return Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                Formatos.FormatarNumericoPafEcf(CNPJ, 14) + 
                Formatos.FormatarAlfanumericoPafEcf(HelperString.CopiarTexto(HelperString.RemoverPontoBarraHifen(IdDoAbastecimento), Sentido.Direita, 15),15, false) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDoTanque, 3, false) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDaBomba, 3, false) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDoBico, 3) +
                Formatos.Evidenciar(Formatos.FormatarAlfanumericoPafEcf(Combustivel, 20, false), ChaveValida) +
                HelperDate.FormatarData(DataDoAbastecimento, Enum.FormatoData.DdMmAaaa) +
                HelperTime.FormatarHora(HorarioDoAbastecimento, Enum.FormatoHora.HHmmss) +
                Formatos.FormatarNumericoPafEcf(EncerranteInicial, 15, 3, false) +
                Formatos.FormatarNumericoPafEcf(EncerranteFinal, 15, 3, false) +
                Formatos.FormatarAlfanumericoPafEcf(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(StatusDoAbastecimento), 10, false) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDeFabricacaoDoEcf, 20, false) +

                (Data != DateTime.MinValue ? 
                HelperDate.FormatarData(Data, FormatoData.DdMmAaaa) : Formatos.FormatarNumericoPafEcf(0, 8 ))+

                (Hora != DateTime.MinValue ? HelperTime.FormatarHora(Hora, FormatoHora.HHmmss) : Formatos.FormatarNumericoPafEcf(0, 6)) +

                (COO > 0 ? Formatos.FormatarNumericoPafEcf(COO, 9) : Formatos.FormatarNumericoPafEcf(0, 9)) +

                (NumeroDaNotaFiscal > 0 ? Formatos.FormatarNumericoPafEcf(NumeroDaNotaFiscal, 6) : Formatos.FormatarNumericoPafEcf(0, 6)) +

                Formatos.FormatarNumericoPafEcf(VolumeComercializado, 10, 3, false);
        }

        /// <summary>
        /// C2 has no PAF-NFC-e form, so callers receive null and must check for it.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            return null;
        }
    }
}
