/*
 * Models one 1320 record for a pump nozzle. It holds the nozzle number, the intervention number,
 * reason, name and CNPJ/CPF, the counter readings at opening and closing, a nullable checked
 * volume, and the sales volume. As in the sibling records, setters store raw values and getters
 * check on read, adding messages to Erros. Layout reads every field in a fixed order to build one
 * delimited line, so calling it is what collects the errors. This record has no child list and
 * keeps the inherited Contador.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1320Default : Registro, IRegistro1320
    {
        #region Atributos
        /// <summary>
        /// Only fields that carry a rule have backing fields. NR_INTERV, MOT_INTERV, NOM_INTERV and
        /// VOL_AFERI are plain auto-properties with no checks.
        /// </summary>
        private int _numBico;
        private string _cnpjInterv;
        private string _cpfInterv;
        private decimal _valFecha;
        private decimal _valAbert;
        private decimal _volVendas;
        #endregion

        #region Propriedades

        #region REG
        public override Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;
        public override string REG => RegistrosSped.Registro1320;

        #endregion

        #region NUM_BICO
        public virtual int NUM_BICO
        {
            set { _numBico = value; }
            get
            {
                // A negative nozzle number is flagged, while zero is accepted here.
                if (_numBico < 0)
                {
                    this.Erros.Add("Campo Bico ligado a bomba inválido.");
                }
                return _numBico;
            }
        }
        #endregion

        #region NR_INTERV
        public virtual int NR_INTERV { get; set; }
        #endregion

        #region MOT_INTERV
        public virtual string MOT_INTERV { get; set; }
        #endregion

        #region NOM_INTERV
        public virtual string NOM_INTERV { get; set; }
        #endregion

        #region CNPJ_INTERV
        public virtual string CNPJ_INTERV
        {
            set { _cnpjInterv = value; }
            get
            {
                // A null or blank value skips the check, so leaving the intervention document
                // empty adds no error. A non-blank value that the shared CPF/CNPJ validator
                // rejects adds the message. CPF_INTERV below uses the same validator and the same
                // pattern.
                if (!string.IsNullOrWhiteSpace(_cnpjInterv) && !Validation.ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpjInterv))
                {
                    this.Erros.Add("Campo CNPJ inválido.");
                }
                return _cnpjInterv;
            }
        }
        #endregion

        #region CPF_INTERV
        public virtual string CPF_INTERV
        {
            set { _cpfInterv = value; }
            get
            {
                if (!string.IsNullOrWhiteSpace(_cpfInterv) && !Validation.ValidadorCPFCNPJ.ValidarCpfCnpj(_cpfInterv))
                {
                    this.Erros.Add("Campo CPF inválido.");
                }
                return _cpfInterv;
            }
        }
        #endregion

        #region VAL_FECHA
        public virtual decimal VAL_FECHA
        {
            set { _valFecha = value; }
            get
            {
                // Each reading is checked on its own, and only for being below zero. VAL_ABERT and
                // VOL_VENDAS follow the same rule.
                if (_valFecha < 0)
                {
                    this.Erros.Add("Campo Valor da leitura final do contador no fechamento do bico inválido.");
                }
                return _valFecha;
            }
        }
        #endregion

        #region VAL_ABERT
        public virtual decimal VAL_ABERT
        {
            set { _valAbert = value; }
            get
            {
                if (_valAbert < 0)
                {
                    this.Erros.Add("Campo Valor da leitura inicial do contador na abertura do bico inválido.");
                }
                return _valAbert;
            }
        }
        #endregion

        #region VOL_AFERI
        /// <summary>
        /// The value is nullable, so an unset checked volume stays distinct from zero. Layout
        /// passes it with an extra true argument that no other numeric field here uses.
        /// </summary>
        public virtual decimal? VOL_AFERI { get; set; }
        #endregion

        #region VOL_VENDAS
        public virtual decimal VOL_VENDAS
        {
            set { _volVendas = value; }
            get
            {
                if (_volVendas < 0)
                {
                    this.Erros.Add("Campo Vendas do bico inválido.");
                }
                return _volVendas;
            }
        }
        #endregion

        #endregion

        #region Metodos
        public override string Layout()
        {
            // Numeric readings use (0, 3), like the 1310 volumes. The four text fields pass the
            // widths 50, 30, 14 and 11, each together with true.
            string conteudo = string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM_BICO, 0) +
                Formatos.FormatarAlfanumericoSpedFiscal(NR_INTERV, 0) +
                Formatos.FormatarAlfanumericoSpedFiscal(MOT_INTERV, 50, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(NOM_INTERV, 30, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(CNPJ_INTERV, 14, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(CPF_INTERV, 11, true) +
                Formatos.FormatarNumericoSpedFiscal(VAL_FECHA, 0, 3) +
                Formatos.FormatarNumericoSpedFiscal(VAL_ABERT, 0, 3) +
                Formatos.FormatarNumericoSpedFiscal(VOL_AFERI, 0, 3, true) +
                Formatos.FormatarNumericoSpedFiscal(VOL_VENDAS, 0, 3) +
                Formatos.Delimitador;

            // Only the ends of the whole line are trimmed.
            return conteudo.Trim();
        }
        #endregion


    }
}
