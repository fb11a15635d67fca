/*
 * Text setting for a store number, held as text rather than an integer, valid when non-empty.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class NumeroLojaScanntech : Texto
    {
        public NumeroLojaScanntech(string valor)
            : base(valor, "Número da loja")
        {
        }

        /// <summary>
        /// Whitespace-only text also passes.
        /// </summary>
        public virtual bool Valido => !string.IsNullOrEmpty(Valor);

        public NumeroLojaScanntech()
        {
        }
    }
}
