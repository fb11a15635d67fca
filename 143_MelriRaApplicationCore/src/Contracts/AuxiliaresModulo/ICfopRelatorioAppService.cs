/*
 * Reporting contract around CFOP. It returns items moved per CFOP in a date range, optionally
 * consolidated and filtered by a fiscal operation reference. It also returns totals per CFOP
 * filtered by a movement type, and the OperacaoFiscalDto list, which takes no parameters.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ICfopRelatorioAppService
    {
        IEnumerable<ItemMovimentadoPorCfopDto> ObterItensMovimentadosPorCfop(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado, string operacaoFiscalReferencia);

        IEnumerable<TotalizacaoPorCfopDto> ObterTotalizacaoPorCfop(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        IEnumerable<OperacaoFiscalDto> ObterListaCadastroCfop();
    }
}
