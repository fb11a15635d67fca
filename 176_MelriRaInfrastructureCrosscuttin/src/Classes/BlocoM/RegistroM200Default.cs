/*
 * Models one M200 line of block M: twelve decimal amounts that Layout writes after the REG code
 * "M200", in declaration order, closed by Formatos.Delimitador and then trimmed. Nested
 * IRegistroM200 objects come from CriarRegistroM200, which does not attach them, and must then be
 * passed to AdicionarRegistroM200. Contador adds the counts of the attached children to the base
 * count, so a child that was created but never added is not counted. Ocorrencia reports
 * Obrigatorio on every instance.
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
    public class RegistroM200Default : Registro, IRegistroM200, IRegistro
    {
        public RegistroM200Default()
        {
            // Starts with an empty list so AdicionarRegistroM200 can add at once. If the public
            // setter later assigns null, Add throws a NullReferenceException, while Contador
            // treats a null list as zero children.
            RegistroM200 = new List<IRegistroM200>();
        }
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "M200"; }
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
        /// Holds child records of this same interface type. The public setter lets callers replace
        /// the whole list, including with null.
        /// </summary>
        public List<IRegistroM200> RegistroM200 { get; set; }

        /// <summary>
        /// Returns a fresh RegistroM200Default with its own empty child list. Creating it does not
        /// link it to this record, so the caller fills it and hands it to AdicionarRegistroM200.
        /// </summary>
        public IRegistroM200 CriarRegistroM200()
        {
            return new RegistroM200Default();
        }

        public void AdicionarRegistroM200(IRegistroM200 registroM200)
        {
            RegistroM200.Add(registroM200);
        }

        public override string Layout()
        {
            // The twelve amounts are written in the order they are declared, each with the same
            // arguments (0, 2, true), so reordering these lines changes the column order of the
            // output line.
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
                // Adds each child's Contador, which already includes that child's own children, so
                // the count covers the whole subtree. A null list adds 0, and an empty list adds
                // Sum's result of 0.
                return base.Contador + (RegistroM200 == null ? 0 : RegistroM200.Sum(r => r.Contador));
            }
        }
    }
}
