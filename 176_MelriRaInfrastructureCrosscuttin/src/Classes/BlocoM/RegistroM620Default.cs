/*
 * Models one M620 adjustment line, shaped like M220 but with REG "M620". Layout writes IND_AJ,
 * VL_AJ, COD_AJ, NUM_DOC, DESCR_AJ and DT_REF after the code, appends Formatos.Delimitador and
 * trims. Children of type IRegistroM620 are created by CriarRegistroM620, attached by
 * AdicionarRegistroM620 and included in Contador.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoM
{
    public class RegistroM620Default : Registro, IRegistroM620, IRegistro
    {
        public RegistroM620Default()
        {
            // An empty list lets adds work immediately. A null assigned through the setter makes
            // AdicionarRegistroM620 throw.
            RegistroM620 = new List<IRegistroM620>();
        }
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "M620"; }
        }

        public int IND_AJ { get; set; }
        public decimal VL_AJ { get; set; }
        public string COD_AJ { get; set; }
        public string NUM_DOC { get; set; }
        public string DESCR_AJ { get; set; }
        /// <summary>
        /// An unset DT_REF stays DateTime.MinValue, because DateTime is a value type, and that
        /// value is still formatted by Layout.
        /// </summary>
        public DateTime DT_REF { get; set; }

        public List<IRegistroM620> RegistroM620 { get; set; }

        public IRegistroM620 CriarRegistroM620()
        {
            return new RegistroM620Default();
        }

        public void AdicionarRegistroM620(IRegistroM620 registroM620)
        {
            RegistroM620.Add(registroM620);
        }

        public override string Layout()
        {
            // IND_AJ, an int, goes through the alphanumeric formatter with width 1. DESCR_AJ
            // passes false where COD_AJ and NUM_DOC pass true.
            return (
              ""
              + REG.FormatarAlfanumericoEfdContribuicoes(4, true)
              + IND_AJ.FormatarAlfanumericoEfdContribuicoes(1)
              + VL_AJ.FormatarNumericoEfdContribuicoes(0, 2, true)
              + COD_AJ.FormatarAlfanumericoEfdContribuicoes(2, true)
              + NUM_DOC.FormatarAlfanumericoEfdContribuicoes(255, true)
              + DESCR_AJ.FormatarAlfanumericoEfdContribuicoes(255, false)
              + DT_REF.FormatarDataEfdContribuicoes()
              + Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            get
            {
                // Adds each attached child's Contador, including that child's own nested children.
                // A null list contributes 0.
                return base.Contador + (RegistroM620 == null ? 0 : RegistroM620.Sum(r => r.Contador));
            }
        }
    }
}
