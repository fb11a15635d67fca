/*
 * Builds a domain Turno from a TurnoConversao. It creates the shift with user, company, opening
 * time and opening balance, then closes it only when a real closing was supplied.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Turnos;
using TalriBex.Framework.Models.Turnos.Objects;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting;
using System;
using System.Linq;

namespace TalriBex.Framework.Projections.Turnos
{
    public static class TurnoProjection
    {
        public static Turno RetornaObjetoTurno(this TurnoConversao turnoConversao)
        {
            try
            {
                // The user is found by the string UsuarioReferencia, and FirstOrDefault passes
                // null to Turno.Criar when nothing matches. An unset opening gives
                // DateTime.MinValue and a zero balance through TurnoAberturaNull.
                var turno = Turno.Criar(InformacaoPadrao.Usuarios[turnoConversao.UsuarioReferencia].FirstOrDefault(), InformacaoPadrao.EmpresaSelecionada.Id, turnoConversao.Abertura.DataHora, turnoConversao.Abertura.SaldoInicial);

                // TurnoFechamentoNull is the default in TurnoConversao, so a shift that was never
                // given a closing is returned still open.
                if (turnoConversao.Fechamento.Is<TurnoFechamentoNull>())
                    return turno;

                // Builds the closing from the stored cash, card, cheque and voucher totals and
                // applies it through FecharTurno.
                turno.FecharTurno(FluentFactory<TurnoFechamentoBuilder>.Init()
                    .SetarDataHora(turnoConversao.Fechamento.DataHora)
                    .SetarCartao(turnoConversao.Fechamento.Cartao)
                    .SetarCheque(turnoConversao.Fechamento.Cheque)
                    .SetarDinheiro(turnoConversao.Fechamento.Dinheiro)
                    .SetarVale(turnoConversao.Fechamento.Vale)
                    .Criar());

                return turno;
            }
            catch (Exception ex)
            {
                // Logs the source object, then rethrows with the shift id added to the message.
                Errors.ErrorInfo.GerarLog(turnoConversao);
                throw new Exception($"{ex.Message} - Id Turno - {turnoConversao.Id}", ex.InnerException);
            }
        }
    }
}
