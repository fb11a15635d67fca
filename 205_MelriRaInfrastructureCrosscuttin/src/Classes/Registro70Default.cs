/*
 * Builds the type 70 line of a Sintegra file from one transport-document entry. Values come in
 * through the setters, or through the copying constructor, which reads each property from another
 * IRegistro70. Layout then reads them back through the getters and joins fixed-width fields in a
 * set order. Reading Cnpj or DataDeEmissaoUtilizacao also checks the value and appends a message
 * to the Erros list inherited from Registro. Because of that, the checks run again on every call
 * to Layout.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro70Default : Registro, IRegistro70
    {
        public Registro70Default()
            : base()
        {
        }

        /// <summary>
        /// Copies through registro70's public getters. When the source is itself a
        /// Registro70Default, its checks write to its own Erros, not to this one's, and a blank
        /// inscricao arrives here already turned into ISENTO.
        /// </summary>
        public Registro70Default(IRegistro70 registro70) : 
            base()
        {
            Cnpj = registro70.Cnpj;
            InscricaoEstadual = registro70.InscricaoEstadual;
            DataDeEmissaoUtilizacao = registro70.DataDeEmissaoUtilizacao;
            UnidadeDaFederacao = registro70.UnidadeDaFederacao;
            Modelo = registro70.Modelo;
            Serie = registro70.Serie;
            Subserie = registro70.Subserie;
            Numero = registro70.Numero;
            Cfop = registro70.Cfop;
            ValorTotalDoDocumentoFiscal = registro70.ValorTotalDoDocumentoFiscal;
            BaseDeCalculoDoIcms = registro70.BaseDeCalculoDoIcms;
            ValorDoIcms = registro70.ValorDoIcms;
            IsentaOuNaoTributada = registro70.IsentaOuNaoTributada;
            Outras = registro70.Outras;
            CiffobOutros = registro70.CiffobOutros;
            Situacao = registro70.Situacao;
        }

        #region Propriedades

        /// <summary>
        /// Record type code, written as the first field of the line.
        /// </summary>
        public override string REG
        {
            get
            {
                return "70";
            }
        }

        private string _cnpj;
        public string Cnpj 
        {
            // The check does not block or clear the value: an invalid or null CNPJ is still
            // returned and written, and its only trace is the message in Erros. Every read that
            // fails adds one more copy of that message.
            get
            {
                if(!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpj))
                {
                    Erros.Add("Campo CNPJ inválido.");
                }

                return _cnpj;
            }
            set
            {
                _cnpj = value;
            }
        }

        private string _inscricaoEstadual;
        public string InscricaoEstadual 
        {
            // Empty, null or whitespace-only input is reported as ISENTO, so the formatter never
            // receives a blank inscricao. For example, setting null and then reading gives ISENTO.
            get
            {
                if(!String.IsNullOrWhiteSpace(_inscricaoEstadual))
                {
                    return _inscricaoEstadual;
                }

                return "ISENTO";
            }
            set
            {
                _inscricaoEstadual = value;
            }
        }

        private DateTime _dataDeEmissaoUtilizacao;
        public DateTime DataDeEmissaoUtilizacao 
        {
            // An unassigned DateTime equals DateTime.MinValue, so a date that was never set is
            // flagged. Only the date part is compared, so any time of day on that first day also
            // counts as unset. The value is returned either way.
            get
            {
                if(_dataDeEmissaoUtilizacao.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data de emissão ou utilização não foi informado.");
                }

                return _dataDeEmissaoUtilizacao;
            }
            set
            {
                _dataDeEmissaoUtilizacao = value;
            }
        }

        /// <summary>
        /// These are stored as given with no check, and Layout passes them straight to the
        /// formatters.
        /// </summary>
        public string UnidadeDaFederacao { get; set; }

        public string Modelo { get; set; }

        public string Serie { get; set; }

        public string Subserie { get; set; }

        public Int32 Numero { get; set; }

        public Int32 Cfop { get; set; }

        public Decimal ValorTotalDoDocumentoFiscal { get; set; }

        public Decimal BaseDeCalculoDoIcms { get; set; }

        public Decimal ValorDoIcms { get; set; }

        public Decimal IsentaOuNaoTributada { get; set; }

        public Decimal Outras { get; set; }

        public ModalidadeDoFrete CiffobOutros { get; set; }

        public SituacaoCtrc Situacao { get; set; }

        #endregion
        
        /// <summary>
        /// The order and width of each term define the columns of the line, so swapping two terms
        /// or changing a width shifts every later field. Reading the getters here is what fills
        /// Erros for this record.
        /// </summary>
        public override string Layout()
        {
            // Numero alone goes through HelperString.CopiarTexto with Sentido.Direita and 6 on its
            // invariant-culture digits before the 6-position numeric format. CiffobOutros is
            // written as its enum number in one position. The last character is S only when
            // Situacao is SituacaoCtrc.Cancelado, and N for every other value.
            return String.Empty +

                    Formatos.FormatarNumericoSintegra( REG, 2, true ) +

                    Formatos.FormatarNumericoSintegra( Cnpj, 14, true ) +

                    Formatos.FormatarAlfanumericoSintegra( InscricaoEstadual, 14, true ) +

                    Formatos.FormatarDataSintegra( DataDeEmissaoUtilizacao ) +

                    Formatos.FormatarAlfanumericoSintegra( UnidadeDaFederacao, 2, true ) +

                    Formatos.FormatarNumericoSintegra( Modelo, 2, true ) +

                    Formatos.FormatarAlfanumericoSintegra( Serie, 1, true ) +

                    Formatos.FormatarAlfanumericoSintegra( Subserie, 2, true ) +

                    Formatos.FormatarNumericoSintegra( HelperString.CopiarTexto( Numero.ToString(System.Globalization.CultureInfo.InvariantCulture), Sentido.Direita, 6 ), 6, true ) +

                    Formatos.FormatarNumericoSintegra( Cfop, 4 ) +

                    Formatos.FormatarNumericoSintegra( ValorTotalDoDocumentoFiscal, 13, 2, true ) +

                    Formatos.FormatarNumericoSintegra( BaseDeCalculoDoIcms, 14, 2, true ) +

                    Formatos.FormatarNumericoSintegra( ValorDoIcms, 14, 2, true ) +

                    Formatos.FormatarNumericoSintegra( IsentaOuNaoTributada, 14, 2, true ) +

                    Formatos.FormatarNumericoSintegra( Outras, 14, 2, true ) +
                    
                    Formatos.FormatarNumericoSintegra ( (Int32) CiffobOutros, 1 ) + 

                    ( Situacao == SituacaoCtrc.Cancelado ? "S" : "N" );
        }
    }
}
