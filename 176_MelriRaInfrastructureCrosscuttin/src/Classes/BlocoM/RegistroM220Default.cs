/*
 * Models one M220 adjustment line. Layout writes REG "M220", then IND_AJ, VL_AJ, COD_AJ, NUM_DOC,
 * DESCR_AJ and DT_REF through the EFD Contribuições formatters, and closes with
 * Formatos.Delimitador before trimming. Child IRegistroM220 objects are made by CriarRegistroM220
 * and attached by AdicionarRegistroM220. Contador counts them on top of the base count.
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
    public class RegistroM220Default : Registro, IRegistroM220, IRegistro
    {
        public RegistroM220Default()
        {
            // An empty list lets AdicionarRegistroM220 work right away. Replacing it with null
            // through the setter makes later adds throw.
            RegistroM220 = new List<IRegistroM220>();
        }
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "M220"; }
        }

        public int IND_AJ { get; set; }
        public decimal VL_AJ { get; set; }
        public string COD_AJ { get; set; }
        public string NUM_DOC { get; set; }
        public string DESCR_AJ { get; set; }
        /// <summary>
        /// DateTime is a value type, so an unset DT_REF holds DateTime.MinValue and still reaches
        /// FormatarDataEfdContribuicoes in Layout.
        /// </summary>
        public DateTime DT_REF { get; set; }

        public List<IRegistroM220> RegistroM220 { get; set; }

        public IRegistroM220 CriarRegistroM220()
        {
            return new RegistroM220Default();
        }

        public void AdicionarRegistroM220(IRegistroM220 registroM220)
        {
            RegistroM220.Add(registroM220);
        }

        public override string Layout()
        {
            // IND_AJ is an int passed to the alphanumeric formatter with width 1. DESCR_AJ is the
            // only string here formatted with false as its last argument, while COD_AJ and NUM_DOC
            // pass true.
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
                // A null list contributes 0. Otherwise each attached child's Contador is added,
                // and that value includes the child's own nested children.
                return base.Contador + (RegistroM220 == null ? 0 : RegistroM220.Sum(r => r.Contador));
            }
        }
    }
}
