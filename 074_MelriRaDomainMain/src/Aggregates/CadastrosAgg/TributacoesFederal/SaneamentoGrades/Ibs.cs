/*
 * Holds one set of IBS tax settings, built fluently and reduced to a text key. Criar returns an
 * empty instance, each Com method assigns one field and returns the same instance so calls can be
 * chained, and ObterChave combines the code and numeric fields into one string. Unset decimals
 * stay 0 and unset strings stay null. The Com calls can come in any order, and a later call on the
 * same field overwrites the earlier value.
 */
using System;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class Ibs
    {
        public virtual string cst { get; set; }
        public virtual string cstDescricao { get; set; }
        public virtual string classificacaoTributaria { get; set; }
        public virtual string classificacaoTributariaDescricao { get; set; }
        public virtual decimal aliquotaEstadual { get; set; }
        public virtual decimal aliquotaMunicipal { get; set; }
        public virtual decimal reducao { get; set; }
        public virtual decimal reducaoBaseCalculo { get; set; }
        public virtual string amparoLegal { get; set; }
        /// <summary>
        /// Gives the same result as the public parameterless constructor and serves as the usual
        /// start of a Com chain.
        /// </summary>
        public static Ibs Criar()
        {
            return new Ibs();
        }

        /// <summary>
        /// Every Com method follows this pattern: assign, then return this, so no copy is made and
        /// the caller's instance is changed.
        /// </summary>
        public virtual Ibs ComCST(string cst){
            this.cst = cst;
            return this;
        }

        public virtual Ibs ComCSTDescricao(string cstDescricao){
            this.cstDescricao = cstDescricao;
            return this;
        }

        public virtual Ibs ComClassificacaoTributaria(string classificacaoTributaria){
            this.classificacaoTributaria = classificacaoTributaria;
            return this;
        }

        public virtual Ibs ComClassificacaoTributariaDescricao(string classificacaoTributariaDescricao){
            this.classificacaoTributariaDescricao = classificacaoTributariaDescricao;
            return this;
        }

        public virtual Ibs ComAliquotaEstadual(decimal aliquotaEstadual){
            this.aliquotaEstadual = aliquotaEstadual;
            return this;
        }

        public virtual Ibs ComAliquotaMunicipal(decimal aliquotaMunicipal){
            this.aliquotaMunicipal = aliquotaMunicipal;
            return this;
        }

        public virtual Ibs ComReducao(decimal reducao){
            this.reducao = reducao;
            return this;
        }

        public virtual Ibs ComReducaoBaseCalculo(decimal reducaoBaseCalculo){
            this.reducaoBaseCalculo = reducaoBaseCalculo;
            return this;
        }

        public virtual Ibs ComAmparoLegal(string amparoLegal){
            this.amparoLegal = amparoLegal;
            return this;
        }

        /// <summary>
        /// The key joins cst, classificacaoTributaria and the four decimals with no separator, and
        /// it leaves out both descriptions and amparoLegal. Instances that differ only in those
        /// fields give equal keys. G29 drops trailing zeros, so 0.10m and 0.1m both give "0.1". A
        /// null string adds nothing. For example, "01", "000001", 0.10m, 0, 0 and 0 give
        /// "010000010.1000". The decimal separator follows the current culture.
        /// </summary>
        public virtual string ObterChave()
        {
            return String.Format("{0}{1}{2}{3}{4}{5}", this.cst, this.classificacaoTributaria, this.aliquotaEstadual.ToString("G29"), this.aliquotaMunicipal.ToString("G29"), this.reducao.ToString("G29"), this.reducaoBaseCalculo.ToString("G29"));
        }

        public Ibs()
        {
        }
    }
}
