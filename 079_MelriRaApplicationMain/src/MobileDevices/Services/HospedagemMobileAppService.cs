/*
 * Serves mobile room-status screens by reading stays (Hospedagem) and active room groupings,
 * adding each stay's group description, group id and consumed-product descriptions, and projecting
 * the results to HospedagemMobileDto. Two methods write: one merges a client's product counts,
 * histories and situation into an existing stay and updates it, and the other builds a new stay
 * with maintenance data and adds it. Every public method wraps its output in ApiData, catching any
 * exception and returning only its message in Exception instead of Data. The private
 * ObterListaQuartos chooses the stay query from a numeric situation code and a date range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using DevExpress.Xpf.Editors.Helpers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class HospedagemMobileAppService : IHospedagemMobileAppService
    {
        /// <summary>
        /// Stay source, queried through specifications composed from HospedagemSpecifications.
        /// </summary>
        private readonly IHospedagemRepositoryRead _hospedagemRepositoryRead;
        /// <summary>
        /// Turns product ids stored in a stay's consumed items back into product records so their
        /// descriptions can be shown.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        /// <summary>
        /// Write side for stays; only AtualizarHistoricoSituacao and AdicionarManutencao use it.
        /// </summary>
        private readonly Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<Hospedagem>  _hospedagemRepositoryWrite;
        /// <summary>
        /// Room groupings, each holding a list of rooms; a stay is matched to its group by finding
        /// the grouping whose list contains the stay's room.
        /// </summary>
        private readonly IAgrupamentoQuartoRepositoryRead _agrupamentoQuartoRepositoryRead;

        public HospedagemMobileAppService(IHospedagemRepositoryRead hospedagemRepositoryRead, Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<Hospedagem>  hospedagemRepositoryWrite, IAgrupamentoQuartoRepositoryRead agrupamentoQuartoRepositoryRead, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _hospedagemRepositoryRead = hospedagemRepositoryRead;
            _hospedagemRepositoryWrite = hospedagemRepositoryWrite;
            _agrupamentoQuartoRepositoryRead = agrupamentoQuartoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;

        }

        /// <summary>
        /// Returns the stays matched by PorStatusLimpeza, each filled with its group data and a
        /// product list to show on the device.
        /// </summary>
        public ApiData<IEnumerable<HospedagemMobileDto>> ObterQuartosLimpeza()
        {
            var result = new ApiData<IEnumerable<HospedagemMobileDto>>();
            try
            {
                // Uses the same specification as the fallback branch of ObterListaQuartos, with no
                // date filter.
                var hospedagens =
                    _hospedagemRepositoryRead.Find(
                        HospedagemSpecifications.PorStatusLimpeza(EntitySpecification<Hospedagem>.Ativo()));
                // All active groupings are loaded once and searched in memory for each stay, not
                // queried per stay.
                var quartos = _agrupamentoQuartoRepositoryRead.Find(EntitySpecification<AgrupamentoQuarto>.Ativo());
                foreach (var hospedagem in hospedagens)
                {
                    // Takes the first active grouping listing this room, so the code expects each
                    // stay's room to belong to one.
                    var grupoHospedagem = quartos.FirstOrDefault(x => x.Quartos.Contains(hospedagem.Quarto));

                    var produtosConsumidos = new List<ProdutosConsumidosQuarto>();

                    // With nothing consumed yet, the list is seeded from the group's products: one
                    // entry per product, holding its id as reference and its description, with no
                    // quantity set.
                    if (!hospedagem.ItensConsumidosQuarto.Any())
                    {
                        var produtoServicoEmpresa = quartos.FirstOrDefault(x => x.Quartos.Contains(hospedagem.Quarto)).GetProdutoServicoEmpresa();
                        produtosConsumidos.AddRange(produtoServicoEmpresa.Select(produtoServicoEmpresa1 => FluentFactory<ProdutosConsumidosQuartoFactory>.Init().SetarProdutoReferencia(produtoServicoEmpresa1.Id.ToStringEmptyWhenDefault())
                                                                       .SetarProdutoDescricao(produtoServicoEmpresa1.ProdutoServico.Descricao)
                                                                       .Criar()));
                    }
                    else
                    {
                        // A single GetIn query fetches every referenced product by id. For items
                        // referencing products A and B, both come back in one call, and each item
                        // then finds its description in that result by matching the parsed
                        // reference.
                        var listaIdsProduto = _produtoServicoEmpresaRepositoryRead.GetIn(empresa => empresa.Id, hospedagem.ItensConsumidosQuarto.Select(x => x.ProdutoReferencia.TryParseReferencia()));
                        produtosConsumidos.AddRange(hospedagem.ItensConsumidosQuarto.Select(produtoServicoEmpresa => FluentFactory<ProdutosConsumidosQuartoFactory>.Init().SetarProdutoReferencia(produtoServicoEmpresa.ProdutoReferencia)
                                                                       .SetarProdutoDescricao(listaIdsProduto.FirstOrDefault(x => x.Id.Equals(produtoServicoEmpresa.ProdutoReferencia.TryParseReferencia())).ProdutoServico.Descricao)
                                                                       .SetarQuantidadeConsumida(produtoServicoEmpresa.QuantidadeConsumida)
                                                                       .Criar()));
                    }
                    // Group data and the rebuilt item list are written onto the entity only so the
                    // projection below carries them into the DTO.
                    hospedagem.AgrupamentoDescricao = grupoHospedagem.Descricao;
                    hospedagem.AgrupamentoReferencia = grupoHospedagem.Id.ToStringOrEmpty();
                    hospedagem.ItensConsumidosQuarto = produtosConsumidos;
                }
                IEnumerable<HospedagemMobileDto> hospedagensProjetadas =
                    HospedagemProjection.ProjectedAsCollectionMobileDto(hospedagens);
                result.Data = hospedagensProjetadas;
            }
            catch (Exception ex)
            {
                // Only the message is kept, and Data stays unset, so the caller sees the failure
                // as text.
                result.Exception = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Builds one list sorted by room from two sources: a synthetic entry for each active room
        /// with no stay found by code 3 in the range, and the stays found by code 8.
        /// </summary>
        public ApiData<IEnumerable<HospedagemMobileDto>> VerificarQuartosParaManutencao(string dataInicial,
            string dataFinal)
        {
            var result = new ApiData<IEnumerable<HospedagemMobileDto>>();
            try
            {
                // The code 8 query is widened to whole days, from midnight of the start date to
                // ToFinalDia of the end date.
                var quartos =
                    HospedagemProjection.ProjectedAsCollectionMobileDto(
                        ObterListaQuartos(8,
                            dataInicial.TryConvertToDateTime().Date,
                            dataFinal.TryConvertToDateTime().ToFinalDia()));

                // The code 3 query uses the converted values as they are, without widening to
                // whole days.
                var quartosOcupados =
                    ObterListaQuartos(3, dataInicial.TryConvertToDateTime(), dataFinal.TryConvertToDateTime());

                // Used only for the group lookups in the two loops; the query on the next line
                // reads the groupings again.
                var todosQuartos = _agrupamentoQuartoRepositoryRead.GetByFields(x => x.Ativo);

                // Flattens every active room and removes the occupied ones. Example: groups with
                // rooms 101, 102 and 103 and an occupied stay in 102 give 101 and 103. Except also
                // drops duplicates.
                var quartoDisponivel = _agrupamentoQuartoRepositoryRead.GetByFields(x => x.Ativo).SelectMany(x => x.Quartos)
                    .Except(quartosOcupados.Select(x => x.Quarto)).ToList();

                var listaQuartos = new List<HospedagemMobileDto>();

                foreach (var item in quartoDisponivel)
                {
                    var grupoHospedagem = todosQuartos.FirstOrDefault(x => x.Quartos.Contains(item));

                    // The DTO is built without a stay record: it gets situation code 6, the group
                    // fields and an empty product list.
                    var hospedagemMobile = new HospedagemMobileDto
                    {
                        Quarto = item,
                        AgrupamentoDescricao = grupoHospedagem.Descricao,
                        AgrupamentoReferencia = grupoHospedagem.Id.ToStringOrEmpty(),
                        SituacaoHospedagem = SituacaoHospedagemProjection.ProjectedAsDto(SituacoesQuartos.ObterPorCodigo(6)),
                        ProdutosConsumidosQuarto = new List<ProdutosConsumidosQuartoDto>()
                    };

                    listaQuartos.Add(hospedagemMobile);
                }

                // Stays found by code 8 are appended with only the group description set;
                // AgrupamentoReferencia keeps whatever the projection produced.
                foreach (var hospedagem in quartos)
                {
                    hospedagem.AgrupamentoDescricao = todosQuartos.FirstOrDefault(x => x.Quartos.Contains(hospedagem.Quarto)).Descricao;
                    listaQuartos.Add(hospedagem);
                }

                // OrderBy is deferred, so the sort runs when the caller enumerates Data.
                result.Data = listaQuartos.OrderBy(x => x.Quarto);
                
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Loads the stay named by the DTO, merges the client's changes into it, saves it and
        /// returns the saved state with its group data.
        /// </summary>
        public async Task<ApiData<HospedagemMobileDto>> AtualizarHistoricoSituacao(HospedagemMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<HospedagemMobileDto>();
            try
            {
                var hospedagem = _hospedagemRepositoryRead.GetById(dto.HospedagemReferencia.TryParseReferencia());
                // The group comes from the reference stored on the stay, not from the DTO, and is
                // read before any change is made.
                var agrupamento = _agrupamentoQuartoRepositoryRead.GetById(hospedagem.AgrupamentoReferencia.TryParseReferencia());

                if (hospedagem.ItensConsumidosQuarto.Any())
                {
                    // Adds the client's count to each stored item with the same ProdutoReferencia;
                    // for example, stored 2 plus sent 3 gives 5. DTO products missing from the
                    // stored list are ignored, and each stored product must appear in the DTO for
                    // the lookup to succeed.
                    foreach (var produto in hospedagem.ItensConsumidosQuarto)
                    {
                        produto.QuantidadeConsumida = produto.QuantidadeConsumida +
                                                      dto.ProdutosConsumidosQuarto.FirstOrDefault(
                                                          x => x.ProdutoReferencia.Equals(produto.ProdutoReferencia))
                                                          .QuantidadeConsumida;
                    }
                }
                else
                {
                    // With no stored items, the DTO's items replace the list, keeping reference
                    // and quantity but no description.
                    var produtosConsumidos =
                        dto.ProdutosConsumidosQuarto.Select(
                            produtosConsumidosQuartoDto =>
                                FluentFactory<ProdutosConsumidosQuartoFactory>.Init()
                                    .SetarProdutoReferencia(produtosConsumidosQuartoDto.ProdutoReferencia)
                                    .SetarQuantidadeConsumida(produtosConsumidosQuartoDto.QuantidadeConsumida)
                                    .Criar()).ToList();
                    hospedagem.ItensConsumidosQuarto = produtosConsumidos;
                }

                // New histories are appended after the existing ones, so earlier entries are never
                // lost.
                var lstHistoricos = new List<HistoricoHospedagem>();
                lstHistoricos.AddRange(hospedagem.Historicos);
                lstHistoricos.AddRange(HistoricoHospedagemProjection.MorfarCollection(dto.HistoricoHospedagem));
                // Situation, dates and maintenance reason are overwritten from the DTO without
                // checking them.
                hospedagem.SituacaoQuarto = SituacaoHospedagemProjection.Morfar(dto.SituacaoHospedagem);
                hospedagem.DataInicialHospedagem = dto.DataInicial;
                hospedagem.DataFinalHospedagem = dto.DataFinal;
                hospedagem.MotivoManutencao = dto.MotivoManutencao;
                hospedagem.Historicos = lstHistoricos;

                // Awaited inside the try, so a failed update lands in the catch and nothing is
                // projected.
                await _hospedagemRepositoryWrite.UpdateAsync(hospedagem);

                // Group fields are set after the update, so they only shape the returned DTO and
                // are not part of this write.
                hospedagem.AgrupamentoDescricao = agrupamento.Descricao;
                hospedagem.AgrupamentoReferencia = agrupamento.Id.ToStringOrEmpty();
                result.Data = HospedagemProjection.ProjectedAsMobileDto(hospedagem);
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Works like ObterQuartosLimpeza, but the stays come from the code 3 query over the
        /// converted date range, without widening to whole days.
        /// </summary>
        public ApiData<IEnumerable<HospedagemMobileDto>> ObterQuartosOcupadosPeriodo(string dataInicial, string dataFinal)
        {
            var result = new ApiData<IEnumerable<HospedagemMobileDto>>();
            try
            {
                var hospedagens =
                       ObterListaQuartos(3, dataInicial.TryConvertToDateTime(),
                            dataFinal.TryConvertToDateTime());
                var quartos = _agrupamentoQuartoRepositoryRead.Find(EntitySpecification<AgrupamentoQuarto>.Ativo());
                foreach (var hospedagem in hospedagens)
                {
                    var grupoHospedagem = quartos.FirstOrDefault(x => x.Quartos.Contains(hospedagem.Quarto));

                    var produtosConsumidos = new List<ProdutosConsumidosQuarto>();

                    if (!hospedagem.ItensConsumidosQuarto.Any())
                    {
                        var produtoServicoEmpresa = quartos.FirstOrDefault(x => x.Quartos.Contains(hospedagem.Quarto)).GetProdutoServicoEmpresa();
                        produtosConsumidos.AddRange(produtoServicoEmpresa.Select(produtoServicoEmpresa1 => FluentFactory<ProdutosConsumidosQuartoFactory>.Init().SetarProdutoReferencia(produtoServicoEmpresa1.Id.ToStringEmptyWhenDefault())
                                                                       .SetarProdutoDescricao(produtoServicoEmpresa1.ProdutoServico.Descricao)
                                                                       .Criar()));
                    }
                    else
                    {
                        var listaIdsProduto = _produtoServicoEmpresaRepositoryRead.GetIn(empresa => empresa.Id, hospedagem.ItensConsumidosQuarto.Select(x => x.ProdutoReferencia.TryParseReferencia()));
                        produtosConsumidos.AddRange(hospedagem.ItensConsumidosQuarto.Select(produtoServicoEmpresa => FluentFactory<ProdutosConsumidosQuartoFactory>.Init().SetarProdutoReferencia(produtoServicoEmpresa.ProdutoReferencia)
                                                                       .SetarProdutoDescricao(listaIdsProduto.FirstOrDefault(x => x.Id.Equals(produtoServicoEmpresa.ProdutoReferencia.TryParseReferencia())).ProdutoServico.Descricao)
                                                                       .SetarQuantidadeConsumida(produtoServicoEmpresa.QuantidadeConsumida)
                                                                       .Criar()));
                    }
                    hospedagem.AgrupamentoDescricao = grupoHospedagem.Descricao;
                    // Here the id is written with ToString instead of the ToStringOrEmpty used
                    // elsewhere in this class.
                    hospedagem.AgrupamentoReferencia = grupoHospedagem.Id.ToString();
                    hospedagem.ItensConsumidosQuarto = produtosConsumidos;
                }
                IEnumerable<HospedagemMobileDto> hospedagensProjetadas =
                  HospedagemProjection.ProjectedAsCollectionMobileDto(hospedagens);
                result.Data = hospedagensProjetadas;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Maps a situation code to a stay query: 3 uses PorStatusEmAtividade and 8 uses
        /// PorStatusManutencao, both within the date range; any other value uses PorStatusLimpeza.
        /// </summary>
        private IEnumerable<Hospedagem> ObterListaQuartos(int situacao, DateTime dataInicial, DateTime dataFinal)
        {
            var hospedagens = new List<Hospedagem>();

            // Both dated branches wrap PorData around the active filter before applying the status
            // filter.
            if (situacao == 3)
            {
                hospedagens.AddRange(
                    _hospedagemRepositoryRead.Find(
                        HospedagemSpecifications.PorStatusEmAtividade(HospedagemSpecifications.PorData(EntitySpecification<Hospedagem>.Ativo(),dataInicial,dataFinal))));
            }
            else if (situacao == 8)
            {
                hospedagens.AddRange(
                    _hospedagemRepositoryRead.Find(
                HospedagemSpecifications.PorStatusManutencao(HospedagemSpecifications.PorData(EntitySpecification<Hospedagem>.Ativo(),dataInicial,dataFinal))));
            }
            else
            {
                // In this branch dataInicial and dataFinal have no effect.
                hospedagens.AddRange(
                    _hospedagemRepositoryRead.Find(
                        HospedagemSpecifications.PorStatusLimpeza(EntitySpecification<Hospedagem>.Ativo())));
            }

            // Results are copied into a List, so callers get materialized data rather than a lazy
            // query.
            return hospedagens;
        }

        /// <summary>
        /// Creates and stores a new stay that records a maintenance entry for a room, taking dates,
        /// room, reason, group, histories and situation from the DTO.
        /// </summary>
        public async Task<ApiData<HospedagemMobileDto>> AdicionarManutencao(HospedagemMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<HospedagemMobileDto>();
            try
            {
                // Histories are converted before the factory call so they go into the new stay
                // through AdicionarHistoricos.
                var lstHistoricos = HistoricoHospedagemProjection.MorfarCollection(dto.HistoricoHospedagem);

                // Fields the DTO does not supply are given fixed defaults: empty strings, zero
                // guest and sequence counts, empty lists and the meal flags set to true. The user
                // name and company come from the caller's identity.
                var hospedagem = new HospedagemFactory().SetarDataInicialHospedagem(dto.DataInicial)
                    .SetarDataFinalHospedagem(dto.DataFinal)
                    .SetarObservacao(string.Empty)
                    .SetarQuarto(dto.Quarto)
                    .SetarUsuario(usuarioIdentity.NomeUsuario)
                    .AdicionarHistoricos(lstHistoricos)
                    .SetarServicoReferencia(string.Empty)
                    .SetarHospedes(new List<ClienteComanda>())
                    .SetarIdReservaHunit(string.Empty)
                    .SetarIdQuartoHunit(string.Empty)
                    .SetarCafe(true)
                    .SetarAlmoco(true)
                    .SetarJanta(true)
                    .SetarMotivoViagem(new LazerFerias())
                    .SetarMeioTransporte(new Automovel())
                    .SetarQuantidadeHospedes(0)
                    .SetarEmpresaReferencia(usuarioIdentity.IdEmpresa)
                    .SetarPlacaVeiculo(string.Empty)
                    .SetarAdultos(0)
                    .SetarCriancas(0)
                    .SetarMotivoManutencao(dto.MotivoManutencao)
                    .SetarNumeroSequenciaNumeracao(0)
                    .SetarAgrupamentoReferencia(dto.AgrupamentoReferencia)
                    .SetarTotalPrePagamento(decimal.Zero)
                    .SetarValorDiaria(new List<PeriodoPrecoHospedagem>())
                    .SetarItensConsumidosQuarto(new List<ProdutosConsumidosQuarto>())
                    .SetarStatusHospedagem(SituacaoHospedagemProjection.Morfar(dto.SituacaoHospedagem)).Criar();
                // The stay is added once; there is no check for an existing stay in the same room
                // or period.
                await _hospedagemRepositoryWrite.AddAsync(hospedagem);
                // The projection is built from the entity as the factory created it, so it carries
                // no group description.
                result.Data = HospedagemProjection.ProjectedAsMobileDto(hospedagem);
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }
    }
}
