/*
 * Holds one protocol's tax fields and builds them fluently. Criar returns an empty instance, and
 * each Com method sets one field and returns the same object, so calls can chain. ObterChave then
 * turns all twelve fields into one string. No setter checks its value.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class Protocolo
    {
        public virtual int protID { get; set; }
        public virtual String protNome { get; set; }
        public virtual String descricao { get; set; }
        /// <summary>
        /// Both validity dates are nullable; a null date adds nothing to the string from
        /// ObterChave.
        /// </summary>
        public virtual DateTime? dtVigIni { get; set; }
        public virtual DateTime? dtVigFin { get; set; }
        public virtual String isento { get; set; }
        public virtual String subsTrib { get; set; }
        public virtual String respTrib {get;set;}
        /// <summary>
        /// The decimal fields start at zero rather than null, so an unset rate still writes "0"
        /// into the key.
        /// </summary>
        public virtual decimal aliqIcmsInterestadual { get; set; }
        public virtual decimal redBcInterestadual { get; set; }
        public virtual decimal AliqEfetiva { get; set; }
        public virtual decimal iva { get; set; }

        public static Protocolo Criar() {
            return new Protocolo();
        }

        /// <summary>
        /// Setters may run in any order and may repeat; the last call for a field wins, since each
        /// one just overwrites the property.
        /// </summary>
        public virtual Protocolo ComProtID(int protID)
        {
            this.protID = protID;
            return this;
        }
        public virtual Protocolo ComProtNome(string protNome)
        {
            this.protNome = protNome;
            return this;
        }
        public virtual Protocolo ComDescricao(string descricao)
        {
            this.descricao = descricao;
            return this;
        }
        public virtual Protocolo ComDtVigIni(DateTime? dtVigIni)
        {
            this.dtVigIni = dtVigIni;
            return this;
        }
        public virtual Protocolo ComDtVigFin(DateTime? dtVigFin)
        {
            this.dtVigFin = dtVigFin;
            return this;
        }
        public virtual Protocolo ComIsento(string isento)
        {
            this.isento = isento;            
            return this;
        }
        public virtual Protocolo ComSubsTrib(string subsTrib)
        {
            this.subsTrib = subsTrib;
            return this;
        }
        public virtual Protocolo ComRespTrib(string respTrib)
        {
            this.respTrib = respTrib;
            return this;
        }
        public virtual Protocolo ComAliqIcmsInterestadual(decimal aliqIcmsInterestadual)
        {
            this.aliqIcmsInterestadual = aliqIcmsInterestadual;
            return this;
        }
        public virtual Protocolo ComRedBcInterestadual(decimal redBcInterestadual)
        {
            this.redBcInterestadual = redBcInterestadual;
            return this;
        }
        public virtual Protocolo ComAliqEfetiva(decimal AliqEfetiva)
        {
            this.AliqEfetiva = AliqEfetiva;
            return this;
        }
        public virtual Protocolo ComIva(decimal iva)
        {
            this.iva = iva;
            return this;
        }
        /// <summary>
        /// Builds a string from every field in declaration order, joined with no separator, so
        /// objects with equal field values give equal keys.
        /// </summary>
        public virtual string ObterChave()
        {
            // string.Format writes null as empty and formats dates and decimals with the current
            // culture. For example, protID 7 and protNome "AB" with everything else unset give
            // "7AB0000". A decimal keeps its scale, so 1.5 and 1.50 give different keys.
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}"
                , this.protID
                , this.protNome
                , this.descricao
                , this.dtVigIni
                , this.dtVigFin
                , this.isento
                , this.subsTrib
                , this.respTrib
                , this.aliqIcmsInterestadual
                , this.redBcInterestadual
                , this.AliqEfetiva
                , this.iva
                );
        }
        /// <summary>
        /// Criar calls this constructor; it leaves strings and dates null and decimals zero.
        /// </summary>
        public Protocolo() { }
    }
}
