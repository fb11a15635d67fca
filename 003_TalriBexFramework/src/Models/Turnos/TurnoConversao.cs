/*
 * Gathers a shift's id, user reference, opening and closing before TurnoProjection turns it into a
 * domain Turno. Opening and closing default to null objects, so a shift with no
 * SetarTurnoFechamento call stays open.
 */
using TalriBex.Framework.Models.Turnos.Objects;
using System;
using TalriBex.Database.Models;
using TalriBex.Framework.Services.Dados;
using System.Linq;

namespace TalriBex.Framework.Models.Turnos
{
    public class TurnoConversao
    {
        public void SetarTurno(int id, int idUsuario)
        {
            Id = id;
            // Looks the user up by numeric id. When nothing matches, UsuarioReferencia falls back
            // to InformacaoPadrao.UsuarioReferencia instead of staying null.
            var usuario = InformacaoPropriedade.Usuarios[idUsuario].FirstOrDefault();
            UsuarioReferencia = usuario?.ObjectId ?? InformacaoPadrao.UsuarioReferencia;
        }

        public void SetarTurnoAbertura(DateTime dataHora, decimal saldoInicial) =>
            Abertura = new TurnoAbertura(dataHora, saldoInicial);

        public void SetarTurnoFechamento(DateTime dataHora, decimal dinheiro, decimal cartao, decimal cheque, decimal vale) =>
            Fechamento = new TurnoFechamento(dataHora, dinheiro, cartao, cheque, vale);

        public int Id { get; private set; }

        public string UsuarioReferencia { get; private set; }

        public TurnoAbertura Abertura { get; private set; } = new TurnoAberturaNull();

        public TurnoFechamento Fechamento { get; private set; } = new TurnoFechamentoNull();
    }
}
