/*
 * Converts a ComissaoConversao into a domain Comissao through ComissaoFactory, resolving its
 * movement Id, commission type, issuing company and the people involved. The Id is generated from
 * the inclusion date, and the collaborator and the person both go through the same history lookup.
 * The company is always the issuing person held in InformacaoPadrao.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;
using MongoDB.Bson;
using System.Linq;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    public static class ComissaoProjection
    {
        public static Comissao RetornaObjetoComissao(this ComissaoConversao comissaoConversao)
        {
            // ObjectId.GenerateNewId given a date makes a new Id whose embedded timestamp is
            // DataInclusao. Movimentacao.Id must parse as an ObjectId, or the parse throws.
            return FluentFactory<ComissaoFactory>.Init().SetarId(ObjectId.GenerateNewId(comissaoConversao.DataInclusao))
                .SetarAtivo(comissaoConversao.Ativo)
                .SetarBaseCalculo(comissaoConversao.BaseDeCalculo)
                .SetarPercentual(comissaoConversao.Percentual)
                .SetarMovimentacaoReferencia(ObjectId.Parse(comissaoConversao.Movimentacao.Id)).SetarTipoComissao(
                    ObterTipoComissao(comissaoConversao.TipoComissao))
                .SetarSituacao(comissaoConversao.TipoSituacaoComissao)
                .SetarEmpresa(InformacaoPadrao.PessoaEmitente.ObterPessoaHistorico()).SetarNumeroNotaFiscal(
                    comissaoConversao.NumeroNotaFiscal)
                .SetarColaborador(ObterPessoaHistoricoComissao(comissaoConversao.Colaborador))
                .SetarPessoa(ObterPessoaHistoricoComissao(comissaoConversao.Pessoa))
                .Criar();
        }

        private static TipoComissao ObterTipoComissao(Models.Enums.Pessoa.TipoComissao tipoComissao)
        {
            // Only ParcelaRecebida maps to ParcelaRecebida; every other enum value falls through
            // to TotalVenda.
            return
                tipoComissao == Models.Enums.Pessoa.TipoComissao.ParcelaRecebida
                    ? (TipoComissao) new ParcelaRecebida()
                    : new TotalVenda();
        }

        private static PessoaHistorico ObterPessoaHistoricoComissao(Models.Cadastros.Pessoas.Objects.Pessoa pessoa)
        {
            // A person flagged as none of Fisica, Estrangeiro or Juridica is treated as the
            // default consumer. Otherwise the cached person under the Id is used, and a missing
            // entry gives a null history instead of an exception.
            return
                pessoa.Fisica == false
                && pessoa.Estrangeiro == false
                && pessoa.Juridica == false
                    ? InformacaoPadrao.PessoaConsumidor.ObterPessoaHistorico()
                    : InformacaoPadrao.Pessoas[pessoa.Id].SingleOrDefault()?.ObterPessoaHistorico();
        }
    }
}
