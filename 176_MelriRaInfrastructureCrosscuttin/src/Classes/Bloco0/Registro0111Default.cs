/*
 * Holds five decimal amounts of record 0111 and writes them after REG as one line. Every amount
 * goes through the same formatter call with the same arguments. Nothing in this class adds to
 * Erros, so the record reports no missing or invalid values of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    public class Registro0111Default : Registro, IRegistro0111
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG {
            get { return "0111"; }
        }

        public virtual decimal REC_BRU_NCUM_TRIB_MI { get; set; }
        public virtual decimal REC_BRU_NCUM_NT_MI { get; set; }
        public virtual decimal REC_BRU_NCUM_EXP { get; set; }
        public virtual decimal REC_BRU_CUM { get; set; }
        /// <summary>
        /// Stored as given. Nothing here derives it from the other four amounts or compares it with
        /// them.
        /// </summary>
        public virtual decimal REC_BRU_TOTAL { get; set; }

        /// <summary>
        /// The amounts appear in declaration order, followed by Formatos.Delimitador, and the whole
        /// line is trimmed as in the other records.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty
                + this.REG.FormatarAlfanumericoEfdContribuicoes(4, true)
                + this.REC_BRU_NCUM_TRIB_MI.FormatarNumericoEfdContribuicoes(0, 2, true)
                + this.REC_BRU_NCUM_NT_MI.FormatarNumericoEfdContribuicoes(0, 2, true)
                + this.REC_BRU_NCUM_EXP.FormatarNumericoEfdContribuicoes(0, 2, true)
                + this.REC_BRU_CUM.FormatarNumericoEfdContribuicoes(0, 2, true)
                + this.REC_BRU_TOTAL.FormatarNumericoEfdContribuicoes(0, 2, true)
                + Formatos.Delimitador).Trim();
        }
    }
}
