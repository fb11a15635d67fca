using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class TokenZenrizoContabil : Tipos.Texto
    {
        /// <summary>
        /// Label is the generic "Token"; the owning screen gives the context.
        /// </summary>
        public TokenZenrizoContabil(string valor) : base(valor, "Token") { }

        /// <summary>
        /// Verifica se o token é válido, a base está preenchida
        /// </summary>
        public virtual bool Valido { get { return !string.IsNullOrEmpty(Valor); } }

        public TokenZenrizoContabil() { }
    }
}
