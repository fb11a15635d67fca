/*
 * Models one C405 record of the SPED Fiscal C block: a daily summary with a date, counters, a
 * grand total and gross sales, plus child C410, C420, C460 and C490 records. Callers set the
 * fields and build children through the Criar methods. C420, C460 and C490 children are then
 * attached with the Adicionar methods, while CriarRegistroC410 assigns its child directly.
 * Validation is lazy: getters record problems in the Erros or Advertencias collections inherited
 * from Registro, so these are filled when Layout reads the fields. Contador adds the counts of
 * every attached child to the base count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC405Default : Registro, IRegistroC405
    {
        /// <summary>
        /// The lists start empty so the Adicionar methods and the Contador sums work without
        /// further setup. RegistroC410 stays null until CriarRegistroC410 is called.
        /// </summary>
        public RegistroC405Default()
        {
            RegistroC420 = new List<IRegistroC420>();
            RegistroC460 = new List<IRegistroC460>();
            RegistroC490 = new List<IRegistroC490>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        public override string REG => "C405";

        private DateTime _dtDoc;
        public virtual DateTime DT_DOC
        {
            get
            {
                // An unassigned DateTime equals DateTime.MinValue, so this catches a date that was
                // never set. The check runs on every read, not on assignment.
                if (_dtDoc.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data do documento não foi informado.");
                }

                return _dtDoc;
            }
            set { _dtDoc = value; }
        }

        private int _cro;
        public virtual int CRO
        {
            get
            {
                // Zero and negative values are both rejected here and in CRZ and NUM_COO_FIN. The
                // setter accepts any value, so a bad one is only reported when the getter is read.
                if (_cro <= 0)
                {
                    Erros.Add("Campo Posição do contador de reinício de operação inválido ou igual a zero.");
                }

                return _cro;
            }
            set
            {
                _cro = value;
            }
        }


        private int _crz;
        public virtual int CRZ
        {
            get
            {
                if (_crz <= 0)
                {
                    Erros.Add("Campo Posição do contador de redução Z inválido ou igual a zero.");
                }

                return _crz;
            }
            set
            {
                _crz = value;
            }
        }
      
        private int _numCooFin;
        public virtual int NUM_COO_FIN
        {
            get
            {
                if (_numCooFin <= 0)
                {
                    Erros.Add("Campo Número do contador de ordem de operação do último documento emitido no dia inválido ou igual a zero.");
                }

                return _numCooFin;
            }
            set
            {
                _numCooFin = value;
            }
        }

        private decimal _gtFin;
        public virtual decimal GT_FIN
        {
            get
            {
                // The check compares the backing fields directly, so VL_BRT's getter is not read.
                // For example, GT_FIN 100.00 with VL_BRT 150.00 adds a warning to Advertencias,
                // not to Erros, and 100.00 is still returned.
                if (_gtFin < _vlBrt)
                {
                    Advertencias.Add("Valor do Grande Total final menor que Valor da venda bruta, verifique!");
                }

                return _gtFin;
            }
            set
            {
                _gtFin = value;
            }
        }

        private decimal _vlBrt;
        public virtual decimal VL_BRT
        {
            get { return _vlBrt; }
            set { _vlBrt = value; }
        }

        /// <summary>
        /// C410 - PIS e COFINS Totalizados no Dia
        /// </summary>
        public virtual IRegistroC410 RegistroC410 { get; set; }
        /// <summary>
        /// Replaces any existing C410, so a second call discards the first child and its values.
        /// </summary>
        public virtual void CriarRegistroC410()
        {
            RegistroC410 = new RegistroC410Default();
        }

        /// <summary>
        /// C420 - Registro dos Totalizadores Parciais da Redução Z 
        /// </summary>
        public virtual List<IRegistroC420> RegistroC420 { get; set; }
        /// <summary>
        /// The new child is not attached; it is only written and counted after it is passed to
        /// AdicionarRegistroC420.
        /// </summary>
        public virtual IRegistroC420 CriarRegistroC420()
        {
            return new RegistroC420Default();
        }
        public virtual void AdicionarRegistroC420(IRegistroC420 registroC420)
        {
            RegistroC420.Add(registroC420);
        }

        /// <summary>
        /// C460 - Documento Fiscal Emitido por ECF
        /// </summary>
        public virtual List<IRegistroC460> RegistroC460 { get; set; }
        public virtual IRegistroC460 CriarRegistroC460()
        {
            return new RegistroC460Default();
        }
        public virtual void AdicionarRegistroC460(IRegistroC460 registroC460)
        {
            RegistroC460.Add(registroC460);
        }

        /// <summary>
        /// C490 - Registro Analítico do Movimento Diário
        /// </summary>
        public virtual List<IRegistroC490> RegistroC490 { get; set; }
        public virtual IRegistroC490 CriarRegistroC490()
        {
            return new RegistroC490Default();
        }
        public virtual void AdicionarRegistroC490(IRegistroC490 registroC490)
        {
            RegistroC490.Add(registroC490);
        }

        public override string Layout()
        {
            // Reading each property here runs its getter checks, so building the line is what
            // fills Erros and Advertencias. The fields are appended in the order REG, DT_DOC, CRO,
            // CRZ, NUM_COO_FIN, GT_FIN and VL_BRT, followed by the closing delimiter.
            var layout =
                string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                Formatos.FormatarDataSpedFiscal(DT_DOC) +
                Formatos.FormatarAlfanumericoSpedFiscal(CRO, 3) +
                Formatos.FormatarAlfanumericoSpedFiscal(CRZ, 6) +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM_COO_FIN, 6) +
                Formatos.FormatarNumericoSpedFiscal(GT_FIN, 0, 2) +
                Formatos.FormatarNumericoSpedFiscal(VL_BRT, 0, 2) +
                Formatos.Delimitador;

            // Trim removes only leading and trailing whitespace from the assembled line.
            return layout.Trim();
        }

        public override int Contador
        {
            // The null-conditional sums keep this working when C410 was never created or a list
            // was set to null. For example, if base.Contador is 1, a C410 counts 1 and two C420
            // children count 3 each, the total is 8.
            get
                =>
                    base.Contador + (RegistroC410?.Contador ?? 0) +
                    (RegistroC420?.Sum(r => r.Contador) ?? 0) +
                    (RegistroC460?.Sum(r => r.Contador) ?? 0) +
                    (RegistroC490?.Sum(r => r.Contador) ?? 0);
        }
    }
}
