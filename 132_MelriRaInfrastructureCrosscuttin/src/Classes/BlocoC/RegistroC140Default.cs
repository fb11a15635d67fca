/*
 * Models one C140 fiscal-file record that holds a credit title's issuer, type, description,
 * number, installment count and total, and owns a list of C141 child records. Callers create a
 * child with CriarRegistroC141, fill it, then attach it with AdicionarRegistroC141. Contador adds
 * the children's counts to this record's own. Layout builds this record's single line, and reading
 * NUM_TIT and VL_TIT there is what records validation messages in Erros.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC140Default : Registro, IRegistroC140
    {
        private string _numTit;
        private decimal _vlTit;

        public RegistroC140Default()
        {
            // The list starts empty so AdicionarRegistroC141 can append at once; if a caller sets
            // RegistroC141 to null, adding throws NullReferenceException, while Contador treats
            // null as no children.
            RegistroC141 = new List<IRegistroC141>();
        }

        #region IRegistroC140 Members

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C140"; }
        }

        public virtual EmitenteDoDocumentoFiscal IND_EMIT { get; set; }
        
        public virtual TipoDeTituloDeCredito IND_TIT { get; set; }

        public virtual string DESC_TIT { get; set; }

        public virtual string NUM_TIT
        {
            get
            {
                // Null, empty and whitespace-only numbers all log a message, and the value is
                // still returned unchanged; each read logs again.
                if (string.IsNullOrWhiteSpace(_numTit))
                    Erros.Add("Campo Número ou código do título de crédito não foi informado.");

                return _numTit;
            }
            set
            {
                _numTit = value;
            }
        }

        public virtual int QTD_PARC { get; set; }

        public virtual decimal VL_TIT
        {
            get
            {
                // Zero passes; only a negative total logs a message.
                if (_vlTit < 0)
                    Erros.Add("Campo Valor total dos títulos de créditos inválido.");

                return _vlTit;
            }
            set
            {
                _vlTit = value;
            }
        }

        public virtual List<IRegistroC141> RegistroC141 { get; set; }

        /// <summary>
        /// The new child is not attached; it belongs to this record and counts toward Contador only
        /// after AdicionarRegistroC141.
        /// </summary>
        public virtual IRegistroC141 CriarRegistroC141()
        {
            return new RegistroC141Default();
        }

        public virtual void AdicionarRegistroC141(IRegistroC141 registroC141)
        {
            RegistroC141.Add(registroC141);
        }

        #endregion

        #region IRegistro Members

        public override string Layout()
        {
            // Only IND_TIT gets an explicit left direction and '0' fill at width 2, and the whole
            // line is trimmed after the delimiter is appended. The string covers only this record,
            // not its C141 children.
            return ("" + REG.FormatarAlfanumericoSpedFiscal(4)
                    + ((int)IND_EMIT).FormatarAlfanumericoSpedFiscal(1)
                    + ((int)IND_TIT).FormatarAlfanumericoSpedFiscal(2, Direcao.Esquerda, '0')
                    + DESC_TIT.FormatarAlfanumericoSpedFiscal(255)
                    + NUM_TIT.FormatarAlfanumericoSpedFiscal(255)
                    + QTD_PARC.FormatarAlfanumericoSpedFiscal(2)
                    + VL_TIT.FormatarNumericoSpedFiscal(0, 2)
                    + Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            // Example: with three children each reporting 1, the result is the base count plus 3.
            get { return base.Contador + (RegistroC141 != null ? RegistroC141.Sum(r => r.Contador) : 0); }
        }

        #endregion
    }
}
