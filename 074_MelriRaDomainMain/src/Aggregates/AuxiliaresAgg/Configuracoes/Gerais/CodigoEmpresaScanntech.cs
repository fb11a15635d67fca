/*
 * Holds a text setting labeled "Código da empresa" that reports itself valid only when its value
 * is neither null nor empty.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class CodigoEmpresaScanntech : Texto
    {
        public CodigoEmpresaScanntech(string valor) : base(valor, "Código da empresa") { }

        public override bool Valido { get { return !string.IsNullOrEmpty(Valor); } }

        /// <summary>
        /// Starting empty means a new instance is invalid until a code is assigned.
        /// </summary>
        public CodigoEmpresaScanntech() : base()
        {
            this.Valor = string.Empty;
        }
    }
}
