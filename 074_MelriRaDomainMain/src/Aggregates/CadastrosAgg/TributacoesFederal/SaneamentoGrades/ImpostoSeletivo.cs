/*
 * Holds a selective-tax rate and reduction, built fluently from Criar and the Com methods.
 * ObterChave turns both values into a single text key.
 */
using System;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class ImpostoSeletivo
    {
        public virtual decimal aliquota { get; set; }
        public virtual decimal reducao { get; set; }
        public static ImpostoSeletivo Criar()
        {
            return new ImpostoSeletivo();
        }

        public virtual ImpostoSeletivo ComAliquota(decimal aliquota){
            this.aliquota = aliquota;
            return this;
        }

        public virtual ImpostoSeletivo ComReducao(decimal reducao){
            this.reducao = reducao;
            return this;
        }

        /// <summary>
        /// Joins the two values with no separator, each written with G29 so trailing zeros are
        /// dropped. For example, 10.50m and 0m give "10.50".
        /// </summary>
        public virtual string ObterChave()
        {
            return String.Format("{0}{1}", this.aliquota.ToString("G29"), this.reducao.ToString("G29"));
        }

        public ImpostoSeletivo()
        {
        }
    }
}
