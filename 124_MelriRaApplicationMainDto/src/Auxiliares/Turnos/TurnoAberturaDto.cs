/*
 * Holds an opening time, which defaults to DateTime.MinValue, and a FundoCaixa amount, which
 * defaults to zero.
 */
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using NullGuard;
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Turnos
{
    public class TurnoAberturaDto
    {
        public virtual DateTime DataHoraAbertura { get; set; } = DateTime.MinValue;
        public virtual decimal FundoCaixa { get; set; } 
    }
}
