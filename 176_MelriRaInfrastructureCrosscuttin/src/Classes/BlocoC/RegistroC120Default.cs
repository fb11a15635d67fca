/*
 * Builds the text line of register C120 from COD_DOC_IMP, NUM_DOC_IMP, PIS_IMP, COFINS_IMP and
 * NUM_ACDRAW. The class extends Registro, reports itself as optional and returns the code "C120".
 * Layout reads each property in a fixed order, passes it to a Formatos helper, appends
 * Formatos.Delimitador and trims the result. Reading NUM_DOC_IMP, including from inside Layout, is
 * what records a missing number in Erros.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC120Default : Registro, IRegistroC120
    {
        private string _numDocImp;
        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }

        public override string REG
        {
            get
            {
                return "C120";
            }
        }
        public virtual DocumentoImportacao COD_DOC_IMP { get; set; }
        /// <summary>
        /// Each read of a blank, whitespace-only or null number adds the same message to Erros
        /// again, so calling Layout twice logs it twice.
        /// </summary>
        public virtual string NUM_DOC_IMP {
            get
            {
                if (string.IsNullOrWhiteSpace(_numDocImp))
                    Erros.Add("Campo Número do documento de importação não foi informado.");

                return _numDocImp;
            }
            set
            {
                _numDocImp = value;
            }
        }
        public virtual decimal? PIS_IMP { get; set; }
        public virtual decimal? COFINS_IMP { get; set; }
        public virtual string NUM_ACDRAW { get; set; }

        public override string Layout()
        {
            var str = new StringBuilder();
            str.Append(string.Empty);
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4));
            // The enum is cast to int, so its numeric value is written, not its name.
            str.Append(Formatos.FormatarNumericoEfdContribuicoes((int)COD_DOC_IMP, 1));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(NUM_DOC_IMP, 10));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(PIS_IMP, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(COFINS_IMP, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(NUM_ACDRAW, 20, true));
            str.Append(Formatos.Delimitador);
            // Trim only strips whitespace at the two ends of the whole line; spacing produced
            // inside fields is kept.
            return str.ToString().Trim();
        }
    }
}
