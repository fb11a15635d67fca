/*
 * Boolean setting with a fixed label; the one-argument constructor supplies both value and label
 * to the base type.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class ImprimirFichaCadastral40Colunas : Boleano
    {
        public ImprimirFichaCadastral40Colunas(bool valor)
            : base(valor, "Imprimir ficha cadastral em 40 colunas")
        {
        }

        /// <summary>
        /// No label passed.
        /// </summary>
        public ImprimirFichaCadastral40Colunas()
        {
        }
    }
}
