/*
 * Text setting labelled as a related company; it counts as valid whenever the stored text is
 * neither null nor empty.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class EmpresaRelacionadaZenrizoContabil : Texto
    {
        public EmpresaRelacionadaZenrizoContabil(string valor)
            : base(valor, "Empresa relacionada")
        {
        }

        /// <summary>
        /// Whitespace passes.
        /// </summary>
        public virtual bool Valido => !string.IsNullOrEmpty(Valor);

        public EmpresaRelacionadaZenrizoContabil()
        {
        }
    }
}
