/*
 * Represents one C405 day entry under a C400 device. It holds the document date, the CRO, CRZ and
 * final COO counters, the final grand total and gross sales, and two child lists, C481 and C485,
 * created empty in the constructor. The counter getters log non-positive values into Erros, while
 * GT_FIN adds a warning to Advertencias when it is below VL_BRT. Every getter returns the stored
 * value whatever the outcome, and Layout reads them in column order, so serializing runs the
 * checks. Contador adds both child lists' counts to the base count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC405Default : Registro, IRegistroC405
    {
        public RegistroC405Default()
        {
            RegistroC481 = new List<IRegistroC481>();
            RegistroC485 = new List<IRegistroC485>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;
        public override string REG => "C405";

        private DateTime _dtDoc;
        public virtual DateTime DT_DOC
        {
            get
            {
                // The full value is compared here, unlike C395, which compares only the Date part;
                // an unassigned field equals MinValue and is reported.
                if (_dtDoc == DateTime.MinValue)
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
                // Zero, the unset value, or any negative counter logs an error; a value of 5
                // passes.
                if (double.IsNaN(_cro) || _cro <= 0)
                {
                    Erros.Add("Campo Posição do contador de reinício de operação inválido ou igual a zero.");
                }
                return _cro;
            }
            set { _cro = value; }
        }

        private int _crz;
        public virtual int CRZ
        {
            get
            {
                if (double.IsNaN(_crz) || _crz <= 0)
                {
                    Erros.Add("Campo Posição do contador de redução Z inválido ou igual a zero.");
                }
                return _crz;
            }
            set { _crz = value; }
        }

        private int _numCooFin;
        public virtual int NUM_COO_FIN
        {
            get
            {
                // The same rule applies to the final COO number: it must be at least 1.
                if (double.IsNaN(_numCooFin) || _numCooFin <= 0)
                {
                    Erros.Add("Campo Número do contador de ordem de operação do último documento emitido no dia inválido ou igual a zero.");
                }
                return _numCooFin;
            }
            set { _numCooFin = value; }
        }

        private decimal _gtFin;
        public virtual decimal GT_FIN
        {
            get
            {
                // Reads the _vlBrt field directly, so no getter runs. A final grand total of 900
                // against gross sales of 1000 adds a warning, not an error, and 900 is still
                // returned.
                if (_gtFin < _vlBrt)
                {
                    Advertencias.Add("Valor do Grande Total final menor que Valor da venda bruta, verifique!");
                }
                return _gtFin;
            }
            set { _gtFin = value; }
        }

        private decimal _vlBrt;
        public virtual decimal VL_BRT
        {
            get
            {
                // VL_BRT has no check of its own; its only rule lives in GT_FIN.
                return _vlBrt;
            }
            set { _vlBrt = value; }
        }

        public virtual List<IRegistroC481> RegistroC481 { get; set; }
        /// <summary>
        /// Children are created detached; AdicionarRegistroC481 appends them to the list the
        /// constructor made.
        /// </summary>
        public virtual IRegistroC481 CriarRegistroC481()
        {
            return new RegistroC481Default();
        }
        public virtual void AdicionarRegistroC481(IRegistroC481 registroC481)
        {
            RegistroC481.Add(registroC481);
        }

        public virtual List<IRegistroC485> RegistroC485 { get; set; }
        public virtual IRegistroC485 CriarRegistroC485()
        {
            return new RegistroC485Default();
        }
        public virtual void AdicionarRegistroC485(IRegistroC485 registroC485)
        {
            RegistroC485.Add(registroC485);
        }

        public override string Layout()
        {
            // GT_FIN is read before VL_BRT, and its warning depends on _vlBrt being set, so assign
            // both before calling Layout.
            return (string.Empty + REG.FormatarAlfanumericoEfdContribuicoes(4, true)
                + DT_DOC.FormatarDataEfdContribuicoes()
                + CRO.FormatarNumericoEfdContribuicoes(3)
                + CRZ.FormatarNumericoEfdContribuicoes(6)
                + NUM_COO_FIN.FormatarNumericoEfdContribuicoes(6)
                + GT_FIN.FormatarNumericoEfdContribuicoes(0, 2, true)
                + VL_BRT.FormatarNumericoEfdContribuicoes(0, 2, true) + Formatos.Delimitador).Trim();
        }


        public override int Contador
        {
            get
            {
                // Both child lists are summed separately, and a null list contributes zero. With a
                // base of 1, two C481 at 1 each and one C485 at 1, the result is 4.
                return base.Contador + (RegistroC481 == null ? 0 : RegistroC481.Sum(r => r.Contador))
                + (RegistroC485 == null ? 0 : RegistroC485.Sum(r => r.Contador));
            }
        }
    }
}
