/*
 * Holds the second secondary URL as a text setting, and Valido is true only when the value is
 * neither null nor empty.
 */
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class Url3 : Tipos.Texto
    {
        public Url3(string valor) : base(valor, "URL secundária 2") { }
        public virtual bool Valido { get { return !string.IsNullOrEmpty(Valor); } }
        public Url3() { }
    }
}
