/*
 * Turns account movement domain objects into DTOs for editing and for the digital cash-book
 * listing, and turns DTOs back into domain movements through fluent factories. ProjectedAsDto
 * builds a base DTO and passes it through a ProjectedAsDto overload on the DTO itself. It then
 * overlays person, species and reversal data when the movement can be seen as
 * IMovimentoContaPessoaEspecie. The cash-book path gets plans, cost centers and cheques as
 * collections from the caller and matches one of each to every movement by code or parcel
 * reference. Morfar chooses the factory from Origem.Codigo; MorfarExtrato builds statement
 * movements from a smaller set of fields.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.PropriedadesRurais;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.MovimentosConta
{
    public static class MovimentoContaProjection
    {
        /// <summary>
        /// Builds the editing DTO, and only the non-null branch goes through the DTO's own
        /// ProjectedAsDto(movimentoConta) overload. The origin comes from ProjectedAsOrigemDto,
        /// which Morfar later reads back to pick a factory.
        /// </summary>
        public static MovimentoContaDto ProjectedAsDto(
            this MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.MovimentoConta movimentoConta)
        {
            // A null movement yields a MovimentoContaDtoNull that skips the initializer. Zero
            // TipoDocumento and TipoLancamento are treated as unset and replaced by NotaAvulsa and
            // Normal. A movement stored with TipoDocumento 0 therefore comes back from Morfar as
            // NotaAvulsa. IsEstorno is true when the pessoa/especie view says so or the movement
            // is a LancamentoManualEstorno. Both kinds of manual entry count as
            // IsLancamentoManual, and references that are missing or default become empty strings.
            var movimentoContaDto = HelperObject.IsNull(movimentoConta)
                ? new MovimentoContaDtoNull()
                : (MovimentoContaDto)new MovimentoContaDto
                    { 
                        Descricao = movimentoConta.Descricao.ToStringEmptyWhenNull(),
                        Historico = movimentoConta.Historico.ToStringEmptyWhenNull(),
                        DataHoraCompetencia = movimentoConta.DataHoraCompetencia,
                        CreditoDebitoItemSelecionado = movimentoConta.CreditoDebito.Codigo,
                        Valor = movimentoConta.CreditoDebito.ValorEditavel,
                        Origem = movimentoConta.ProjectedAsOrigemDto(),
                        Documento = movimentoConta.Documento.ToStringEmptyWhenNull(),
                        PropriedadeRural = movimentoConta.PropriedadeRural.ProjectedAsDto(),
                        TipoDocumento = movimentoConta.TipoDocumento == 0 ? TipoDocumento.NotaAvulsa : movimentoConta.TipoDocumento,
                        TipoLancamento = movimentoConta.TipoLancamento == 0 ? TipoLancamento.Normal : movimentoConta.TipoLancamento,
                        IsEstorno = (movimentoConta.To<IMovimentoContaPessoaEspecie>()?.IsEstorno ?? false) || movimentoConta.Is<LancamentoManualEstorno>(),
                        IsLancamentoManual = movimentoConta.Is<LancamentoManual>() || movimentoConta.Is<LancamentoManualEstorno>(),
                        ReferenciaLancamentoOrigem = movimentoConta.To<LancamentoManualEstorno>()?.ReferenciaLancamentoOrigem.ToStringEmptyWhenDefault() ?? string.Empty,
                        ParcelaReferencia = movimentoConta.To<IMovimentoContaParcelaReferencia>()?.ParcelaReferencia.ToStringEmptyWhenDefault() ?? string.Empty,
                        HistoricosToText = movimentoConta.HistoricosToText.ToListEmptyWhenNull()
                    }.ProjectedAsDto(movimentoConta);

            // The action runs for movements seen as IMovimentoContaPessoaEspecie. It overwrites
            // the IsEstorno set above with the view's own flag. For such movements the
            // LancamentoManualEstorno test in the initializer then no longer affects the result.
            movimentoConta.ToDo<IMovimentoContaPessoaEspecie>(movimentoContaPessoaEspecie =>
            {
                movimentoContaDto.Pessoa = movimentoContaPessoaEspecie.Pessoa.ProjectedAsDto();
                movimentoContaDto.Especie = movimentoContaPessoaEspecie.Especie.ToStringEmptyWhenNull();
                movimentoContaDto.IsEstorno = movimentoContaPessoaEspecie.IsEstorno;
            });

            return movimentoContaDto;
        }

        /// <summary>
        /// Builds one cash-book row. planoConta, centroCusto and cheque are the matches picked by
        /// ProjectedAsCollectionLivroCaixaDto and can be null when nothing matched. cheque is read
        /// only through null-conditional access.
        /// </summary>
        public static LivroCaixaMovimentoDto ProjectedAsLivroCaixaDto(
            this MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.MovimentoConta movimentoConta,
            PlanoConta planoConta,
            CentroCusto centroCusto,
            Cheque cheque)
        {
            // To returns null when the movement lacks the pessoa/especie view. Especie and the
            // person fields below then fall back to empty strings.
            var movimentoContaPessoaEspecie = movimentoConta.To<IMovimentoContaPessoaEspecie>();
            var pessoa = movimentoContaPessoaEspecie?.Pessoa;
            // IsEstorno takes the view's flag when the view exists and otherwise tests for
            // LancamentoManualEstorno. For example, a LancamentoManualEstorno without the view
            // gives true. A Pessoa DTO is always created, even with no person, and the name has
            // non-printable characters removed before it goes into the row. Plan and cost center
            // are reduced to their ToText only.
            var livroCaixaMovimentoDto =
                new LivroCaixaMovimentoDto
                {
                    Id = movimentoConta.Id.ToStringEmptyWhenDefault(),
                    DataInclusao = movimentoConta.DataInclusao,
                    DataHoraCompetencia = movimentoConta.DataHoraCompetencia,
                    Descricao = movimentoConta.Descricao.ToStringEmptyWhenNull(),
                    Documento = movimentoConta.Documento.ToStringEmptyWhenNull(),
                    Valor = movimentoConta.CreditoDebito.ValorEditavel,
                    CreditoDebitoItemSelecionado = movimentoConta.CreditoDebito.Codigo,
                    Especie = movimentoContaPessoaEspecie?.Especie.ToStringEmptyWhenNull() ?? string.Empty,
                    NumeroCheque = cheque?.Numero?.ToStringEmptyWhenNull() ?? string.Empty,
                    IsEstorno = movimentoContaPessoaEspecie?.IsEstorno ?? movimentoConta.Is<LancamentoManualEstorno>(),
                    IsLancamentoManual = movimentoConta.Is<LancamentoManual>() || movimentoConta.Is<LancamentoManualEstorno>(),
                    ReferenciaLancamentoOrigem = movimentoConta.To<LancamentoManualEstorno>()?.ReferenciaLancamentoOrigem.ToStringEmptyWhenDefault() ?? string.Empty,
                    Pessoa = new LivroCaixaPessoaDto
                        {
                            Id = pessoa?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
                            Nome = pessoa?.Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis() ?? string.Empty
                        },
                    PlanoConta = new LivroCaixaTextoDto { ToText = planoConta.ProjectedAsDto().ToText },
                    CentroCusto = new LivroCaixaTextoDto { ToText = centroCusto.ProjectedAsDto().ToText }
                };

            // The row is a new object for each call, so the caller can change it without touching
            // other rows.
            return livroCaixaMovimentoDto;
        }

        /// <summary>
        /// Packs the movement's Codigo and Origem into an OrigemDto. Null gives OrigemDtoNull,
        /// which Morfar reads as a manual entry.
        /// </summary>
        private static OrigemDto ProjectedAsOrigemDto(
            this MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.MovimentoConta movimentoConta)
        {
            return movimentoConta.IsNull()
                ? new OrigemDtoNull() as OrigemDto
                : new OrigemDto
                {
                    Codigo = movimentoConta.Codigo,
                    Descricao = movimentoConta.Origem,
                    Historico = movimentoConta.Historico.ToStringEmptyWhenNull()
                };
        }

        /// <summary>
        /// Null or empty input gives an empty List&lt;MovimentoContaDtoNull&gt;, which IEnumerable
        /// covariance accepts as the return type. Otherwise the Select is lazy, so each enumeration
        /// projects every movement again.
        /// </summary>
        public static IEnumerable<MovimentoContaDto> ProjectedAsCollectionDto(
            this IEnumerable<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.MovimentoConta> movimentosConta)
        {
            var movimentoContaCollection = movimentosConta.ToListEmptyWhenNull();
            return movimentoContaCollection.Any()
                ? movimentoContaCollection.Select(ProjectedAsDto)
                : new List<MovimentoContaDtoNull>();
        }

        /// <summary>
        /// Lazy projection that searches the three lookup collections linearly for every movement.
        /// A null lookup collection gives null for that part of every row and does not throw.
        /// </summary>
        public static IEnumerable<LivroCaixaMovimentoDto> ProjectedAsCollectionLivroCaixaDto(
            this IEnumerable<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.MovimentoConta> movimentosConta,
            IEnumerable<PlanoConta> planosConta,
            IEnumerable<CentroCusto> centrosCusto,
            IEnumerable<Cheque> cheques)
        {
            return movimentosConta
                .ToListEmptyWhenNull()
                .Select(x =>
                {
                    // Takes the first plan whose CodigosUnico contains the movement's code and
                    // then narrows it with Obter to the entry for that code. Plans that share a
                    // code resolve to whichever comes first. The cost center on the next line is
                    // resolved the same way.
                    var planoConta = planosConta?.FirstOrDefault(a => a.CodigosUnico.Contains(x.PlanoContaCodigo))?.Obter(x.PlanoContaCodigo);
                    var centroCusto = centrosCusto?.FirstOrDefault(a => a.CodigosUnico.Contains(x.CentroCustoCodigo))?.Obter(x.CentroCustoCodigo);
                    // The first cheque whose ParcelasReferencia contains the movement's parcel
                    // reference is taken. Movements without IMovimentoContaParcelaReferencia
                    // search with ObjectId.Empty instead.
                    var cheque = cheques?.FirstOrDefault(a => a.ParcelasReferencia.Contains(x.To<IMovimentoContaParcelaReferencia>()?.ParcelaReferencia ?? ObjectId.Empty));

                    // Any of the three lookups can be null at this point, and the row builder
                    // expects that.
                    return x.ProjectedAsLivroCaixaDto(planoConta, centroCusto, cheque);
                });
        }

        /// <summary>
        /// Rebuilds a domain movement. A null DTO gives null. OrigemDtoNull or any Origem.Codigo
        /// other than 2 or 3 goes to the manual factory. Code 2 uses
        /// MovimentoContaRecebimentoFactory and code 3 uses MovimentoContaPagamentoFactory; for
        /// example, Codigo 3 gives a Pagamento movement. The two chains differ only in the factory
        /// type, so a change to one has to be repeated in the other. Unlike the manual path, both
        /// also carry person, Especie and IsEstorno. Person and parcel ids are parsed with
        /// TryParseReferencia, and CreditoDebito is rebuilt from Valor and
        /// CreditoDebitoItemSelecionado.
        /// </summary>
        public static MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.MovimentoConta Morfar(
            this MovimentoContaDto movimentoContaDto, string empresaReferencia, string nomeUsuario)
        {
            return movimentoContaDto.Is<MovimentoContaDtoNull>()
                ? null
                : movimentoContaDto.Origem.Is<OrigemDtoNull>()
                    ? MorfarLancamentoManual(movimentoContaDto, empresaReferencia, nomeUsuario)
                    : movimentoContaDto.Origem.Codigo switch
                    {
                        2 => FluentFactory<MovimentoContaRecebimentoFactory>.Init().SetarId(movimentoContaDto.Id).SetarAtivo(movimentoContaDto.Ativo).SetarVersao(movimentoContaDto.Versao).SetarHistorico(movimentoContaDto.Historico).SetarDescricao(movimentoContaDto.Descricao).SetarDocumento(movimentoContaDto.Documento).SetarContaReferencia(movimentoContaDto.Conta.Id).SetarPlanoContaCodigo(movimentoContaDto.PlanoConta.CodigoUnico).SetarCentroCustoCodigo(movimentoContaDto.CentroCusto.CodigoUnico).SetarDataHoraCompetencia(movimentoContaDto.DataHoraCompetencia).SetarEmpresaReferencia(empresaReferencia).SetarPessoaReferencia(HelperObjectId.TryParseReferencia(movimentoContaDto.Pessoa.Id)).SetarEspecie(movimentoContaDto.Especie).SetarNomeUsuario(nomeUsuario).SetarCreditoDebito(FluentFactory<CreditoDebitoFactory>.Init().SetarValor(movimentoContaDto.Valor).Criar(movimentoContaDto.CreditoDebitoItemSelecionado)).SetarIsEstorno(movimentoContaDto.IsEstorno).SetarPropriedadeRural(movimentoContaDto.PropriedadeRural.Morfar(empresaReferencia)).SetarTipoDocumento(movimentoContaDto.TipoDocumento).SetarTipoLancamento(movimentoContaDto.TipoLancamento).SetarParcelaReferencia(HelperObjectId.TryParseReferencia(movimentoContaDto.ParcelaReferencia)).Criar(),
                        3 => FluentFactory<MovimentoContaPagamentoFactory>.Init().SetarId(movimentoContaDto.Id).SetarAtivo(movimentoContaDto.Ativo).SetarVersao(movimentoContaDto.Versao).SetarHistorico(movimentoContaDto.Historico).SetarDescricao(movimentoContaDto.Descricao).SetarDocumento(movimentoContaDto.Documento).SetarContaReferencia(movimentoContaDto.Conta.Id).SetarPlanoContaCodigo(movimentoContaDto.PlanoConta.CodigoUnico).SetarCentroCustoCodigo(movimentoContaDto.CentroCusto.CodigoUnico).SetarDataHoraCompetencia(movimentoContaDto.DataHoraCompetencia).SetarEmpresaReferencia(empresaReferencia).SetarPessoaReferencia(HelperObjectId.TryParseReferencia(movimentoContaDto.Pessoa.Id)).SetarEspecie(movimentoContaDto.Especie).SetarNomeUsuario(nomeUsuario).SetarCreditoDebito(FluentFactory<CreditoDebitoFactory>.Init().SetarValor(movimentoContaDto.Valor).Criar(movimentoContaDto.CreditoDebitoItemSelecionado)).SetarIsEstorno(movimentoContaDto.IsEstorno).SetarPropriedadeRural(movimentoContaDto.PropriedadeRural.Morfar(empresaReferencia)).SetarTipoDocumento(movimentoContaDto.TipoDocumento).SetarTipoLancamento(movimentoContaDto.TipoLancamento).SetarParcelaReferencia(HelperObjectId.TryParseReferencia(movimentoContaDto.ParcelaReferencia)).Criar(),
                        _ => MorfarLancamentoManual(movimentoContaDto, empresaReferencia, nomeUsuario),
                    };
        }

        /// <summary>
        /// The manual chain sets no person, Especie or IsEstorno, so those DTO fields are dropped
        /// on this path. Historico, PropriedadeRural, TipoDocumento, TipoLancamento and
        /// ParcelaReferencia are still carried over.
        /// </summary>
        private static MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.MovimentoConta MorfarLancamentoManual(MovimentoContaDto movimentoContaDto, string empresaReferencia, string nomeUsuario)
        {
            return FluentFactory<MovimentoContaFactory>.Init().SetarId(movimentoContaDto.Id).SetarAtivo(movimentoContaDto.Ativo).SetarVersao(movimentoContaDto.Versao).SetarHistorico(movimentoContaDto.Historico).SetarDescricao(movimentoContaDto.Descricao).SetarDocumento(movimentoContaDto.Documento).SetarContaReferencia(movimentoContaDto.Conta.Id).SetarPlanoContaCodigo(movimentoContaDto.PlanoConta.CodigoUnico).SetarCentroCustoCodigo(movimentoContaDto.CentroCusto.CodigoUnico).SetarDataHoraCompetencia(movimentoContaDto.DataHoraCompetencia).SetarEmpresaReferencia(empresaReferencia).SetarNomeUsuario(nomeUsuario).SetarCreditoDebito(FluentFactory<CreditoDebitoFactory>.Init().SetarValor(movimentoContaDto.Valor).Criar(movimentoContaDto.CreditoDebitoItemSelecionado)).SetarPropriedadeRural(movimentoContaDto.PropriedadeRural.Morfar(empresaReferencia)).SetarTipoDocumento(movimentoContaDto.TipoDocumento).SetarTipoLancamento(movimentoContaDto.TipoLancamento).SetarParcelaReferencia(HelperObjectId.TryParseReferencia(movimentoContaDto.ParcelaReferencia)).Criar();
        }

        /// <summary>
        /// Builds a statement movement with MovimentoContaExtratoFactory. It keeps the person
        /// reference but sets no Historico, Especie, IsEstorno, PropriedadeRural, TipoDocumento,
        /// TipoLancamento or ParcelaReferencia. A null DTO gives null.
        /// </summary>
        public static MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.MovimentoConta MorfarExtrato(
            this MovimentoContaDto movimentoContaDto, string empresaReferencia, string nomeUsuario)
        {
            return !movimentoContaDto.Is<MovimentoContaDtoNull>()
                ? FluentFactory<MovimentoContaExtratoFactory>.Init()
                    .SetarId(movimentoContaDto.Id)
                    .SetarAtivo(movimentoContaDto.Ativo)
                    .SetarVersao(movimentoContaDto.Versao)
                    .SetarDescricao(movimentoContaDto.Descricao)
                    .SetarDocumento(movimentoContaDto.Documento)
                    .SetarPessoaReferencia(HelperObjectId.TryParseReferencia(movimentoContaDto.Pessoa.Id))
                    .SetarContaReferencia(movimentoContaDto.Conta.Id)
                    .SetarPlanoContaCodigo(movimentoContaDto.PlanoConta.CodigoUnico)
                    .SetarCentroCustoCodigo(movimentoContaDto.CentroCusto.CodigoUnico)
                    .SetarDataHoraCompetencia(movimentoContaDto.DataHoraCompetencia)
                    .SetarEmpresaReferencia(empresaReferencia)
                    .SetarCreditoDebito(FluentFactory<CreditoDebitoFactory>.Init().SetarValor(movimentoContaDto.Valor).Criar(movimentoContaDto.CreditoDebitoItemSelecionado))
                    .SetarNomeUsuario(nomeUsuario)
                    .Criar()
                : null;
        }

        /// <summary>
        /// Null or empty input gives null, not an empty sequence as ProjectedAsCollectionDto does,
        /// so callers must check for null. Otherwise the conversion is lazy and runs MorfarExtrato
        /// again on each enumeration.
        /// </summary>
        public static IEnumerable<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.MovimentoConta> MorfarCollectionExtrato(
            this IEnumerable<MovimentoContaDto> movimentosConta, string empresaReferencia, string nomeUsuario)
        {
            var movimentoContaDtoCollection = movimentosConta.ToListEmptyWhenNull();
            return !movimentoContaDtoCollection.Any()
                ? null
                : movimentoContaDtoCollection.Select(dto => dto.MorfarExtrato(empresaReferencia, nomeUsuario));
        }
    }
}
