/*
 * Represents the A2 record in the layout that separates NFC-e and NF-e documents. Instances come
 * only from Criar, and each Com method sets one field and then returns a fresh copy through Build.
 * Layout writes a one-digit code derived from TipoDoDocumento, followed by two blank fields.
 * ObterValor returns the amount negated for a cancelled record.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroA2PafNfce : Registro, IRegistroA2
    {
        //Registro A2 – Meios de Pagamento e Documentos por
        //Operação Não Fiscal dos ECF – MFD que possuem separação de
        //desenhos de NFCE e NFE.
        private const int CodigoDocumentoNfce = 1 ;
        private const int CodigoDocumentoNfe = 2;
        //Registro A2 – Meios de Pagamento e Documentos por
        //Operação Não Fiscal dos ECF - MFD que não possuem
        private const int CodigoDocumentoOperacaoNaoTributavel = 3;

        /// <summary>
        /// Both constructors are private, so Criar and Build are the only ways to obtain an
        /// instance.
        /// </summary>
        private RegistroA2PafNfce()
        {
        }

        private RegistroA2PafNfce(DateTime data, string meioDePagamento, TipoDeDocumento tipoDoDocumento, decimal valor, bool cancelamento)
        {
            Data = data;
            MeioDePagamento = meioDePagamento;
            TipoDoDocumento = tipoDoDocumento;
            Valor = valor;
            Cancelamento = cancelamento;
        }

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public override string REG => "A2";
        public DateTime Data { get; set; }
        public string MeioDePagamento { get; set; }
        public TipoDeDocumento TipoDoDocumento { get; set; }
        public decimal Valor { get; set; }
        public bool Cancelamento { get; set; }

        /// <summary>
        /// Only these two document types get their own code; every other TipoDeDocumento value
        /// yields 3. For example, NotaFiscal writes 2 in the one-character field.
        /// </summary>
        public int CodigoTipoDocumento
        {
            get
            {
                if (TipoDoDocumento == TipoDeDocumento.CupomFiscalOuNotaFiscalConsumidorEletronica)
                    return CodigoDocumentoNfce;
              
                if (TipoDoDocumento == TipoDeDocumento.NotaFiscal)
                    return CodigoDocumentoNfe;

                return CodigoDocumentoOperacaoNaoTributavel;
            }
        }

        /// <summary>
        /// Cancelamento affects only this result; Layout writes Valor, not this signed value.
        /// </summary>
        public decimal ObterValor()
        {
            if (!Cancelamento)
            {
                return Valor;
            }
            return Valor * decimal.MinusOne;
        }

        public override string Layout()
        {
            // The two empty strings go through the same space fill as MeioDePagamento, ending the
            // line with blank fields of 14 and 10 positions.
            return $"{REG.FormatarAlfanumericoPafEcf(2)}" +
                   $"{Data.FormatarData(FormatoData.DiaMesAno)}" +
                   $"{MeioDePagamento.FormatarAlfanumericoPafEcf(25).Evidenciar(ChaveValida)}" +
                   $"{CodigoTipoDocumento.FormatarAlfanumericoPafEcf(1)}" +
                   $"{Valor.FormatarNumericoPafEcf(12, 2, false)}" +
                   $"{"".FormatarAlfanumericoPafEcf(14)}" +
                   $"{"".FormatarAlfanumericoPafEcf(10)}";
        }

        public static RegistroA2PafNfce Criar()
        {
            return new RegistroA2PafNfce();
        }

        public RegistroA2PafNfce Build()
        {
            // Copies all five fields into a new instance, so the copy does not follow later
            // changes to this one.
            return new RegistroA2PafNfce(this.Data, this.MeioDePagamento, this.TipoDoDocumento, this.Valor, this.Cancelamento);
        }


        /// <summary>
        /// The field is set on this instance before copying. In Criar().ComData(d).ComValor(v), the
        /// object from Criar keeps only the date. Each step's result holds every value set so far,
        /// so only the last object in a chain has them all.
        /// </summary>
        public RegistroA2PafNfce ComData(DateTime data)
        {
            this.Data = data;
            return this.Build();
        }

        public RegistroA2PafNfce ComMeioDePagamento(string meioDeDocumento)
        {
            this.MeioDePagamento = meioDeDocumento;
            return this.Build();
        }

        public RegistroA2PafNfce ComTipoDoDocumento(TipoDeDocumento tipoDoDocumento)
        {
            this.TipoDoDocumento = tipoDoDocumento;
            return this.Build();
        }

        public RegistroA2PafNfce ComValor(decimal valor)
        {
            this.Valor = valor;
            return this.Build();
        }

        public RegistroA2PafNfce ComCancelamento(bool cancelamento)
        {
            this.Cancelamento = cancelamento;
            return this.Build();
        }
    }
}
