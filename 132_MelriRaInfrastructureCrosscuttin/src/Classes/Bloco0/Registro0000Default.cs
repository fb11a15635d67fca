/*
 * Models the 0000 opening record of the SPED Fiscal file: it holds the header fields and writes
 * them in a fixed field order through Layout. Validation lives in the property getters, which
 * append messages to the inherited Erros collection instead of throwing. Each read of a checked
 * field therefore records its message again. The record owns the 0001 record below it, and
 * CriarRegistro0001 must run before Contador is read, because Contador adds the child's count.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0000Default : Registro, IRegistro0000
    {
        /// <summary>
        /// Backing fields let the getters below check the stored value before returning it; the
        /// fields without checks use auto-properties instead.
        /// </summary>
        private DateTime _dtIni;
        private DateTime _dtFin;
        private string _nome;
        private string _cnpj;
        private string _cpf;
        private string _uf;
        private string _ie;
        private int? _codMun;

        #region Implementação IRegistro

        public override string REG { get { return "0000"; } }
        public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Obrigatorio; } }

        #endregion

        #region Campos do Registro

        public virtual string COD_VER { get; set; }

        public virtual string COD_FIN { get; set; }

        public virtual DateTime DT_INI
        {
            get { return _dtIni; }
            set { _dtIni = value; }
        }

        public virtual DateTime DT_FIN
        {
            get
            {
                // Only month and year are compared, so any two days of the same month pass. A
                // start in month 3 with an end in month 4, or the same month in different years,
                // adds the message, but the end date is still returned and written.
                if (_dtIni.Month != _dtFin.Month || _dtIni.Year != _dtFin.Year)
                {
                    Erros.Add("Data Inicial e Final devem pertencer ao mesmo ano/mês.");
                }
                return _dtFin;
            }
            set { _dtFin = value; }
        }

        public virtual string NOME
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_nome))
                {
                    Erros.Add("Campo Nome não foi informado.");
                }
                return _nome;
            }
            set { _nome = value; }
        }

        public virtual string CNPJ
        {
            get
            {
                // A missing CNPJ is not reported here and becomes string.Empty; only a non-blank
                // CNPJ that fails ValidarCpfCnpj adds a message, and the raw value is still
                // returned.
                if (string.IsNullOrWhiteSpace(_cnpj))
                {
                    return string.Empty;
                }
                if (!_cnpj.ValidarCpfCnpj())
                {
                    Erros.Add("Campo CNPJ inválido.");
                }
                return _cnpj;
            }
            set { _cnpj = value; }
        }

        public virtual string CPF
        {
            get
            {
                // CPF is blanked whenever a CNPJ is present, so at most one of the two identifiers
                // reaches the layout; a CPF is checked only when no CNPJ was given.
                if (!string.IsNullOrWhiteSpace(_cnpj))
                {
                    return string.Empty;
                }
                if (string.IsNullOrWhiteSpace(_cpf))
                {
                    return string.Empty;
                }
                if (!_cpf.ValidarCpfCnpj())
                {
                    Erros.Add("Campo CPF inválido.");
                }
                return _cpf;
            }
            set { _cpf = value; }
        }

        public virtual string UF
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_uf))
                {
                    Erros.Add("Campo Sigla da unidade da federação não foi informado.");
                }
                return _uf;
            }
            set { _uf = value; }
        }

        public virtual string IE
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_ie))
                {
                    Erros.Add("Campo Inscrição Estadual não foi informado.");
                }
                return _ie;
            }
            set { _ie = value; }
        }

        public virtual int? COD_MUN
        {
            get
            {
                // Only the value 0 is reported; a null COD_MUN passes without any message.
                if (_codMun == 0)
                {
                    Erros.Add("Campo Código do município não foi informado.");
                }
                return _codMun;
            }
            set { _codMun = value; }
        }

        public virtual string IM { get; set; }

#pragma warning disable 108
        public virtual string SUFRAMA { get; set; }
#pragma warning restore 108

        public virtual string IND_PERFIL { get; set; }

        public virtual AtividadePreponderanteSpedFiscal IND_ATIV { get; set; }

        #endregion

        #region Implementações para o objeto

        public virtual IRegistro0001 Registro0001 { get; set; }

        /// <summary>
        /// Virtual so that each version subclass can create its own 0001 record type.
        /// </summary>
        public virtual void CriarRegistro0001()
        {
            Registro0001 = new Registro0001Default();
        }

        public override string Layout()
        {
            // Fields are concatenated in the fixed order of the 0000 record, each through a SPED
            // formatter with its size argument. Reading the checked getters here is what fills
            // Erros, so every call to Layout can add the same messages again. UF is upper-cased
            // after formatting. IND_ATIV is written as its integer value using the invariant
            // culture. The delimiter is appended before the final Trim.
            return (string.Empty + REG.FormatarAlfanumericoSpedFiscal(4) +
                    COD_VER.FormatarNumericoSpedFiscal(3) +
                    COD_FIN.FormatarNumericoSpedFiscal(1) +
                    DT_INI.FormatarDataSpedFiscal() +
                    DT_FIN.FormatarDataSpedFiscal() +
                    NOME.FormatarAlfanumericoSpedFiscal(100) +
                    CNPJ.FormatarNumericoSpedFiscal(14) +
                    CPF.FormatarNumericoSpedFiscal(11) +
                    UF.FormatarAlfanumericoSpedFiscal(2).ToUpper() +
                    IE.FormatarAlfanumericoSpedFiscal(14) +
                    COD_MUN.FormatarNumericoSpedFiscal(7) +
                    IM.FormatarAlfanumericoSpedFiscal() +
                    SUFRAMA.FormatarAlfanumericoSpedFiscal(9) +
                    IND_PERFIL.FormatarAlfanumericoSpedFiscal(1) +
                    ((int)IND_ATIV).ToString(CultureInfo.InvariantCulture).FormatarAlfanumericoSpedFiscal(1) +
                    Types.Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// Adds the 0001 subtree's count to this record's own count; it throws a
        /// NullReferenceException if CriarRegistro0001 was never called or Registro0001 was set to
        /// null.
        /// </summary>
        public override int Contador { get { return base.Contador + Registro0001.Contador; } }

        #endregion
    }
}
