/*
 * Holds the main URL as a text setting, and Valido is true only when the stored value is neither
 * null nor empty.
 */
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class Url1 : Tipos.Texto
    {
        public Url1(string valor) : base(valor, "URL principal") { }
        public virtual bool Valido { get { return !string.IsNullOrEmpty(Valor); } }
        public Url1() { }
    }
}
