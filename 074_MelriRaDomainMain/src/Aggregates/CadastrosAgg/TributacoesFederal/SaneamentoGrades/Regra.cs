/*
 * Holds a list of Uf entries, filled by chaining Criar and ComUFs. ObterChave builds one combined
 * key by joining each entry's key in list order.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class Regra
    {


        public virtual IList<Uf> uFs { get; set; }


        public static Regra Criar()
        {
            return new Regra();
        }


        public virtual Regra ComUFs(IList<Uf> uFs)
        {
            this.uFs = uFs;
            return this;
        }


        /// <summary>
        /// A null or empty uFs gives an empty string. Otherwise each entry's key is appended to a
        /// null seed, so entries keyed "A" and "B" yield "AB".
        /// </summary>
        public virtual string ObterChave()
        {
            var uf = HelperObject.IsNotNull(uFs) && uFs.Any()
                            ? uFs.Aggregate((string)null, (current, uf) => current + (uf.ObterChave()))
                            : string.Empty;

            return $"{uf}";
        }                
    }
}
