/*
 * Holds the values of one M210 record, renders them as a single delimited line, and keeps a list
 * of further M210 records nested under it. Nested records are created with CriarRegistroM210,
 * attached with AdicionarRegistroM210, and counted by Contador through their own Contador. Because
 * each nested record does the same, counting recurses through every level of nesting.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoM
{
    public class RegistroM210Default : Registro, IRegistroM210
    {
        public RegistroM210Default()
        {
            // The nested list starts empty so AdicionarRegistroM210 works at once; the public
            // setter can still replace it, and Contador treats null as no nested records.
            RegistroM210 = new List<IRegistroM210>();
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "M210"; }
        }

        /// <summary>
        /// COD_CONT is an int, yet Layout passes it to the alphanumeric formatter with width 2
        /// rather than to the numeric one.
        /// </summary>
        public int COD_CONT { get; set; }

        public decimal VL_REC_BRT { get; set; }

        public decimal VL_BC_CONT { get; set; }

        public decimal VL_AJUS_ACRES_BC_PIS { get; set; }

        public decimal VL_AJUS_REDUC_BC_PIS { get; set; }

        public decimal VL_BC_CONT_AJUS { get; set; }

        public decimal ALIQ_PIS { get; set; }

        public decimal QUANT_BC_PIS { get; set; }

        public decimal ALIQ_PIS_QUANT { get; set; }

        public decimal VL_CONT_APUR { get; set; }

        public decimal VL_AJUS_ACRES { get; set; }

        public decimal VL_AJUS_REDUC { get; set; }

        public decimal VL_CONT_DIFER { get; set; }

        public decimal VL_CONT_DIFER_ANT { get; set; }

        public decimal VL_CONT_PER { get; set; }

        public List<IRegistroM210> RegistroM210 { get; set; }

        public IRegistroM210 CriarRegistroM210()
        {
            // Returns a new, detached record; it counts toward Contador only after it is passed to
            // AdicionarRegistroM210.
            return new RegistroM210Default();
        }

        /// <param name="registroM210"></param>
        public void AdicionarRegistroM210(IRegistroM210 registroM210)
        {
            RegistroM210.Add(registroM210);
        }

        public override string Layout()
        {
            // After REG the fields follow in a fixed order: COD_CONT, then fourteen decimal
            // values, each passed to the numeric formatter with the same arguments 0 and 2, then
            // the delimiter. Trim strips surrounding whitespace from the result, and any
            // reordering of these terms changes the output line.
            var str = string.Empty +
                      Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                      Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CONT, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(VL_REC_BRT, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(VL_BC_CONT, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(VL_AJUS_ACRES_BC_PIS, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(VL_AJUS_REDUC_BC_PIS, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(VL_BC_CONT_AJUS, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(QUANT_BC_PIS, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS_QUANT, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(VL_CONT_APUR, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(VL_AJUS_ACRES, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(VL_AJUS_REDUC, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(VL_CONT_DIFER, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(VL_CONT_DIFER_ANT, 0, 2) +
                      Formatos.FormatarNumericoEfdContribuicoes(VL_CONT_PER, 0, 2) +
                      Formatos.Delimitador;
            var layout = str.Trim();

            return layout;
        }

        public override int Contador
        {
            get
            {
                // Adds each nested record's Contador to base.Contador; since every nested record
                // does the same, a chain of nested records is counted at every depth, and an
                // instance added twice is counted once per entry.
                var contador = base.Contador +
                               (RegistroM210 == null ? 0 : RegistroM210.Sum(r => r.Contador));

                return contador;
            }
        }
    }
}
