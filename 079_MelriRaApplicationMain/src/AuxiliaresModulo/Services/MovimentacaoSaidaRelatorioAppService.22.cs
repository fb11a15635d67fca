/*
 * Builds two sales reports over the current company's movements, and each starts from a chain of
 * nested specifications in which each call wraps the one inside it. The per-seller report reads
 * matching movements in pages of 500 and sums item net totals in parallel into thread-local
 * per-seller arrays of twelve months. Those arrays are merged into one shared dictionary, seller
 * names are looked up, and one total per seller is returned. The per-operator report keeps
 * movements whose history has an entry by the given user with situation code 1, and maps each
 * movement and its items to DTOs.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

#endregion

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        public async Task<IEnumerable<RelatorioTotalMovimentadoPorVendedorDto>> TotalMovimentadoPorVendedor(
            string idVendedor,
            DateTime dataInicial,
            DateTime dataFinal,
            CodigoDescricaoDto origem,
            int situacaoMovimentacao,
            IUsuarioIdentity usuarioIdentity)
        {
            // The innermost filter is the company's active records, then the emission date range,
            // situation, origin code and the two outer wrappers, so all of them must hold at once.
            var specification = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                    MovimentacaoSpecification.PorOrigem(
                        MovimentacaoSpecification.PorSituacao(
                            MovimentacaoSpecification.PorDataEmissao(
                                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                                dataInicial, dataFinal
                            ), situacaoMovimentacao
                        ), origem.Codigo
                    )
                )
            );

            // With no seller given, no seller filter is added and every seller is reported, each
            // under its own key.
            if (!string.IsNullOrEmpty(idVendedor))
            {
                specification = MovimentacaoSpecification.PorVendedor(specification, idVendedor);
            }

            // Keys are seller references compared case-insensitively, and each value holds twelve
            // monthly sums with index 0 for January.
            var acumuladoGlobal = new ConcurrentDictionary<string, decimal[]>(StringComparer.OrdinalIgnoreCase);
            int skip = 0;
            const int lote = 500;

            // Processamento Paginado em Lotes Paralelos
            // Lê o banco em múltiplas páginas. Dentro de cada página, a soma
            // é computada em paralelo com Parallel.ForEach
            while (true)
            {
                // Each pass advances skip by 500, and the loop ends on the first empty page; for
                // example, 1,200 matches are read at skips 0, 500 and 1000, and the empty page at
                // 1500 stops it.
                var lote_movimentacoes = (await _movimentacaoRepositoryRead.FindPagedAsync(specification.SatisfiedBy(), skip, lote)).ToList();
                skip += lote;

                if (!lote_movimentacoes.Any())
                    break;

                // The parallelism is half the processor count but never below 2, so 8 cores give 4
                // and 2 cores give 2; each worker fills its own dictionary, which the last
                // delegate merges.
                Parallel.ForEach(
                    lote_movimentacoes,
                    new ParallelOptions { MaxDegreeOfParallelism = Math.Max(2, Environment.ProcessorCount / 2) },
                    () => new Dictionary<string, decimal[]>(StringComparer.OrdinalIgnoreCase),
                    (movimentacao, loopState, localDict) =>
                    {
                        // An item is dropped if cancelled, and when the cast result is null the ??
                        // true keeps it, so only items that cast and have a fiscal operation flag
                        // set to false are excluded.
                        var itens_validos = movimentacao.Itens.Where(item => 
                            !item.Cancelado && 
                            (item.To<IItemDocumentoAuxiliar>()?.OperacaoFiscal.MovimentaEstoque ?? true) && 
                            (item.To<IItemDocumentoAuxiliar>()?.OperacaoFiscal.MovimentaFinanceiro ?? true));

                        foreach (var item in itens_validos)
                        {
                            var id_vendedor_item = item.VendedorReferencia.ToStringEmptyWhenDefault();

                            // This repeats the seller filter per item, because a movement can hold
                            // items of several sellers and only the requested seller's items may
                            // be summed.
                            if (!string.IsNullOrEmpty(idVendedor) && id_vendedor_item != idVendedor) 
                                continue;

                            // The month comes from the movement's emission time, not from the
                            // item; March gives 3, which lands in slot 2.
                            var mes = movimentacao.DataHoraEmissao.Month;
                            
                            // The first item of a seller in this worker creates its zeroed
                            // twelve-slot array.
                            if (!localDict.TryGetValue(id_vendedor_item, out var array_meses))
                            {
                                array_meses = new decimal[12];
                                localDict[id_vendedor_item] = array_meses;
                            }
                            
                            array_meses[mes - 1] += item.TotalLiquido;
                        }
                        
                        return localDict;
                    },
                    (localDict) =>
                    {
                        // The first worker to report a seller stores its array as is, and later
                        // workers add their twelve values slot by slot into that stored array.
                        lock (acumuladoGlobal)
                        {
                            foreach (var kvp in localDict)
                            {
                                acumuladoGlobal.AddOrUpdate(kvp.Key, kvp.Value, (key, existing) =>
                                {
                                    for (int i = 0; i < 12; i++)
                                    {
                                        existing[i] += kvp.Value[i];
                                    }
                                    return existing;
                                });
                            }
                        }
                    }
                );
            }

            // When nothing matched, an empty sequence is returned and no name lookup is made.
            if (!acumuladoGlobal.Any()) return Enumerable.Empty<RelatorioTotalMovimentadoPorVendedorDto>();

            // Empty keys are left out of the name lookup, so their rows fall back to the
            // not-informed name below.
            var idsVendedores = acumuladoGlobal.Keys
                .Where(id => !string.IsNullOrEmpty(id))
                .Select(x => HelperObjectId.TryParseReferencia(x));

            // Names are keyed by person Id, and a null name becomes an empty string.
            var vendedores = _pessoaRepositoryRead.GetIn(x => x.Id, idsVendedores)
                                                  .ToDictionary(v => v.Id, v => v.Nome.ToStringEmptyWhenNull());

            return acumuladoGlobal.Select(kvp =>
            {
                var id_vendedor = kvp.Key;
                var array_meses = kvp.Value;
                // A seller whose reference has no matching person gets the VendedorNaoInformado
                // name.
                var nome_vendedor = vendedores.GetValueOrDefault(HelperObjectId.TryParseReferencia(id_vendedor)) ?? VendedorNaoInformado;

                // Total adds the twelve months, so [100, 50, 0, …] gives 150; the returned Select
                // is deferred and runs when the caller enumerates it.
                return new RelatorioTotalMovimentadoPorVendedorDto
                {
                    VendedorId = id_vendedor,
                    VendedorNome = nome_vendedor,
                    Total = array_meses.Sum(x => x)
                };
            });
        }

        public VendasPorOperadorDto MovimentacoesPorOperador(DateTime dataInicial, DateTime dataFinal,
            string usuarioReferencia, CodigoDescricaoDto origem, int situacaoMovimentacao, IUsuarioIdentity usuarioIdentity)
        {
            // The user reference must be a valid ObjectId string, since Parse throws otherwise.
            var usuario = _usuarioRepositoryRead.GetById(ObjectId.Parse(usuarioReferencia));

            // This chain applies origin before situation and filters on emission date and time.
            var specification =
                MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorSituacao(
                        MovimentacaoSpecification.PorOrigem(
                            MovimentacaoSpecification.PorDataHoraEmissao(
                                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                                dataInicial, dataFinal
                            ), origem.Codigo
                        ), situacaoMovimentacao));

            // A movement stays when any history entry's user name equals, case-insensitively via
            // ToLower, either the user's name or alternate access, and that entry's situation code
            // is 1.
            var movimentacoes = _movimentacaoRepositoryRead.Find(specification)
                .Where(movimentacao =>
                    movimentacao.Historicos.FirstOrDefault(x => (x.NomeUsuario.ToLower()
                                                                     .Equals(usuario.Nome.ToLower()) ||
                                                                 x.NomeUsuario.ToLower()
                                                                     .Equals(usuario.AcessoAlternativo
                                                                         .ToLower())) &&
                                                                ((MelriRa.Infrastructure.Crosscutting.Model.CodigoDescricao)x.SituacaoMovimentacao).Codigo ==
                                                                1) != null)
                .Select(movimentacao => new VendasPorOperadorMovimentacaoDto
                {
                    Numero = movimentacao.Numero,
                    Cliente = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                    Data = movimentacao.DataHoraEmissao,
                    TotalProdutos = movimentacao.TotalProdutos,
                    TotalDesconto = movimentacao.TotalDescontos,
                    Total = movimentacao.Total,
                    Origem = movimentacao.Tipo.RetornarDescricao(),
                    Itens = movimentacao.Itens.Select(item => new VendasPorOperadorItemDto()
                    {
                        CodigoInterno = item.ProdutoServico.CodigoInterno,
                        Descricao = item.ProdutoServico.Descricao,
                        Quantidade = item.Quantidade,
                        Preco = item.PrecoUnitario,
                        Desconto = item.TotalDesconto,
                        Total = item.Total
                    }),
                    Situacao = ((MelriRa.Infrastructure.Crosscutting.Model.CodigoDescricao)movimentacao.Situacao).Descricao.ToStringEmptyWhenNull(),
                });

            // The query is deferred until ToListEmptyWhenNull materializes it into the returned
            // list.
            return new VendasPorOperadorDto
            {
                Movimentacoes = movimentacoes.ToListEmptyWhenNull()
            };
        }
    }
}
