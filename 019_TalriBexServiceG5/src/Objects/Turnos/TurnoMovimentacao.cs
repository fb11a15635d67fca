/*
 * Records one movement within a shift: its time, OperacaoMovimentacaoTurno, EspecieRecebimento,
 * amount, note, and Ativo and Impresso flags. Every property is virtual, so a subclass or proxy
 * can override any of them.
 */
using TalriBex.ServiceG5.Types;
using System;

namespace TalriBex.ServiceG5.Objects.Turnos
{
    public class TurnoMovimentacao
    {
        public virtual int Id { get; set; }

        public virtual bool Ativo { get; set; }

        public virtual DateTime DataHoraMovimentacao { get; set; }

        public virtual OperacaoMovimentacaoTurno Operacao { get; set; }
        public virtual EspecieRecebimento Especie { get; set; }
        public virtual decimal Valor { get; set; }
        public virtual string Observacao { get; set; }
        public virtual bool Impresso { get; set; }

    }
}
