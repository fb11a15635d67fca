using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson.Serialization.IdGenerators;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    /// <summary>
    /// Representa a tabela com valores de Pis e Cofins.
    /// </summary>
    public class PisCofins
    {
        /// <summary>
        /// Instancia uma nova entidade do tipo <see cref="PisCofins"/>.
        /// </summary>
        public static PisCofins Criar()
        {
            // Same as calling the empty constructor: every string starts null and every decimal
            // starts at zero.
            return new PisCofins();
        }
        #region Propriedades

        /// <summary>
        /// Obtém ou define o Cst de entrada da nota.
        /// </summary>
        public virtual string cstEnt { get; set; }

        /// <summary>
        /// Obtém ou define o Cst de saída da nota.
        /// </summary>
        public virtual string cstSai { get; set; }

        /// <summary>
        /// Obtém ou define a alíquota de pis.
        /// </summary>
        public virtual decimal aliqPIS { get; set; }

        /// <summary>
        /// Obtém ou define a alíquota de Cofins.
        /// </summary>
        public virtual decimal aliqCOFINS { get; set; }

        /// <summary>
        /// Obtém ou define o nri.
        /// </summary>
        public virtual string nri { get; set; }

        /// <summary>
        /// Obtém ou define o amparo legal.
        /// </summary>
        public virtual string ampLegal { get; set; }

        /// <summary>
        /// Obtém ou define a redução do pis.
        /// </summary>
        public virtual decimal redPIS { get; set; }

        /// <summary>
        /// Obtém ou define a redução da cofins.
        /// </summary>
        public virtual decimal redCofins { get; set; }
        #endregion

        #region Construtores

        /// <summary>
        /// Define os valores padrão da entidade, bem como as regras de normalização dos dados básicos.
        /// </summary>
        public PisCofins()
        {
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Define o valor do Cst de entrada da nota.
        /// </summary>
        public virtual PisCofins ComCstEnt(string cstEnt)
        {
            // Each Com method sets one field and returns this same instance, so calls can be
            // chained after Criar in any order; a later call overwrites an earlier value and no
            // input is checked.
            this.cstEnt = cstEnt;
            return this;
        }

        /// <summary>
        /// Define o valor do Cst de saída da nota.
        /// </summary>
        public virtual PisCofins ComCstSai(string cstSai)
        {
            this.cstSai = cstSai;
            return this;
        }

        /// <summary>
        /// Define o valor da alíquota de pis.
        /// </summary>
        public virtual PisCofins ComAliqPIS(decimal aliqPIS)
        {
            this.aliqPIS = aliqPIS;
            return this;
        }

        /// <summary>
        /// Define o valor da alíquota de Cofins.
        /// </summary>
        public virtual PisCofins ComAliqCOFINS(decimal aliqCOFINS)
        {
            this.aliqCOFINS = aliqCOFINS;
            return this;
        }

        /// <summary>
        /// Define o valor do nri.
        /// </summary>
        public virtual PisCofins ComNri(string nri)
        {
            this.nri = nri;
            return this;
        }

        /// <summary>
        /// Define o valor do Amparo legal.
        /// </summary>
        public virtual PisCofins ComAmpLegal(string ampLegal)
        {
            this.ampLegal = ampLegal;
            return this;
        }

        /// <summary>
        /// Define o valor da redução do pis.
        /// </summary>
        public virtual PisCofins ComRedPIS(decimal redPIS)
        {
            this.redPIS = redPIS;
            return this;
        }

        /// <summary>
        /// Define o valor da redução da cofins.
        /// </summary>
        public virtual PisCofins ComRedCofins(decimal redCofins)
        {
            this.redCofins = redCofins;
            return this;
        }

        #endregion


        /// <summary>
        /// Obtem chave concatenando os campos cstEnt, cstSai, aliqPIS, aliqCOFINS, nri, redPIS, redCofins <see cref="PisCofins"/>
        /// </summary>
        public virtual string ObterChave()
        {
            // Fields are joined with no separator, so different rows can give the same key; for
            // example cstEnt "01" with cstSai "5" and cstEnt "015" with an empty cstSai both start
            // with "015". Null strings become empty text in string.Format, so a null nri and an
            // empty nri give equal keys.
            return string.Format("{0}{1}{2}{3}{4}{5}{6}",
                    this.cstEnt, this.cstSai, this.aliqPIS.ToString("G29"),
                    this.aliqCOFINS.ToString("G29"), this.nri,
                    this.redPIS.ToString("G29"), this.redCofins.ToString("G29"));
        }
    }
}
