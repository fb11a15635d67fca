/*
 * Models a record with a user, opening balance and time, closing and check records, flags and
 * history lines. Reference members default to Null objects or empty sequences, so reads need no
 * null checks. TurnoDtoNull overrides several getters with neutral values, and KnownType lets
 * DataContractSerializer carry it where a TurnoDto is declared.
 */
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using NullGuard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Turnos
{
    [KnownType(typeof(TurnoDtoNull))]
    public class TurnoDto : EntityDto
    {
        public virtual decimal SaldoInicial { get; set; } 
        public virtual string Observacao { get; set; } = string.Empty;
        public virtual DateTime DataHoraAbertura { get; set; } = DateTime.Now;
        public virtual bool IsMobile { get; set; }
        public bool TurnoFechado { get; set; }
        public bool TurnoConferido { get; set; }
        public virtual UsuarioDto Usuario { get; set; } = new UsuarioDtoNull();
        public virtual FechamentoDto Fechamento { get; set; } = new FechamentoDtoNull();
        public virtual FechamentoDto Conferencia { get; set; } = new FechamentoDtoNull();
        public virtual IEnumerable<string> Historicos { get; set; } = Enumerable.Empty<string>();
        /// <summary>
        /// The closing and check parts appear only when their flag is set. For an open record, the
        /// result is "Abertura: &lt;time&gt;" followed by two spaces, because the empty parts keep
        /// their separating spaces.
        /// </summary>
        public override string ToText => $"Abertura: {DataHoraAbertura} "
                                      + $"{(TurnoFechado ? $"fechamento {Fechamento?.DataHoraFechamento}" : "")} " 
                                      + $"{(TurnoConferido ? $"conferência {Conferencia?.DataHoraFechamento}" : "")}";
    }
    public class TurnoDtoNull : TurnoDto
    {
        public override string Id => string.Empty;
        public override decimal SaldoInicial => decimal.Zero;
        public override string Observacao => string.Empty;
        public override DateTime DataHoraAbertura => DateTime.MinValue;
        public override bool IsMobile => false;
        /// <summary>
        /// Usuario and Fechamento build a new Null object on every read. Conferencia, Historicos
        /// and the two flags keep the base behaviour.
        /// </summary>
        public override UsuarioDto Usuario => new UsuarioDtoNull();
        public override FechamentoDto Fechamento => new FechamentoDtoNull();
    }
}
