/*
 * Null-object fee whose overridden getters return zero, false or empty, including an empty ToText.
 * DebitoParcelado and TipoTaxa are not overridden, so they keep whatever value is assigned.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class TaxaDtoNull : TaxaDto
    {
        public override int NumeroParcelas { get { return 0; } }

        public override decimal PercentualTaxa { get { return decimal.Zero; } }

        public override int DiasRecebimento { get { return 0; } }

        public override bool Debito { get { return false; } }

        public override bool CreditoAVista { get { return false; } }

        public override bool RecebimentoParcelado { get { return false; } }

        public override string Descricao { get { return String.Empty; } }

        public override string ToText { get { return String.Empty; } }
    }
}
