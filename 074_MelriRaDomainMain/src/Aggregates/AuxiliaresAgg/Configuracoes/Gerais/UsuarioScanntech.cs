/*
 * Holds a user name as a text setting labelled "Usuário", and Valido is true only when the value
 * is neither null nor empty.
 */
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class UsuarioScanntech : Tipos.Texto
    {
        public UsuarioScanntech(string valor) : base(valor, "Usuário") { }
        public virtual bool Valido { get { return !string.IsNullOrEmpty(Valor); } }
        public UsuarioScanntech() { }
    }
}
