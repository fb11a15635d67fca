/*
 * Mutable tax-rule record: a name, a CFOP and situation codes, plus a block of double rates with
 * one fixed property per two-letter prefix. Everything is public and settable, and the constructor
 * leaves strings null and numbers 0.
 */
namespace TalriBex.IxdeTor.Objects
{
    public class Icm
    {
        public string Nome { get; set; }
        public string Cfop { get; set; }
        public string St { get; set; }

        #region Pauta

        public double Base { get; set; }
        public double BaseIss { get; set; }
        public double Iss { get; set; }
        /// <summary>
        /// There are twenty-eight separate properties, Am_ through Ex_, with no shared collection,
        /// so code that picks one by a key must map that key to a property by name.
        /// </summary>
        public double Am_ { get; set; }
        public double Ac_ { get; set; }
        public double Al_ { get; set; }
        public double Ap_ { get; set; }
        public double Ba_ { get; set; }
        public double Ce_ { get; set; }
        public double Df_ { get; set; }
        public double Es_ { get; set; }
        public double Go_ { get; set; }
        public double Ma_ { get; set; }
        public double Mg_ { get; set; }
        public double Mt_ { get; set; }
        public double Ms_ { get; set; }
        public double Pa_ { get; set; }
        public double Pb_ { get; set; }
        public double Pe_ { get; set; }
        public double Pi_ { get; set; }
        public double Pr_ { get; set; }
        public double Rj_ { get; set; }
        public double Rn_ { get; set; }
        public double Ro_ { get; set; }
        public double Rr_ { get; set; }
        public double Rs_ { get; set; }
        public double Sc_ { get; set; }
        public double Se_ { get; set; }
        public double Sp_ { get; set; }
        public double To_ { get; set; }
        public double Ex_ { get; set; }

        #endregion

        /// <summary>
        /// Cst and Csosn are both kept as strings, separately from St.
        /// </summary>
        public string Cst { get; set; }
        public string Csosn { get; set; }
        
        public Icm()
        {
        }
    }
}
