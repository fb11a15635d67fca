/*
 * Holds an issuer's crt value as raw text, unparsed.
 */
namespace TalriBex.ServicesNorronor.Objects.Pessoas {
    public class TEmitente {
        public string crt { get; set; }
    }
}
