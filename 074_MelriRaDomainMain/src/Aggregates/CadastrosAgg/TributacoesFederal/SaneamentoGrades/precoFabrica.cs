/*
 * Two small records each pair an EAN and a registration with one price: a factory price or a
 * maximum consumer price. Each uses a static Criar and chaining Com setters that return the same
 * instance. Its ObterChave joins the three fields into one string.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class precoFabrica
    {
        public virtual String ean { get; set; }
        public virtual String registro { get; set; }
        public virtual Decimal pf { get; set; }
        
        public static precoFabrica Criar() {
            return new precoFabrica();
        }

        public virtual precoFabrica ComEan(string ean) {
            this.ean = ean; 
            return this;
        }
        public virtual precoFabrica ComRegistro(string registro) {
            this.registro = registro;
            return this;
        }
        public virtual precoFabrica ComPf(decimal pf) {
            this.pf = pf;
            return this;
        }
        /// <summary>
        /// Joins ean, registro and pf with no separator, using the current culture. For example,
        /// ean "789", a null registro and pf 10.50 give "78910.50" where the decimal separator is a
        /// dot.
        /// </summary>
        public virtual string ObterChave() {
            return string.Format("{0}{1}{2}", this.ean, this.registro, this.pf);
        }

        public precoFabrica() { }
    }

    /// <summary>
    /// Same shape as precoFabrica, with the price held in pMC, and its key is built the same way.
    /// </summary>
    public class precoMaximoConsumidor
    {
        public virtual String ean { get; set; }
        public virtual String registro { get; set; }
        public virtual Decimal pMC { get; set; }
        
        public static precoMaximoConsumidor Criar() {
            return new precoMaximoConsumidor();
        }

        public virtual precoMaximoConsumidor ComEan(string ean) {
            this.ean = ean; 
            return this;
        }
        public virtual precoMaximoConsumidor ComRegistro(string registro) {
            this.registro = registro;
            return this;
        }
        public virtual precoMaximoConsumidor ComPMC(decimal pMC) {
            this.pMC = pMC;
            return this;
        }
        public virtual string ObterChave() {
            return string.Format("{0}{1}{2}", this.ean, this.registro, this.pMC);
        }

        public precoMaximoConsumidor() { }
    }


}
