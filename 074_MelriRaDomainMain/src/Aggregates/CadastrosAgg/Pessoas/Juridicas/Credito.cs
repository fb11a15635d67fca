/*
 * Models a credit fee whose description names the instalment count when there is one.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    public class Credito : Taxa
    {
        public virtual int NumeroParcelas { get; protected set; }
        public virtual bool RecebimentoParcelado { get; protected set; }

        public Credito()
        {
        }

        public override string Descricao
        {
            get
            {
                var descricao = "Crédito";
                // A NumeroParcelas of 3 gives "Crédito parcelado em 3x"; zero or a negative count
                // leaves plain "Crédito".
                descricao += NumeroParcelas > 0 ? String.Format(" parcelado em {0}x", NumeroParcelas) : "";
                return descricao;
            }
        }
    }
}
