/*
 * Builds the fixed-width text line for a Sintegra type 77 record, whose fields describe one
 * numbered item of a document. As in the other record classes, setters only store values. Reading
 * CNPJ properties validates them and appends messages to the inherited Erros list, and Layout
 * performs those reads. A failed check records a message but still lets the value be written into
 * the line.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro77Default : Registro, IRegistro77
    {
        #region Atributos

        private string _cnpjcpf;
        private string _cnpjmf;

        #endregion

        #region Operadores (Construtores)

        public Registro77Default()
        {
        }

        /// <summary>
        /// Copies each member through the setters; reading the source's getters may run the
        /// source's own checks against its own list. A null argument throws NullReferenceException.
        /// </summary>
        public Registro77Default(IRegistro77 registro77)
        {
            Cnpjcpf = registro77.Cnpjcpf;
            Cnpjmf = registro77.Cnpjmf;
            Modelo = registro77.Modelo;
            Serie = registro77.Serie;
            Subserie = registro77.Subserie;
            Numero = registro77.Numero;
            Cfop = registro77.Cfop;
            TipoDeReceita = registro77.TipoDeReceita;
            NumeroDoItem = registro77.NumeroDoItem;
            CodigoDoServico = registro77.CodigoDoServico;
            Quantidade = registro77.Quantidade;
            ValorDoServico = registro77.ValorDoServico;
            ValorDoDescontoDespesaAcessoria = registro77.ValorDoDescontoDespesaAcessoria;
            BaseDeCalculoDoIcms = registro77.BaseDeCalculoDoIcms;
            AliquotaDoIcms = registro77.AliquotaDoIcms;
            CodigoNumeroTerminal = registro77.CodigoNumeroTerminal;
        }

        #endregion

        #region Metodos (public)

        public override string REG
        {
            get { return "77"; }
        }

        public string Cnpjcpf
        {
            get
            {
                // Runs on every read, so each Layout call on an invalid value adds the message
                // once more.
                if (ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpjcpf) == false)
                    Erros.Add(@"Campo CNPJ/CPF inválido.");
                return _cnpjcpf;
            }
            set { _cnpjcpf = value; }
        }

        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string Subserie { get; set; }
        public Int32 Numero { get; set; }
        public Int32 Cfop { get; set; }
        public TipoDeReceita TipoDeReceita { get; set; }
        public Int32 NumeroDoItem { get; set; }
        public string CodigoDoServico { get; set; }
        public Decimal Quantidade { get; set; }
        public Decimal ValorDoServico { get; set; }
        public Decimal ValorDoDescontoDespesaAcessoria { get; set; }
        public Decimal BaseDeCalculoDoIcms { get; set; }
        public Int32 AliquotaDoIcms { get; set; }

        public string Cnpjmf
        {
            get
            {
                // A blank Cnpjmf is optional: it returns an empty string without validation and
                // produces no message, and Layout then formats that empty value in its 14-position
                // field.
                if (String.IsNullOrWhiteSpace(_cnpjmf))
                    return String.Empty;

                // A non-blank value is validated and reported with the same message text as
                // Cnpjcpf.
                if (ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpjmf) == false)
                    Erros.Add(@"Campo CNPJ/CPF inválido.");

                return _cnpjmf;
            }
            set { _cnpjmf = value; }
        }

        public string CodigoNumeroTerminal { get; set; }

        public override string Layout()
        {
            // Widths are fixed and the order matters. For example, Numero uses 10 positions,
            // NumeroDoItem 3, CodigoDoServico 11, and Quantidade 13 with 3 decimals, against 2
            // decimals for the money values. Cnpjmf and CodigoNumeroTerminal come last, so any
            // change earlier shifts them.
            return string.Empty + Formatos.FormatarNumericoSintegra(REG, 2, true) +
                   Formatos.FormatarNumericoSintegra(Cnpjcpf, 14, true) +
                   Formatos.FormatarNumericoSintegra(Modelo, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(Serie, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(Subserie, 2, true) +
                   Formatos.FormatarNumericoSintegra(Numero, 10) +
                   Formatos.FormatarNumericoSintegra(Cfop, 4) +
                   Formatos.FormatarNumericoSintegra((Int32) TipoDeReceita, 1) +
                   Formatos.FormatarNumericoSintegra(NumeroDoItem, 3) +
                   Formatos.FormatarAlfanumericoSintegra(CodigoDoServico, 11, true) +
                   Formatos.FormatarNumericoSintegra(Quantidade, 13, 3, true) +
                   Formatos.FormatarNumericoSintegra(ValorDoServico, 12, 2, true) +
                   Formatos.FormatarNumericoSintegra(ValorDoDescontoDespesaAcessoria, 12, 2, true) +
                   Formatos.FormatarNumericoSintegra(BaseDeCalculoDoIcms, 12, 2, true) +
                   Formatos.FormatarNumericoSintegra(AliquotaDoIcms, 2) +
                   Formatos.FormatarNumericoSintegra(Cnpjmf, 14, true) +
                   Formatos.FormatarNumericoSintegra(CodigoNumeroTerminal, 10, true);
        }

        #endregion
    }
}
