/*
 * Cbs holds one CBS tax line: its CST and tax classification codes with their descriptions, a
 * rate, two reduction values and a legal-basis text. Instances are built with Criar and then
 * filled by chained Com* calls. ObterChave then turns the identifying fields into one string key.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class Cbs
    {
        public virtual string cst { get; set; }

        public virtual string cstDescricao { get; set; }

        public virtual string classificacaoTributaria { get; set; }

        public virtual string classificacaoTributariaDescricao { get; set; }

        public virtual decimal aliquota { get; set; }

        public virtual decimal reducao { get; set; }

        public virtual decimal reducaoBaseCalculo { get; set; }

        public virtual string amparoLegal { get; set; }

        /// <summary>
        /// Returns an empty instance; every field stays null or zero until the matching Com* setter
        /// is called.
        /// </summary>
        public static Cbs Criar()
        {
            return new Cbs();
        }

        /// <summary>
        /// Each Com* setter assigns its field and returns the same instance, so calls can be
        /// chained after Criar.
        /// </summary>
        public virtual Cbs ComCST(string cst)
        {
            this.cst = cst;
            return this;
        }

        public virtual Cbs ComCSTDescricao(string cstDescricao)
        {
            this.cstDescricao = cstDescricao;
            return this;
        }

        public virtual Cbs ComClassificacaoTributaria(string classificacaoTributaria)
        {
            this.classificacaoTributaria = classificacaoTributaria;
            return this;
        }

        public virtual Cbs ComClassificacaoTributariaDescricao(string classificacaoTributariaDescricao)
        {
            this.classificacaoTributariaDescricao = classificacaoTributariaDescricao;
            return this;
        }

        public virtual Cbs ComAliquota(decimal aliquota)
        {
            this.aliquota = aliquota;
            return this;
        }

        public virtual Cbs ComReducao(decimal reducao)
        {
            this.reducao = reducao;
            return this;
        }

        public virtual Cbs ComReducaoBaseCalculo(decimal reducaoBaseCalculo)
        {
            this.reducaoBaseCalculo = reducaoBaseCalculo;
            return this;
        }

        public virtual Cbs ComAmparoLegal(string amparoLegal)
        {
            this.amparoLegal = amparoLegal;
            return this;
        }

        /// <summary>
        /// Joins cst, classificacaoTributaria, aliquota, reducao and reducaoBaseCalculo with no
        /// separator. The descriptions and amparoLegal are left out of the key. G29 drops trailing
        /// zeros, so 0.90m and 0.9m yield the same text; the decimal separator follows the current
        /// culture. Example: "01", "000001", 0.90m, 0m, 0m gives "010000010.900" under a dot
        /// culture.
        /// </summary>
        public virtual string ObterChave()
        {
            return string.Format("{0}{1}{2}{3}{4}",
                this.cst,
                this.classificacaoTributaria,
                this.aliquota.ToString("G29"),
                this.reducao.ToString("G29"),
                this.reducaoBaseCalculo.ToString("G29"));
        }
    }
}
