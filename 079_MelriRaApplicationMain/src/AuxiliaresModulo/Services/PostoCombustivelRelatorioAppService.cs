/*
 * Builds fuel-station reports for one company (idEmpresa) from read-only repositories: refuelings
 * filtered by nozzle or Frentista, refuelings closed as FechadoManualmente, registered versus
 * invoiced volumes, the movements tied to each refueling, a loss/gain summary from Folha records
 * and the current volume of each active tank. Most methods follow the same path: they start with
 * the company specification, narrow it with date, status or nozzle filters, run one Find, then
 * join the results in memory with related movements or persons. The class keeps no mutable state,
 * so the methods can be called in any order.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MoreLinq;
using MongoDB.Bson;

#endregion

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Report service; every query is scoped to the company id passed by the caller, and the
    /// results are shaped into report DTOs.
    /// </summary>
    public class PostoCombustivelRelatorioAppService : IPostoCombustivelRelatorioAppService
    {
        /// <summary>
        /// Injected read repositories; the service only reads through them and never writes.
        /// </summary>
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IRepositoryRead<Folha> _folhaRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;
        private readonly IVolumeInicialRepositoryRead _volumeInicialRepositoryRead;
        private readonly IRepositoryRead<AjusteVolume> _ajusteVolumeRepositoryRead;

        public PostoCombustivelRelatorioAppService(IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead
            , IMovimentacaoRepositoryRead movimentacaoRepositoryRead, ITanqueRepositoryRead tanqueRepositoryRead, IRepositoryRead<Folha> folhaRepositoryRead
            , IVolumeInicialRepositoryRead volumeInicialRepositoryRead, IRepositoryRead<AjusteVolume> ajusteVolumeRepositoryRead)
        {
            _abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            _folhaRepositoryRead = folhaRepositoryRead;
            _volumeInicialRepositoryRead = volumeInicialRepositoryRead;
            _ajusteVolumeRepositoryRead = ajusteVolumeRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _tanqueRepositoryRead = tanqueRepositoryRead;
        }

        /// <summary>
        /// Note the argument order: the final date comes before the initial one. The repository
        /// calls are synchronous, so the whole query is wrapped in Task.Factory.StartNew to run off
        /// the caller's thread.
        /// </summary>
        public async Task<IEnumerable<AbastecimentoRelatorioDto>> ObterAbastecimentosPorFrentista(string pessoaReferencia, string bicoReferencia,
          DateTime dataHoraFinal, DateTime dataHoraInicial, string idEmpresa)
        {
            return await Task.Factory.StartNew(() =>
            {
                var specificationAbastecimentos = AbastecimentoSpecifications.PorAbastecimentoDataHora(
                    EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(idEmpresa), dataHoraInicial, dataHoraFinal);

                // An empty or null nozzle reference means all nozzles.
                if (!string.IsNullOrEmpty(bicoReferencia))
                {
                    specificationAbastecimentos = AbastecimentoSpecifications.PorIdBico(specificationAbastecimentos, bicoReferencia);
                }

                if (!string.IsNullOrEmpty(pessoaReferencia))
                {
                    // The person is loaded and converted to Fisica. If the result is null or has
                    // no Frentista code, no person filter is added, so the report then covers
                    // every Frentista in the range.
                    var fisica = HelperObject.To<Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Fisica>(_pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(pessoaReferencia)));

                    if (!string.IsNullOrEmpty(fisica?.Frentista?.Codigo))
                    {
                        specificationAbastecimentos = AbastecimentoSpecifications.PorCodigoFrentista(specificationAbastecimentos, fisica.Frentista.Codigo);
                    }
                }

                var abastecimentos = _abastecimentoRepositoryRead.Find(specificationAbastecimentos);

                // Distinct Frentista codes let one GetIn query load all matching persons at once,
                // instead of one lookup per refueling row.
                var frentistasCodigo = abastecimentos.Select(x => x.Abastecimento.Frentista).Distinct();
                var frentistas = _pessoaRepositoryRead.GetIn<string>(x => ((Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Fisica)x).Frentista.Codigo, frentistasCodigo);

                // Only movements that are concluded or in Contingencia count. They are restricted
                // to refuelings whose status is not NA; refuelings with status NA can never get a
                // discount below.
                var specificationMovimentacoes = MovimentacaoSpecification.PorIdsAbastecimentos(
                    MovimentacaoSpecification.OrPorSituacao<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Contingencia>(
                        MovimentacaoSpecification.PorSituacaoConcluido(EntitySpecification<Movimentacao>.All())),
                    abastecimentos.Where(abastecimento => abastecimento.RegistroC2.StatusDoAbastecimento != StatusDoAbastecimento.NA).Select(x => x.Abastecimento.Id));

                var movimentacoes = _movimentacaoRepositoryRead.Find(specificationMovimentacoes);

                // Flattens every movement's items and keeps only fuel output items. Their
                // AbastecimentoReferencia links them back to a refueling.
                var itens = movimentacoes.SelectMany(movimentacao => movimentacao.ItensBase).OfType<IItemSaidaCombustivel>();

                // One DTO is built per refueling. The Frentista name falls back to "Frentista não
                // informado" when no person matches the code. The discount is the TotalDesconto of
                // the first item that references the refueling, or zero when there is none.
                return abastecimentos.Select(a => new AbastecimentoRelatorioDto
                {
                    EncerranteInicial = a.Abastecimento.EncerranteInicial,
                    EncerranteFinal = a.Abastecimento.EncerranteFinal,
                    Litros = a.Abastecimento.Litros,
                    NumeroDoBicoNoSoftware = a.Abastecimento.NumeroDoBicoNoSoftware,
                    Preco = a.Abastecimento.PrecoUnitario,
                    Total = a.Abastecimento.ValorTotal,
                    Combustivel = HelperString.ToStringEmptyWhenNull(a.Abastecimento.DescricaoProduto),
                    DataHora = a.Abastecimento.DataHora,
                    Status = a.RegistroC2.StatusDoAbastecimento,
                    Usuario = HelperString.ToStringEmptyWhenNull(a.NomeUsuario),
                    Frentista = frentistas.FirstOrDefault(x => ((Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Fisica)x).Frentista.Codigo == a.Abastecimento.Frentista)?.Nome ?? "Frentista não informado",
                    Desconto = itens.FirstOrDefault(item => HelperObject.IsNotNull(item.AbastecimentoReferencia) && item.AbastecimentoReferencia.Equals(a.Abastecimento.Id))?.TotalDesconto ?? decimal.Zero
                });
            });
        }

        /// <summary>
        /// The Folha query and projection are set up on the caller's thread; StartNew only wraps
        /// the finished DTO. The range runs from the start of dataInicial's day to dataFinal as
        /// extended by ToFinalDia, and only active Folha records count.
        /// </summary>
        public Task<ResumoPerdasGanhosDto> ObterResumoPerdasGanhos(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            var spec = FolhaSpecifications
                .PorPeriodo(FolhaSpecifications.PorAtivo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(idEmpresa)),
                dataInicial.Date, dataFinal.ToFinalDia());

            var folhas = _folhaRepositoryRead.Find(spec);

            // The Select is deferred, so each item DTO is built when the result's Itens are
            // enumerated.
            var result = folhas.Select(a => new ResumoPerdasGanhosItemDto
            {
                Data = a.Data,
                PerdasGanhos = a.PerdasGanhos,
                EstoqueEscritural = a.EstoqueEscritural,
                EstoqueFechamento = a.EstoqueFechamento,
                DescricaoCombustivel = a.DescricaoCombustivel,
                NumeroTanque = string.Join(";", a.Tanques.Select(x => x.Numero)),
                PercentualPerdaGanho = a.EstoqueFechamento > decimal.Zero ? (a.PerdasGanhos * 100) / a.EstoqueFechamento : decimal.Zero
            });

            return Task.Factory.StartNew(() => new ResumoPerdasGanhosDto { Itens = result });
        }

        /// <summary>
        /// Argument order is final date, then initial date. Refuelings with status
        /// FechadoManualmente are excluded here; ObterAfericoes returns exactly those.
        /// </summary>
        public async Task<IEnumerable<AbastecimentoDto>> ObterAbastecimentosPorBico(string bicoReferencia, DateTime dataHoraFinal,
          DateTime dataHoraInicial, string idEmpresa)
        {
            return await Task.Factory.StartNew(() =>
            {
                var specification = AbastecimentoSpecifications.PorStatusDiferente(
                               AbastecimentoSpecifications.PorAbastecimentoDataHora(
                                   EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(idEmpresa), dataHoraInicial, dataHoraFinal),
                               StatusDoAbastecimento.FechadoManualmente);

                if (!string.IsNullOrEmpty(bicoReferencia))
                {
                    specification = AbastecimentoSpecifications.PorIdBico(specification, bicoReferencia);
                }

                var abastecimentos = _abastecimentoRepositoryRead.Find(specification);
                return AbastecimentoProjection.ProjectedAsCollectionDto(abastecimentos);
            });
        }

        /// <summary>
        /// Unlike the neighbouring methods, the initial date comes before the final one, and the
        /// range uses PorDataHora rather than PorAbastecimentoDataHora.
        /// </summary>
        public async Task<RelatorioAbastecimentosDto> ObterAfericoes(string bicoReferencia,
          DateTime dataHoraInicial, DateTime dataHoraFinal, string idEmpresa)
        {
            return await Task.Factory.StartNew(() =>
            {
                var specificationAbastecimentos = AbastecimentoSpecifications.PorStatus(
                    AbastecimentoSpecifications.PorDataHora(EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(idEmpresa),
                    dataHoraInicial, dataHoraFinal), StatusDoAbastecimento.FechadoManualmente);

                if (!string.IsNullOrEmpty(bicoReferencia))
                {
                    specificationAbastecimentos = AbastecimentoSpecifications.PorIdBico(specificationAbastecimentos, bicoReferencia);
                }

                var abastecimentos = _abastecimentoRepositoryRead.Find(specificationAbastecimentos);
                var abastecimentosDto = AbastecimentoProjection.ProjectedAsCollectionDto(abastecimentos);

                // Sorted by nozzle number, then by time, so each nozzle's FechadoManualmente
                // records appear together in chronological order.
                return new RelatorioAbastecimentosDto { Abastecimentos = abastecimentosDto.OrderBy(x => x.NumeroDoBicoNoSoftware).ThenBy(x => x.DataHora) };
            });
        }

        /// <summary>
        /// Only the movement lookup is awaited; the refueling Find runs synchronously on the
        /// caller's thread.
        /// </summary>
        public async Task<IEnumerable<RelatorioVolumeRegistradoFaturadoDto>> ObterVolumesRegistradosEFaturados(DateTime dataHoraInicial, DateTime dataHoraFinal, string idEmpresa)
        {
            var abastecimentos = _abastecimentoRepositoryRead.Find(AbastecimentoSpecifications.PorDataHora(EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(idEmpresa), dataHoraInicial, dataHoraFinal));
            var movimentacoes = await _movimentacaoRepositoryRead.ObterMovimentacoesPorAbastecimentos(abastecimentos.Select(x => x.Abastecimento.Id));

            // Keeps only movements whose Situacao code equals 2, then only their fuel output
            // items. These items are the base for every invoiced volume in this report.
            var itensMovimentacoes = movimentacoes.Where(x => x.Situacao.Codigo.Equals(2))
                                                    .SelectMany(x => x.Itens.Where(i => i is IItemSaidaCombustivel))
                                                    .OfType<IItemSaidaCombustivel>()
                                                    .ToListEmptyWhenNull();

            // Groups refuelings by user name and product id, so one row covers one user and one
            // product. Refuelings with an empty user name fall into the "Abastecimentos
            // pendentes/Emissão automática" row.
            return abastecimentos.GroupBy(a => new { a.NomeUsuario, a.Abastecimento.IdProduto }, (key, list) =>
                                  new RelatorioVolumeRegistradoFaturadoDto
                                  {
                                      NomeUsuario = string.IsNullOrEmpty(key.NomeUsuario) ? "Abastecimentos pendentes/Emissão automática" : $"Usuário: {key.NomeUsuario}",
                                      DescricaoProduto = list.Last().Abastecimento.DescricaoProduto,
                                      VolumeRegistrado = list.Sum(a => a.Abastecimento.Litros),
                                      VolumeFaturado = itensMovimentacoes.Where(x => list.Select(g => g.Abastecimento.Id).Contains(x.AbastecimentoReferencia)).Sum(x => x.Quantidade),
                                      VolumeAfericao = list.Where(a => a.RegistroC2.StatusDoAbastecimento == StatusDoAbastecimento.FechadoManualmente).Sum(x => x.Volume),
                                      Itens = HelperEnum.ObterParDeValores<StatusDoAbastecimento>().Select(x => ObterItemVolumeRegistradoFaturado(x.Value, list, itensMovimentacoes)).Where(x => !x.ValoresZerados).ToList()
                                  }).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Builds the per-status breakdown for one group. Registered and invoiced volumes are
        /// limited to refuelings with the given status. VolumeAfericao is nonzero only for
        /// FechadoManualmente, where it sums the refuelings' Volume rather than Litros.
        /// </summary>
        private ItemVolumeRegistradoFaturadoDto ObterItemVolumeRegistradoFaturado(StatusDoAbastecimento statusDoAbastecimento, IEnumerable<RegistroAbastecimento> list, IEnumerable<IItemSaidaCombustivel> itensMovimentacoes)
        {
            return new ItemVolumeRegistradoFaturadoDto()
            {
                StatusDoAbastecimento = HelperEnum.RetornarDescricaoCurta(statusDoAbastecimento),
                VolumeFaturado = itensMovimentacoes.Where(x => list.Where(i => i.RegistroC2.StatusDoAbastecimento == statusDoAbastecimento).Select(g => g.Abastecimento.Id).Contains(x.AbastecimentoReferencia)).Sum(x => x.Quantidade),
                VolumeAfericao = statusDoAbastecimento == StatusDoAbastecimento.FechadoManualmente ? list.Where(i => i.RegistroC2.StatusDoAbastecimento == StatusDoAbastecimento.FechadoManualmente).Sum(x => x.Volume) : decimal.Zero,
                VolumeRegistrado = list.Where(x => x.RegistroC2.StatusDoAbastecimento == statusDoAbastecimento).Sum(x => x.Abastecimento.Litros),
            };
        }

        /// <summary>
        /// Argument order is initial date, final date, then nozzle. Unlike
        /// ObterVolumesRegistradosEFaturados, no movement situation is filtered here, so every
        /// movement linked to a refueling is listed with its Situacao description.
        /// </summary>
        public async Task<IEnumerable<RelatorioMovimentacaoAbastecimentoDto>> ObterMovimentacoesPorAbastecimento(DateTime dataHoraInicial, DateTime dataHoraFinal, string bicoReferencia, string idEmpresa)
        {
            var specification = AbastecimentoSpecifications.PorAbastecimentoDataHora(
                                             EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(idEmpresa), dataHoraInicial, dataHoraFinal);

            if (!string.IsNullOrEmpty(bicoReferencia))
            {
                specification = AbastecimentoSpecifications.PorIdBico(specification, bicoReferencia);
            }

            var abastecimentos = _abastecimentoRepositoryRead.Find(specification);
            var movimentacoes = await _movimentacaoRepositoryRead.ObterMovimentacoesPorAbastecimentos(abastecimentos.Select(x => x.Abastecimento.Id));

            // Each refueling gets one entry per matching output item across all movements. A
            // movement with two items referencing the same refueling therefore appears twice, each
            // with its item's TotalBruto.
            return abastecimentos.Select(registroAbastecimento => new RelatorioMovimentacaoAbastecimentoDto
            {
                Abastecimento = AbastecimentoProjection.ProjectedAsDto(registroAbastecimento.Abastecimento),
                Status = HelperEnum.RetornarDescricao(registroAbastecimento.RegistroC2.StatusDoAbastecimento),
                Movimentacoes = movimentacoes.SelectMany(movimentacao => movimentacao.Itens.OfType<IItemSaidaCombustivel>().Where(item => HelperObject.IsNotNull(item.AbastecimentoReferencia) && item.AbastecimentoReferencia.Equals(registroAbastecimento.Abastecimento.Id)).Select(item => new MovimentacaoAbastecimentoDto
                {
                    Numero = movimentacao.Numero,
                    Tipo = HelperEnum.RetornarDescricao(movimentacao.Tipo),
                    Data = movimentacao.DataHoraEmissao,
                    Situacao = movimentacao.Situacao.Descricao,
                    Valor = item.TotalBruto
                }).ToList()).ToList()
            }).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Computes each active tank's current quantity: it starts from the latest AjusteVolume, or
        /// from zero, and adds the fuel received through concluded entry invoices since that
        /// starting date.
        /// </summary>
        public async Task<IEnumerable<TanqueDto>> ObterTanques(string idEmpresa)
        {
            var tanques = await Task.Factory.StartNew(() => _tanqueRepositoryRead.Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(idEmpresa)));
            var ajustes = await Task.Factory.StartNew(() => _ajusteVolumeRepositoryRead.Find(EntityBaseEmpresaSpecification<AjusteVolume>.PorEmpresa(idEmpresa)));
            // Ascending order plus LastOrDefault picks the adjustment with the latest Data, or
            // null when the company has none.
            var ultimoAjuste = ajustes.OrderBy(x => x.Data).LastOrDefault();

            VolumeInicial volumeInicial;

            if (HelperObject.IsNull(ultimoAjuste))
            {
                // Without any adjustment, every active tank starts at zero volume from 1 January
                // 2000, so all recorded entries since then are counted.
                volumeInicial = new VolumeInicial(new DateTime(2000, 1, 1), ObjectId.Parse(idEmpresa),
                    tanques.Select(x => TanqueVolume.Criar().ComTanqueReferencia(x.Id.ToString()).ComVolume(decimal.Zero).Build()).ToListEmptyWhenNull());
            }
            else
            {
                volumeInicial = new VolumeInicial(ultimoAjuste.Data, ObjectId.Parse(idEmpresa), ultimoAjuste.Tanques
                    .Select(x => TanqueVolume.Criar().ComTanqueReferencia(x.TanqueReferencia.ToString()).ComVolume(x.Volume).Build()).ToListEmptyWhenNull());
                volumeInicial.SetarData(ultimoAjuste.Data);
            }

            // Collects the distinct ProdutoEmpresa records served by any nozzle of any pump of the
            // tanks. Grouping by Id keeps one instance per product.
            var produtoServicoEmpresas = tanques.SelectMany(a => a.Bombas.SelectMany(b => b.Bicos.Select(c => c.ProdutoEmpresa))).GroupBy(a => a.Id).Select(a => a.FirstOrDefault()).ToListEmptyWhenNull();

            // Concluded, active movements for those products, of two kinds: NotaFiscalCompra
            // filtered by entry/exit date and NotaFiscalEletronicaEntrada filtered by issue date.
            // Both run from the starting date to now.
            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.And(MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                    MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa))
                    , produtoServicoEmpresas.Select(x => x.Id)), MovimentacaoSpecification.Or(MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(
                        MovimentacaoSpecification.PorDataHoraEntradaSaida(volumeInicial.Data, DateTime.Now)),
                        MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification.PorDataEmissao(volumeInicial.Data, DateTime.Now)))));

            var itensTanques = new List<TanqueCombustivel>();

            // Each fuel entry item carries its per-tank allocations in TanquesCombustivel; all of
            // them are gathered across every movement.
            foreach (var movimentacao in movimentacoes)
            {
                foreach (var itemCombustivel in movimentacao.Itens.OfType<IItemDocumentoFiscalEntradaCombustivel>())
                {
                    itensTanques.AddRange(itemCombustivel.TanquesCombustivel);
                }
            }

            // Sums the allocations per tank, both raw Quantidade and the quantity after the
            // conversion factor. For example, invoices allocating 5000 and 3000 to the same tank
            // give one entry of 8000.
            var tanquesSomadosLitros = itensTanques.GroupBy(g => new { g.TanqueReferencia }, (item) => new TanqueVolumeEntrada(item.Key.TanqueReferencia.ToString(), item.Sum(x => x.Quantidade), item.Sum(a => a.QuantidadeAplicadoFatorConversao))).ToList();
            // ProjetarVolumeFinal combines the starting volumes, set for the active tanks, with
            // the summed entries to produce each tank's final volume.
            var volumeFinal = _volumeInicialRepositoryRead.ProjetarVolumeFinal(volumeInicial.ComTanques(tanques), tanquesSomadosLitros);
            var result = TanqueProjection.ProjectedAsCollectionDto(tanques).ToListEmptyWhenNull();

            foreach (var tanqueProjetado in result)
            {
                // The DTO id is parsed back into a tank reference to find its projected volume. A
                // tank with no projected entry gets zero.
                var tanqueVolumeFinal = volumeFinal.TanquesVolume.FirstOrDefault(x => x.TanqueReferencia.Equals(HelperObjectId.TryParseReferencia(tanqueProjetado.Id)));
                var quantidade = tanqueVolumeFinal?.VolumeFinal ?? decimal.Zero;

                tanqueProjetado.SetarQuantidade(quantidade);
            }

            return result;
        }
    }
}
