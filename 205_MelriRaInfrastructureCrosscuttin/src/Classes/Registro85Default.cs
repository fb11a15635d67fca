/*
 * Builds the fixed-width text line for a Sintegra type 85 record, which carries export
 * declaration, shipment and invoice data. Five date properties check on read that a date was
 * given, appending a message to the inherited Erros list when it was not. Layout reads each of
 * them, so building the line is what records these messages; the dates are still written. Enum
 * values are written as their underlying numbers, and the line is padded out with constant filler
 * fields.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro85Default : Registro, IRegistro85
    {
        #region Atributos

        private DateTime _dataDaDeclaracao;
        private DateTime _dataDoRegistro;
        private DateTime _dataDoConhecimento;
        private DateTime _dataDaAverbacaoDaDeclaracaDeExportacao;
        private DateTime _dataDaEmissao;

        #endregion

        #region Operadores (Construtores)

        public Registro85Default()
        {
        }

        /// <summary>
        /// Copies every interface member through the setters, which do no checking. Reading the
        /// source's date getters may add messages to the source's own list, and a null argument
        /// throws NullReferenceException.
        /// </summary>
        public Registro85Default(IRegistro85 registro85)
        {
            DataDaDeclaracao = registro85.DataDaDeclaracao;
            DataDoRegistro = registro85.DataDoRegistro;
            DataDoConhecimento = registro85.DataDoConhecimento;
            DataDaAverbacaoDaDeclaracaDeExportacao = registro85.DataDaAverbacaoDaDeclaracaDeExportacao;
            DataDaEmissao = registro85.DataDaEmissao;
            DeclaracaoDeExportacao = registro85.DeclaracaoDeExportacao;
            NaturezaDaExportacao = registro85.NaturezaDaExportacao;
            RegistroDeExportacao = registro85.RegistroDeExportacao;
            ConhecimentoDeEmbarque = registro85.ConhecimentoDeEmbarque;
            TipoDeConhecimento = registro85.TipoDeConhecimento;
            Pais = registro85.Pais;
            ComprovanteDeExportacao = registro85.ComprovanteDeExportacao;
            NotaFiscalDeExportacao = registro85.NotaFiscalDeExportacao;
            Modelo = registro85.Modelo;
            Serie = registro85.Serie;
            CodigoRelacionamento = registro85.CodigoRelacionamento;
        }

        #endregion

        #region Metodos (public)

        public override string REG
        {
            get { return "85"; }
        }

        public string DeclaracaoDeExportacao { get; set; }

        public DateTime DataDaDeclaracao
        {
            get
            {
                // Only the date part is compared with the first day DateTime can hold, so an unset
                // field fails this check, while the stored value is still returned and formatted.
                if (_dataDaDeclaracao.Date == DateTime.MinValue.Date)
                    Erros.Add(@"Campo Data da declaração não foi informado.");

                return _dataDaDeclaracao;
            }
            set { _dataDaDeclaracao = value; }
        }

        /// <summary>
        /// Written by Layout as its underlying integer in a single position.
        /// </summary>
        public TipoDeExportacao NaturezaDaExportacao { get; set; }
        public string RegistroDeExportacao { get; set; }

        public DateTime DataDoRegistro
        {
            get
            {
                if (_dataDoRegistro.Date == DateTime.MinValue.Date)
                    Erros.Add(@"Campo Data do registro não foi informado.");

                return _dataDoRegistro;
            }
            set { _dataDoRegistro = value; }
        }

        public string ConhecimentoDeEmbarque { get; set; }

        public DateTime DataDoConhecimento
        {
            get
            {
                if (_dataDoConhecimento.Date == DateTime.MinValue.Date)
                    Erros.Add(@"Campo Data do conhecimento não foi informado.");

                return _dataDoConhecimento;
            }
            set { _dataDoConhecimento = value; }
        }

        /// <summary>
        /// Written by Layout as its underlying integer in two positions, so values 0 to 99 keep
        /// their width.
        /// </summary>
        public TipoConhecimentoEmbarque TipoDeConhecimento { get; set; }
        public Int32 Pais { get; set; }
        public string ComprovanteDeExportacao { get; set; }

        public DateTime DataDaAverbacaoDaDeclaracaDeExportacao
        {
            get
            {
                // Same date check as the others; note that its message text names the export
                // receipt date rather than this property's own name.
                if (_dataDaAverbacaoDaDeclaracaDeExportacao.Date == DateTime.MinValue.Date)
                    Erros.Add(@"Campo Data do comprovante de exportação não foi informado.");

                return _dataDaAverbacaoDaDeclaracaDeExportacao;
            }
            set { _dataDaAverbacaoDaDeclaracaDeExportacao = value; }
        }

        public Int64 NotaFiscalDeExportacao { get; set; }

        public DateTime DataDaEmissao
        {
            get
            {
                if (_dataDaEmissao.Date == DateTime.MinValue.Date)
                    Erros.Add(@"Campo Data de emissão não foi informado.");

                return _dataDaEmissao;
            }
            set { _dataDaEmissao = value; }
        }

        public string Modelo { get; set; }

        public string Serie { get; set; }

        public Int32 CodigoRelacionamento { get; set; }

        public override string Layout()
        {
            // Columns are fixed: for example 11 positions for the declaration, 12 for the export
            // register, 16 for the bill of lading and 4 for Pais. The 8-position slot after Pais
            // is always a formatted constant 0, NotaFiscalDeExportacao takes 6 positions and Serie
            // 3. A 19-position blank filler closes the line, so the record length does not depend
            // on the data.
            return string.Empty + Formatos.FormatarNumericoSintegra(REG, 2, true) +
                   Formatos.FormatarNumericoSintegra(DeclaracaoDeExportacao, 11, true) +
                   Formatos.FormatarDataSintegra(DataDaDeclaracao) +
                   Formatos.FormatarNumericoSintegra((Int32) NaturezaDaExportacao, 1) +
                   Formatos.FormatarNumericoSintegra(RegistroDeExportacao, 12, true) +
                   Formatos.FormatarDataSintegra(DataDoRegistro) +
                   Formatos.FormatarAlfanumericoSintegra(ConhecimentoDeEmbarque, 16, true) +
                   Formatos.FormatarDataSintegra(DataDoConhecimento) +
                   Formatos.FormatarNumericoSintegra((Int32) TipoDeConhecimento, 2) +
                   Formatos.FormatarNumericoSintegra(Pais, 4) +
                   Formatos.FormatarNumericoSintegra(0, 8) +
                   Formatos.FormatarDataSintegra(DataDaAverbacaoDaDeclaracaDeExportacao) +
                   Formatos.FormatarNumericoSintegra(NotaFiscalDeExportacao, 6) +
                   Formatos.FormatarDataSintegra(DataDaEmissao) +
                   Formatos.FormatarNumericoSintegra(Modelo, 2, true) +
                   Formatos.FormatarNumericoSintegra(Serie, 3, true) +
                   Formatos.FormatarAlfanumericoSintegra(string.Empty, 19, true);
        }

        #endregion
    }
}
