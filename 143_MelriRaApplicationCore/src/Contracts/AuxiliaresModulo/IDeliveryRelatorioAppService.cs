/*
 * Delivery reporting contract with three synchronous queries over a period. The first returns
 * entries per deliverer for a person reference. The other two return items launched in delivery
 * and items per production environment, both filtered by a situation code. Each accepts
 * consolidado and the caller's identity.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IDeliveryRelatorioAppService
    {
        IEnumerable<EntregaPorEntregadorDto> ObterEntregasPorEntregador(bool consolidado, string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ItemMovimentadoDto> ObterItensLancadosNoDelivery(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ItemEntregaProgramadaDto> ObterItensPorAmbienteProducao(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity);
    }
}
