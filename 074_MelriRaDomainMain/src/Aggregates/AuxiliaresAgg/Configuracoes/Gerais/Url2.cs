/*
 * Holds the first secondary URL as a text setting, and Valido is true only when the value is
 * neither null nor empty.
 */
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class Url2 : Tipos.Texto
    {
        public Url2(string valor) : base(valor, "URL secundária 1") { }
        public virtual bool Valido { get { return !string.IsNullOrEmpty(Valor); } }
        public Url2() { }
    }
}
