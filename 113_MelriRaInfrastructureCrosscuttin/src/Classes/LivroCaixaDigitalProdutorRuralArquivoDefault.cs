/*
 * Extends LivroCaixaDigitalProdutorRuralDefault with a replaceable block object, which the
 * constructor sets to a new BlocoDefault so it starts non-null.
 */
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class LivroCaixaDigitalProdutorRuralArquivoDefault : LivroCaixaDigitalProdutorRuralDefault
    {
        public virtual IBlocoDefault BlocoDefault { get; set; }

        public LivroCaixaDigitalProdutorRuralArquivoDefault()
        {
            BlocoDefault = new BlocoDefault();
        }
    }
}
