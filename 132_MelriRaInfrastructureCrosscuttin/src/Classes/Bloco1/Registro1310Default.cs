/*
 * Models one 1310 record: a tank's daily stock figures in litres and its capacity, plus a list of
 * 1320 child records that it owns. Setters store values as given, and each getter checks its own
 * rule when read, adding a message to the inherited Erros list if the rule fails. Validation
 * therefore happens on read, mostly when Layout builds the output line. Layout turns the fields
 * into one delimited line in a fixed order. Contador adds the children's counts to the base count,
 * so totals include the nested records.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1310Default : Registro, IRegistro1310
    {
        #region Atributos
        /// <summary>
        /// Backing fields hold raw values. Nothing is checked when a value is assigned, so a
        /// negative number is kept until a getter reports it.
        /// </summary>
        private int _numTanque;
        private decimal _estqAbert;
        private decimal _volEntr;
        private decimal _volDisp;
        private decimal _volSaidas;
        private decimal _estqEscr;
        private decimal _valAjPerda;
        private decimal _valAjGanho;
        private decimal _fechFisico;
        private decimal _capTanque;
        #endregion

        #region Construtor
        public Registro1310Default()
        {
            // The child list starts empty rather than null, so AdicionarRegistro1320 can add at
            // once. Contador still copes with a null list if the setter replaces it.
            Registro1320 = new List<IRegistro1320>();
        }
        #endregion

        #region Propriedades

        #region REG
        /// <summary>
        /// Marked optional. REG supplies the record code that Layout writes first.
        /// </summary>
        public override Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;
        public override string REG => RegistrosSped.Registro1310;

        #endregion

        #region NUM_TANQUE
        public virtual int NUM_TANQUE
        {
            set { _numTanque = value; }
            get
            {
                // Only negative numbers fail, and zero passes. For example, NUM_TANQUE = -1 adds
                // the tank message to Erros and still returns -1, so the caller gets the value
                // back while the error is recorded.
                if (_numTanque < 0)
                {
                    this.Erros.Add("Campo Tanque que armazena o combustível inválido.");
                }
                return _numTanque;
            }
        }
        #endregion

        #region ESTQ_ABERT
        public virtual decimal ESTQ_ABERT
        {
            set { _estqAbert = value; }
            get
            {
                // Every volume and capacity property below uses this same rule: a value below zero
                // adds that field's own message, and the value is returned unchanged.
                if (_estqAbert < 0)
                {
                    this.Erros.Add("Campo Estoque do início do dia (em litros) inválido.");
                }
                return _estqAbert;
            }
        }
        #endregion

        #region VOL_ENTR
        public virtual decimal VOL_ENTR
        {
            set { _volEntr = value; }
            get
            {
                if (_volEntr < 0)
                {
                    this.Erros.Add("Campo Volume recebido no dia inválido.");
                }
                return _volEntr;
            }
        }
        #endregion

        #region VOL_DISP
        public virtual decimal VOL_DISP
        {
            set { _volDisp = value; }
            get
            {
                if (_volDisp < 0)
                {
                    this.Erros.Add("Campo Volume disponível (em litros) no dia inválido.");
                }
                return _volDisp;
            }
        }
        #endregion

        #region VOL_SAIDAS
        public virtual decimal VOL_SAIDAS
        {
            set { _volSaidas = value; }
            get
            {
                if (_volSaidas < 0)
                {
                    this.Erros.Add("Campo Volume total das saídas (em litros) inválido.");
                }
                return _volSaidas;
            }
        }
        #endregion

        #region ESTQ_ESCR
        public virtual decimal ESTQ_ESCR
        {
            set { _estqEscr = value; }
            get
            {
                if (_estqEscr < 0)
                {
                    this.Erros.Add("Campo Estoque escritural (em litros) inválido.");
                }
                return _estqEscr;
            }
        }
        #endregion

        #region VAL_AJ_PERDA
        public virtual decimal VAL_AJ_PERDA
        {
            set { _valAjPerda = value; }
            get
            {
                if (_valAjPerda < 0)
                {
                    this.Erros.Add("Campo Valor da perda (em litros) inválido.");
                }
                return _valAjPerda;
            }
        }
        #endregion

        #region VAL_AJ_GANHO
        public virtual decimal VAL_AJ_GANHO
        {
            set { _valAjGanho = value; }
            get
            {
                if (_valAjGanho < 0)
                {
                    this.Erros.Add("Campo Valor do ganho (em litros) inválido.");
                }
                return _valAjGanho;
            }
        }
        #endregion

        #region FECH_FISICO
        public virtual decimal FECH_FISICO
        {
            set { _fechFisico = value; }
            get
            {
                if (_fechFisico < 0)
                {
                    this.Erros.Add("Campo Estoque de fechamento (em litros) inválido.");
                }
                return _fechFisico;
            }
        }
        #endregion

        #region CAP_TANQUE
        public virtual decimal CAP_TANQUE
        {
            set { _capTanque = value; }
            get
            {
                if (_capTanque < 0)
                {
                    this.Erros.Add("Campo capacidade do tanque inválido.");
                }
                return _capTanque;
            }
        }
        #endregion

        #region Registro1320
        public virtual List<IRegistro1320> Registro1320 { get; set; }
        /// <summary>
        /// The factory returns a new, unattached 1320 instance. The caller fills it and passes it
        /// to AdicionarRegistro1320; until then this record neither holds nor counts it.
        /// </summary>
        public virtual IRegistro1320 CriarRegistro1320()
        {
            return new Registro1320Default();
        }
        public virtual void AdicionarRegistro1320(IRegistro1320 registro1320)
        {
            // The child is added as given. Adding the same instance twice puts it in the list
            // twice, and Contador counts it twice.
            Registro1320.Add(registro1320);
        }
        #endregion

        #endregion

        #region Metodos
        public override string Layout()
        {
            // Reading each property here is what runs its check, so messages land in Erros while
            // the line is built. The order is: REG, tank number, the eight volume figures, then
            // capacity, followed by the delimiter. CAP_TANQUE is the only field passed with (6, 0)
            // instead of (0, 3).
            string conteudo = string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM_TANQUE, 3) +
                Formatos.FormatarNumericoSpedFiscal(ESTQ_ABERT, 0, 3) +
                Formatos.FormatarNumericoSpedFiscal(VOL_ENTR, 0, 3) +
                Formatos.FormatarNumericoSpedFiscal(VOL_DISP, 0, 3) +
                Formatos.FormatarNumericoSpedFiscal(VOL_SAIDAS, 0, 3) +
                Formatos.FormatarNumericoSpedFiscal(ESTQ_ESCR, 0, 3) +
                Formatos.FormatarNumericoSpedFiscal(VAL_AJ_PERDA, 0, 3) +
                Formatos.FormatarNumericoSpedFiscal(VAL_AJ_GANHO, 0, 3) +
                Formatos.FormatarNumericoSpedFiscal(FECH_FISICO, 0, 3) +
                Formatos.FormatarNumericoSpedFiscal(CAP_TANQUE, 6, 0) +
                Formatos.Delimitador;

            // Trim removes whitespace only at the two ends of the assembled line.
            return conteudo.Trim();
        }
        #endregion

        #region Contadores
        public override int Contador
        {
            // Example: if base.Contador is 1 and two children each report 1, the result is 3. The
            // ?? 0 keeps the count at the base value when the list has been set to null.
            get { return base.Contador + (Registro1320?.Sum(r => r.Contador) ?? 0); }
        }
        #endregion


    }
}
