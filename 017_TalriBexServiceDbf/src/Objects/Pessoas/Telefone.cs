/*
 * Holds a person's landline, mobile, fax and contact strings; the properties change only through
 * these methods, which store values as given, null included.
 */
namespace TalriBex.ServiceDbf.Objects.Pessoas {
    public class Telefone {
        public void SetarTelefonePrincipal(string telefonePrincipal) {
            Principal = telefonePrincipal;
        }
        public void SetarCelular(string celular) {
            Celular = celular;
        }
        public void SetarFax(string fax) {
            Fax = fax;
        }
        public void SetarContato(string contato) {
            Contato = contato;
        }

        public string Principal { get; private set; }
        public string Celular { get; private set; }
        public string Fax { get; private set; }
        public string Contato { get; private set; } 
    }
}
