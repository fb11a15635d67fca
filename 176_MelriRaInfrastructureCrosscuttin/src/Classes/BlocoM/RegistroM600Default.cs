/*
 * Models one M600 line with the same twelve decimal amounts and the same layout shape as M200, but
 * with REG "M600". Layout writes them in declaration order after the code, appends
 * Formatos.Delimitador and trims. Nested IRegistroM600 objects are built by CriarRegistroM600 and
 * attached by AdicionarRegistroM600. Contador sums only the attached ones on top of the base
 * count, so the order create, fill, add is what makes a child part of the output count.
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
    public class RegistroM600Default : Registro, IRegistroM600, IRegistro
    {
        public RegistroM600Default()
        {
            // The list starts empty so adds succeed without setup. A null set later through the
            // property makes AdicionarRegistroM600 throw, though Contador still returns the base
            // count.
            RegistroM600 = new List<IRegistroM600>();
        }
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "M600"; }
        }

        public decimal VL_TOT_CONT_NC_PER { get; set; }
        public decimal VL_TOT_CRED_DESC { get; set; }
        public decimal VL_TOT_CRED_DESC_ANT { get; set; }
        public decimal VL_TOT_CONT_NC_DEV { get; set; }
        public decimal VL_RET_NC { get; set; }
        public decimal VL_OUT_DED_NC { get; set; }
        public decimal VL_CONT_NC_REC { get; set; }
        public decimal VL_TOT_CONT_CUM_PER { get; set; }
        public decimal VL_RET_CUM { get; set; }
        public decimal VL_OUT_DED_CUM { get; set; }
        public decimal VL_CONT_CUM_REC { get; set; }
        public decimal VL_TOT_CONT_REC { get; set; }

        /// <summary>
        /// The list is public and settable, so callers can swap or clear the children directly
        /// instead of going through AdicionarRegistroM600.
        /// </summary>
        public List<IRegistroM600> RegistroM600 { get; set; }

        /// <summary>
        /// Returns a new, unattached RegistroM600Default that carries its own empty child list. It
        /// is not counted until it is passed to AdicionarRegistroM600.
        /// </summary>
        public IRegistroM600 CriarRegistroM600()
        {
            return new RegistroM600Default();
        }

        public void AdicionarRegistroM600(IRegistroM600 registroM600)
        {
            RegistroM600.Add(registroM600);
        }

        public override string Layout()
        {
            // Every amount passes (0, 2, true) to the numeric formatter. The line's column order
            // is the order of these concatenations, not the order of the property declarations.
            return (
              ""
              + REG.FormatarAlfanumericoEfdContribuicoes(4, true)
              + VL_TOT_CONT_NC_PER.FormatarNumericoEfdContribuicoes(0, 2, true)
              + VL_TOT_CRED_DESC.FormatarNumericoEfdContribuicoes(0, 2, true)
              + VL_TOT_CRED_DESC_ANT.FormatarNumericoEfdContribuicoes(0, 2, true)
              + VL_TOT_CONT_NC_DEV.FormatarNumericoEfdContribuicoes(0, 2, true)
              + VL_RET_NC.FormatarNumericoEfdContribuicoes(0, 2, true)
              + VL_OUT_DED_NC.FormatarNumericoEfdContribuicoes(0, 2, true)
              + VL_CONT_NC_REC.FormatarNumericoEfdContribuicoes(0, 2, true)
              + VL_TOT_CONT_CUM_PER.FormatarNumericoEfdContribuicoes(0, 2, true)
              + VL_RET_CUM.FormatarNumericoEfdContribuicoes(0, 2, true)
              + VL_OUT_DED_CUM.FormatarNumericoEfdContribuicoes(0, 2, true)
              + VL_CONT_CUM_REC.FormatarNumericoEfdContribuicoes(0, 2, true)
              + VL_TOT_CONT_REC.FormatarNumericoEfdContribuicoes(0, 2, true)
              + Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            get
            {
                // The count is recursive: each child's Contador already includes its own children.
                // For example, one child holding one grandchild adds the child's count, which is
                // the child's base count plus the grandchild's. A null list adds 0.
                return base.Contador + (RegistroM600 == null ? 0 : RegistroM600.Sum(r => r.Contador));
            }
        }
    }
}
