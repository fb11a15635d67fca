/*
 * Holds a conversion factor with a description and a flag that chooses multiplication or division,
 * and renders it as a short label through ToText. The Null subclass returns fixed empty values and
 * an empty label.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.FatoresConversao
{
    [KnownType(typeof(FatorConversaoDtoNull))]
    public class FatorConversaoDto : EntityDto
    {
        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        public virtual decimal Fator { get; set; }

        public virtual bool Multiplicacao { get; set; } = true;

        public override string ToText
        {
            get
            {
                // The comparison is ordinal and case-sensitive, so only the exact description
                // "Nenhum" gives "-". Otherwise Multiplicacao picks the sign: Fator 12 with
                // Multiplicacao false gives "/12", and a fresh object with an empty Descricao
                // gives "x0".
                if (!Descricao.Equals("Nenhum"))
                {
                    if (!Multiplicacao) return ("/" + Fator);
                    return ("x" + Fator);
                }

                return "-";
            }
        }

        [AllowNull] private string _descricao = string.Empty;
    }

    public class FatorConversaoDtoNull : FatorConversaoDto
    {
        public override bool Ativo { get { return false; } }
        public override string Descricao { get { return string.Empty; } }
        public override decimal Fator { get { return decimal.Zero; } }
        public override bool Multiplicacao { get { return true; } }
        public override string Id { get { return string.Empty; } }
        public override DateTime DataInclusao { get { return DateTime.MinValue; } }
        public override TimeSpan Versao { get { return TimeSpan.Zero; } }
        public override string ToText { get { return string.Empty; } }
    }
}
