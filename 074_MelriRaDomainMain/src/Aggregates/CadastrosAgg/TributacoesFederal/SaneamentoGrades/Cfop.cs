/*
 * Cfop pairs a CFOP code with a list of CaracTrib entries and builds a combined string key from
 * both.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class Cfop
    {
        public virtual string cFOP { get; set; }

        public virtual IList<CaracTrib> CaracTrib { get; set; }

        public static Cfop Criar()
        {
            return new Cfop();
        }

        public virtual Cfop ComCFOP(string cFOP)
        {
            this.cFOP = cFOP;
            return this;
        }

        public virtual Cfop ComCaracTrib(IList<CaracTrib> caracTrib)
        {
            this.CaracTrib = caracTrib;
            return this;
        }

        public virtual string ObterChave()
        {
            // A null or empty list contributes an empty string. Otherwise each entry's key is
            // appended in list order; the null seed makes the first step yield just the first key.
            var caracTribChave = this.CaracTrib.IsNotNull() && this.CaracTrib.Any() ? this.CaracTrib.Aggregate((string)null, (current, caracteristicaTributaria) => current + caracteristicaTributaria.ObterChave()) : string.Empty;
            // The CFOP code comes first, so the result is that code followed directly by the entry
            // keys.
            return string.Format("{0}{1}", this.cFOP, caracTribChave);
        }
    }
}
