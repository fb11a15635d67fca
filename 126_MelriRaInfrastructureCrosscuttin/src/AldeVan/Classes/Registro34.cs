/*
 * Represents a "34" line with two pairs of values: a CSLL revenue and its base rate. Criar starts
 * a zeroed record. Each Com* method sets one value and returns a copy from Build. ObterLinha
 * writes Tipo, the four values and a blank filler.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro34
        : Interfaces.IRegistro
    {
        /// <summary>
        /// All four decimals start at 0, so a pair that is never set reaches ObterLinha as zeros.
        /// </summary>
        private Registro34()
        {
        }

        private Registro34(decimal receitacsll1, decimal aliquotabasecsll1, decimal receitacsll2, decimal aliquotabasecsll2)
        {
            ReceitaCsll1 = receitacsll1;
            AliquotaBaseCsll1 = aliquotabasecsll1;
            ReceitaCsll2 = receitacsll2;
            AliquotaBaseCsll2 = aliquotabasecsll2;
        }

        public string Tipo
        {
            get { return "34"; }
        }

        public decimal ReceitaCsll1 { get; protected set; }
        public decimal AliquotaBaseCsll1 { get; protected set; }
        public decimal ReceitaCsll2 { get; protected set; }
        public decimal AliquotaBaseCsll2 { get; protected set; }

        public static Registro34 Criar()
        {
            return new Registro34();
        }

        public Registro34 ComReceitaCsll1(decimal receitacsll1)
        {
            ReceitaCsll1 = receitacsll1;
            return Build();
        }

        public Registro34 ComAliquotaBaseCsll1(decimal aliquotabasecsll1)
        {
            AliquotaBaseCsll1 = aliquotabasecsll1;
            return Build();
        }

        public Registro34 ComReceitaCsll2(decimal receitacsll2)
        {
            ReceitaCsll2 = receitacsll2;
            return Build();
        }

        public Registro34 ComAliquotaBaseCsll2(decimal aliquotabasecsll2)
        {
            AliquotaBaseCsll2 = aliquotabasecsll2;
            return Build();
        }

        /// <summary>
        /// Copies the four values into a new instance by position. The two pairs share one type, so
        /// swapping arguments here would compile and exchange the values.
        /// </summary>
        protected Registro34 Build()
        {
            return new Registro34(ReceitaCsll1, AliquotaBaseCsll1, ReceitaCsll2, AliquotaBaseCsll2);
        }

        /// <summary>
        /// Revenues get 12 and rates get 4 as the last FormatarNumerico argument. The empty string
        /// formatted with 222 fills the rest of the line after the four values.
        /// </summary>
        public string ObterLinha()
        {
            return string.Empty
                + Tipo
                + Formatos.FormatarNumerico(ReceitaCsll1, 2, 12)
                + Formatos.FormatarNumerico(AliquotaBaseCsll1, 2, 4)
                + Formatos.FormatarNumerico(ReceitaCsll2, 2, 12)
                + Formatos.FormatarNumerico(AliquotaBaseCsll2, 2, 4)
                + Formatos.FormatarAlfanumerico("", 222, true, ' ');
        }
    }
}
