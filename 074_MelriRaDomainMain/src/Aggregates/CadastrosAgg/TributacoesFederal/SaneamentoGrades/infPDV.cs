/*
 * Holds PDV tax data: an ICMS rate, simbPDV, CST and CSOSN codes, and PIS and COFINS rates. It is
 * built by chaining Com calls on the instance that Criar returns. Each Com call changes that
 * instance and returns it. ObterChave uses only part of this data.
 */
using System;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class infPDV
    {
        public virtual decimal pICMSPDV { get; set; }
        public virtual string simbPDV { get; set; }
        public virtual string cstICMS { get; set; }
        public virtual string csosn { get; set; }
        public virtual string cstSai { get; set; }
        public virtual decimal aliqPis { get; set; }
        public virtual decimal aliqCofins { get; set; }
        public static infPDV Criar()
        {
            return new infPDV();
        }

        public virtual infPDV ComPICMSPDV(decimal pICMSPDV){
            this.pICMSPDV = pICMSPDV;
            return this;
        }

        public virtual infPDV ComSimbPDV(string simbPDV){
            this.simbPDV = simbPDV;
            return this;
        }

        public virtual infPDV ComCstICMS(string cstICMS){
            this.cstICMS = cstICMS;
            return this;
        }

        public virtual infPDV ComCsosn(string csosn){
            this.csosn = csosn;
            return this;
        }

        public virtual infPDV ComCstSai(string cstSai){
            this.cstSai = cstSai;
            return this;
        }

        public virtual infPDV ComAliqPis(decimal aliqPis){
            this.aliqPis = aliqPis;
            return this;
        }

        public virtual infPDV ComAliqCofins(decimal aliqCofins){
            this.aliqCofins = aliqCofins;
            return this;
        }

        /// <summary>
        /// Only pICMSPDV and simbPDV form the key, so the CST, CSOSN and PIS/COFINS fields never
        /// change it. The rate is written with G29 and the symbol is appended directly. For
        /// example, 18.00m with "T" gives "18T", and a null simbPDV adds nothing.
        /// </summary>
        public virtual string ObterChave()
        {
            return String.Format("{0}{1}", this.pICMSPDV.ToString("G29"), this.simbPDV);
        }

        public infPDV()
        {
        }
    }
}
