/*
 * Builds the fixed-width text line for a Sintegra type 76 record from its properties. Setters
 * store values unchanged, and the checks run only when a property is read. Layout reads every
 * field in order, so calling it is what triggers the checks. Each failed check appends a message
 * to the inherited Erros list but does not stop the line from being built. Because checks run on
 * every read, each extra read of an invalid property adds its message again.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro76Default : Registro, IRegistro76
    {
        #region Atributos

        private string _cnpjcpf;
        private string _inscricaoEstadual;
        private DateTime _dataDeEmissaoRecebimento;

        #endregion

        #region Operadores (Construtores)

        public Registro76Default()
        {
        }

        /// <summary>
        /// Copies every interface member through the setters, so no check on this instance runs
        /// here. If the source is also one of these classes, reading its getters runs the source's
        /// own checks and adds messages to the source's list, not this one. A null argument throws
        /// NullReferenceException at the first read.
        /// </summary>
        public Registro76Default(IRegistro76 registro76)
        {
            Cnpjcpf = registro76.Cnpjcpf;
            InscricaoEstadual = registro76.InscricaoEstadual;
            DataDeEmissaoRecebimento = registro76.DataDeEmissaoRecebimento;
            Modelo = registro76.Modelo;
            Serie = registro76.Serie;
            Subserie = registro76.Subserie;
            Numero = registro76.Numero;
            Cfop = registro76.Cfop;
            TipoDeReceita = registro76.TipoDeReceita;
            UnidadeDaFederacao = registro76.UnidadeDaFederacao;
            ValorTotal = registro76.ValorTotal;
            BaseDeCalculoIcms = registro76.BaseDeCalculoIcms;
            ValorDoIcms = registro76.ValorDoIcms;
            IsentaOuNaoTributada = registro76.IsentaOuNaoTributada;
            Outras = registro76.Outras;
            Aliquota = registro76.Aliquota;
            Situacao = registro76.Situacao;
        }

        #endregion

        #region Metodos (public)

        public override string REG
        {
            get { return "76"; }
        }

        public string Cnpjcpf
        {
            get
            {
                // The unchanged value is returned even when validation fails, so an invalid
                // CNPJ/CPF still goes into the line, with the message recorded beside it.
                if (ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpjcpf) == false)
                    Erros.Add(@"Campo CNPJ/CPF inválido.");

                return _cnpjcpf;
            }
            set { _cnpjcpf = value; }
        }

        public string InscricaoEstadual
        {
            get
            {
                // Null, empty or whitespace-only values come back as the literal ISENTO, so this
                // 14-character field is never blank in the line; the stored value itself is left
                // as it was.
                if (String.IsNullOrWhiteSpace(_inscricaoEstadual))
                    return "ISENTO";

                return _inscricaoEstadual;
            }
            set { _inscricaoEstadual = value; }
        }

        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string Subserie { get; set; }
        public Int32 Numero { get; set; }
        public Int32 Cfop { get; set; }
        public TipoDeReceita TipoDeReceita { get; set; }

        public DateTime DataDeEmissaoRecebimento
        {
            get
            {
                // Only the date part is compared, so the default value of an unset DateTime, or
                // any time on that first day, counts as not informed. The value is still returned
                // and formatted.
                if (_dataDeEmissaoRecebimento.Date == DateTime.MinValue.Date)
                    Erros.Add(@"Campo Data de emissão ou recebimento não foi informado.");

                return _dataDeEmissaoRecebimento;
            }
            set { _dataDeEmissaoRecebimento = value; }
        }

        public String UnidadeDaFederacao { get; set; }
        public Decimal ValorTotal { get; set; }
        public Decimal BaseDeCalculoIcms { get; set; }
        public Decimal ValorDoIcms { get; set; }
        public Decimal IsentaOuNaoTributada { get; set; }
        public Decimal Outras { get; set; }
        public Int32 Aliquota { get; set; }
        public SituacaoDaNotaFiscal Situacao { get; set; }

        public override string Layout()
        {
            // Fields are joined in a fixed order at fixed widths, for example 2 for the type, 14
            // for CNPJ/CPF, 10 for Numero and 13 with 2 decimals for ValorTotal, so changing one
            // width or moving one call shifts every later column. TipoDeReceita is written as its
            // underlying integer in one position. Situacao is written as the text of its
            // DescricaoAttribute, looked up through HelperEnum, in a one-character field, not as
            // its number.
            return string.Empty + Formatos.FormatarNumericoSintegra(REG, 2, true) +
                   Formatos.FormatarNumericoSintegra(Cnpjcpf, 14, true) +
                   Formatos.FormatarAlfanumericoSintegra(InscricaoEstadual, 14, true) +
                   Formatos.FormatarNumericoSintegra(Modelo, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(Serie, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(Subserie, 2, true) +
                   Formatos.FormatarNumericoSintegra(Numero, 10) +
                   Formatos.FormatarNumericoSintegra(Cfop, 4) +
                   Formatos.FormatarNumericoSintegra((Int32) TipoDeReceita, 1) +
                   Formatos.FormatarDataSintegra(DataDeEmissaoRecebimento) +
                   Formatos.FormatarAlfanumericoSintegra(UnidadeDaFederacao, 2, true) +
                   Formatos.FormatarNumericoSintegra(ValorTotal, 13, 2, true) +
                   Formatos.FormatarNumericoSintegra(BaseDeCalculoIcms, 13, 2, true) +
                   Formatos.FormatarNumericoSintegra(ValorDoIcms, 12, 2, true) +
                   Formatos.FormatarNumericoSintegra(IsentaOuNaoTributada, 12, 2, true) +
                   Formatos.FormatarNumericoSintegra(Outras, 12, 2, true) +
                   Formatos.FormatarNumericoSintegra(Aliquota, 2) +
                   Formatos.FormatarAlfanumericoSintegra(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(Situacao), 1, true);
        }

        #endregion
    }
}
