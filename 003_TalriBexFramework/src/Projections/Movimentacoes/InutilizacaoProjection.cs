/*
 * Builds a domain Inutilizacao from an InutilizacaoConversao through the fluent
 * InutilizacaoFactory. Model, series, CNPJ, justification, number range and year come from the
 * input. The IBGE state code, company reference and user name come from InformacaoPadrao, so the
 * result depends on the company and user currently selected there.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class InutilizacaoProjection
    {
        public static Inutilizacao RetornaObjetoInutilizacao(this InutilizacaoConversao inutilizacaoConversao)
        {
            return FluentFactory<InutilizacaoFactory>.Init()
                .SetarModelo(inutilizacaoConversao.Modelo)
                .SetarSerie(inutilizacaoConversao.Serie)
                .SetarCnpj(inutilizacaoConversao.Cnpj)
                .SetarJustificativa(inutilizacaoConversao.Justificativa)
                .SetarNumeroInicial(inutilizacaoConversao.NumeroInicial)
                .SetarNumeroFinal(inutilizacaoConversao.NumeroFinal)
                .SetarAno(inutilizacaoConversao.Ano)
                .SetarCodigoIbgeUf(InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada)
                .SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id)
                .SetarNomeUsuario(InformacaoPadrao.UsuarioPadrao)
                .Criar();
        }
    }
}
