/*
 * Boolean setting that enables sending sales, off by default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class PermitirSincronizacaoGalsazaPro : Boleano
    {
        public PermitirSincronizacaoGalsazaPro(bool valor) : base(valor, "Permitir envio de vendas GalsazaPro") { }

        /// <summary>
        /// Valido simply mirrors Valor, so the setting counts as valid only while switched on, and
        /// false reads as invalid.
        /// </summary>
        public override bool Valido { get { return this.Valor; } }

        public PermitirSincronizacaoGalsazaPro() : base()
        {
            this.Valor = false;
        }
    }
}
