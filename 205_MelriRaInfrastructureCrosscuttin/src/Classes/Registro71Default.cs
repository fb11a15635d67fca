/*
 * Builds the type 71 line of a Sintegra file, which pairs one transport document of the tomador
 * with one nota fiscal it covers. Data enters through setters or the copying constructor and
 * leaves through Layout, which reads every property and concatenates fixed-width fields. Both CNPJ
 * getters and all three date getters validate on read and append to the inherited Erros list. Both
 * inscricao getters turn a blank value into ISENTO.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro71Default : Registro, IRegistro71
    {
        public Registro71Default()
            : base()
        {
        }

        /// <summary>
        /// Reads registro71 through its getters. When the source is a Registro71Default, its blank
        /// InscricaoEstadualDoTomador arrives already as ISENTO, and its checks write to its own
        /// Erros.
        /// </summary>
        public Registro71Default(IRegistro71 registro71) :
            base()
        {
            CnpjDoTomador = registro71.CnpjDoTomador;
            InscricaoEstadualDoTomador = registro71.InscricaoEstadualDoTomador;
            DataDeEmissao = registro71.DataDeEmissao;
            CnpjDoRemetenteDestinatarioDaNotaFiscal = registro71.CnpjDoRemetenteDestinatarioDaNotaFiscal;
            DataDeEmissaoDaNotaFiscal = registro71.DataDeEmissaoDaNotaFiscal;
            UnidadeDaFederacaoDoTomador = registro71.UnidadeDaFederacaoDoTomador;
            Modelo = registro71.Modelo;
            Serie = registro71.Serie;
            Subserie = registro71.Subserie;
            Numero = registro71.Numero;
            UnidadeDaFederacaoDoRemetenteDestinatarioDaNotaFiscal = registro71.UnidadeDaFederacaoDoRemetenteDestinatarioDaNotaFiscal;
            ModeloDaNotaFiscal = registro71.ModeloDaNotaFiscal;
            SerieDaNotaFiscal = registro71.SerieDaNotaFiscal;
            NumeroDaNotaFiscal = registro71.NumeroDaNotaFiscal;
            ValorTotalDaNotaFiscal = registro71.ValorTotalDaNotaFiscal;
        }

        #region Propriedades

        /// <summary>
        /// Record type code, written as the first field of the line.
        /// </summary>
        public override string REG
        {
            get
            {
                return "71";
            }
        }

        private string _cnpjDoTomador;
        public string CnpjDoTomador
        {
            // The value is returned even when invalid. The message text is the same one
            // CnpjDoRemetenteDestinatarioDaNotaFiscal adds, so Erros alone cannot tell which of
            // the two CNPJ fields failed.
            get
            {
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpjDoTomador))
                {
                    Erros.Add("Campo CNPJ inválido.");
                }

                return _cnpjDoTomador;
            }
            set
            {
                _cnpjDoTomador = value;
            }
        }

        private string _inscricaoEstadualDoTomador;
        /// <summary>
        /// Null, empty or whitespace input becomes ISENTO, so the 14-position alphanumeric field is
        /// never handed a blank value.
        /// </summary>
        public string InscricaoEstadualDoTomador
        {
            get
            {
                if (!String.IsNullOrWhiteSpace(_inscricaoEstadualDoTomador))
                {
                    return _inscricaoEstadualDoTomador;
                }

                return "ISENTO";
            }
            set
            {
                _inscricaoEstadualDoTomador = value;
            }
        }

        private DateTime _dataDeEmissao;
        public DateTime DataDeEmissao
        {
            // An unassigned DateTime equals DateTime.MinValue, and comparing only date parts flags
            // it. The value is still returned and formatted.
            get
            {
                if (_dataDeEmissao.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data de emissão não foi informado.");
                }

                return _dataDeEmissao;
            }
            set
            {
                _dataDeEmissao = value;
            }
        }

        public string UnidadeDaFederacaoDoTomador { get; set; }

        public string Modelo { get; set; }

        public string Serie { get; set; }

        public string Subserie { get; set; }

        /// <summary>
        /// Layout writes Numero with FormatarNumericoSintegra(Numero, 6) directly, whereas
        /// Registro70 first passes it through HelperString.CopiarTexto.
        /// </summary>
        public Int32 Numero { get; set; }

        public string UnidadeDaFederacaoDoRemetenteDestinatarioDaNotaFiscal { get; set; }

        private string _cnpjDoRemetenteDestinatarioDaNotaFiscal;
        public string CnpjDoRemetenteDestinatarioDaNotaFiscal
        {
            // Validates on every read and adds the same text as CnpjDoTomador when it fails.
            get
            {
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpjDoRemetenteDestinatarioDaNotaFiscal))
                {
                    Erros.Add("Campo CNPJ inválido.");
                }

                return _cnpjDoRemetenteDestinatarioDaNotaFiscal;
            }
            set
            {
                _cnpjDoRemetenteDestinatarioDaNotaFiscal = value;
            }
        }

        private string _inscricaoEstadualDoRemetenteDestinatarioDaNotaFiscal;
        public string InscricaoEstadualDoRemetenteDestinatarioDaNotaFiscal
        {
            // Same ISENTO fallback as InscricaoEstadualDoTomador.
            get
            {
                if (!String.IsNullOrWhiteSpace(_inscricaoEstadualDoRemetenteDestinatarioDaNotaFiscal))
                {
                    return _inscricaoEstadualDoRemetenteDestinatarioDaNotaFiscal;
                }

                return "ISENTO";
            }
            set
            {
                _inscricaoEstadualDoRemetenteDestinatarioDaNotaFiscal = value;
            }
        }

        private DateTime _dataDeEmissaoDaNotaFiscal;
        /// <summary>
        /// Same unset-date test as DataDeEmissao, with its own message naming the nota fiscal date.
        /// </summary>
        public DateTime DataDeEmissaoDaNotaFiscal
        {
            get
            {
                if (_dataDeEmissaoDaNotaFiscal.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data de emissão da nota fiscal não foi informado.");
                }

                return _dataDeEmissaoDaNotaFiscal;
            }
            set
            {
                _dataDeEmissaoDaNotaFiscal = value;
            }
        }

        public string ModeloDaNotaFiscal { get; set; }

        public string SerieDaNotaFiscal { get; set; }

        public Int32 NumeroDaNotaFiscal { get; set; }

        public Decimal ValorTotalDaNotaFiscal { get; set; }

        #endregion

        /// <summary>
        /// The first fields repeat the tomador and document data in the same order and widths as
        /// Registro70, and the nota fiscal fields follow. The nota fiscal series takes 3 positions,
        /// against 1 for the document series. Each call rereads the validating getters, so an
        /// invalid field adds its message again every time Layout runs.
        /// </summary>
        public override string Layout()
        {
            // The trailing String.Empty formatted with width 12 fills the end of the line.
            // Removing it changes the length of every type 71 line.
            return String.Empty +

                    Formatos.FormatarNumericoSintegra( REG, 2, true ) +

                    Formatos.FormatarNumericoSintegra( CnpjDoTomador, 14, true ) +

                    Formatos.FormatarAlfanumericoSintegra( InscricaoEstadualDoTomador, 14, true ) +

                    Formatos.FormatarDataSintegra( DataDeEmissao ) +

                    Formatos.FormatarAlfanumericoSintegra( UnidadeDaFederacaoDoTomador, 2, true ) +

                    Formatos.FormatarNumericoSintegra( Modelo, 2, true ) +

                    Formatos.FormatarAlfanumericoSintegra( Serie, 1, true ) +

                    Formatos.FormatarAlfanumericoSintegra( Subserie, 2, true ) +

                    Formatos.FormatarNumericoSintegra( Numero, 6 ) +

                    Formatos.FormatarAlfanumericoSintegra( UnidadeDaFederacaoDoRemetenteDestinatarioDaNotaFiscal, 2, true ) +

                    Formatos.FormatarNumericoSintegra( CnpjDoRemetenteDestinatarioDaNotaFiscal, 14, true ) +

                    Formatos.FormatarAlfanumericoSintegra( InscricaoEstadualDoRemetenteDestinatarioDaNotaFiscal, 14, true ) +

                    Formatos.FormatarDataSintegra( DataDeEmissaoDaNotaFiscal ) +

                    Formatos.FormatarNumericoSintegra( ModeloDaNotaFiscal, 2, true ) +

                    Formatos.FormatarAlfanumericoSintegra( SerieDaNotaFiscal, 3, true ) +

                    Formatos.FormatarNumericoSintegra( NumeroDaNotaFiscal, 6 ) +

                    Formatos.FormatarNumericoSintegra( ValorTotalDaNotaFiscal, 14, 2, true ) +

                    Formatos.FormatarAlfanumericoSintegra( String.Empty, 12, true );
        }
    }
}
