/*
 * Stands in for a missing HistoricoDto by overriding its properties with fixed placeholder values:
 * empty strings, the default DateTime (DateTime.MinValue), zero for MotivoCancelamento and false
 * for Offline. The overrides are getter-only and hold no state, so every instance reads the same
 * way.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class HistoricoDtoNull : HistoricoDto
    {
        /// <summary>
        /// A fresh SituacaoMovimentacaoDto is built on every read, so two reads return different
        /// instances, and a change made to one is not seen on the next read.
        /// </summary>
        public override SituacaoMovimentacaoDto SituacaoMovimentacao => new SituacaoMovimentacaoDto() ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDtoNull::SituacaoMovimentacao()' is null.");

        public override string NomeUsuario => string.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDtoNull::NomeUsuario()' is null.");

        public override string Observacao => string.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDtoNull::Observacao()' is null.");

        /// <summary>
        /// Not an override, so this empty value is returned only when the object is used through a
        /// HistoricoDtoNull-typed reference.
        /// </summary>
        public string chaveAcessoCorreta => string.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDtoNull::chaveAcessoCorreta()' is null.");

        public override string MovimentacaoReferencia => string.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDtoNull::MovimentacaoReferencia()' is null.");

        public override DateTime DataHora => default(DateTime);

        public override string ProtocoloAutorizacao => string.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDtoNull::ProtocoloAutorizacao()' is null.");

        public override DateTime DataHoraRegistroEvento => default(DateTime);

        public override int MotivoCancelamento => 0;

        public override bool Offline => false;
    }
}
