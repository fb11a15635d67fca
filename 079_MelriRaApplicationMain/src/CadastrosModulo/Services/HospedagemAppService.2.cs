/*
 * Reads a company's lodging records, projects them to DTOs and enriches them with open account
 * items and consumed-product details. The three query methods pick a specification from
 * situacaoQuarto: the value 99 uses the in-activity specification, and any other value filters by
 * that exact status. They then pass the DTOs to PreencherItemMesaConta. That method loads items
 * per room or per guest comanda through ObterItensMesaConta, attaches department descriptions, and
 * finally calls ObterItensConsumidosQuarto to fill product code, description and current sale
 * price from one batched product lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class HospedagemAppService : CrudEmpresaAppService<Hospedagem, HospedagemDto>, IHospedagemAppService,
        IReferenciaAtualizarAppService<HospedagemDto>
    {
        /// <summary>
        /// Paged search scoped to idEmpresa, filtered by the text in pesquisa.Informacao read as
        /// TextoNumericoDto and sorted by Quarto ascending; only entries with situation code 3 get
        /// their account items loaded.
        /// </summary>
        public async Task<IEnumerable<HospedagemDto>> ObterHospedagensAtivas(PesquisaDto pesquisa, int situacaoQuarto, string idEmpresa)
        {
            IPage<Hospedagem> resultado;
            // With 99 every in-activity status is accepted, while any other number must match the
            // stored status exactly.
            if (situacaoQuarto == 99)
            {
                resultado = await _hospedagemRepositoryRead.Find(HospedagemSpecifications
                    .PorStatusEmAtividade(EntityBaseEmpresaSpecification<Hospedagem>.PorEmpresa(idEmpresa)),
                    pesquisa.Informacao.To<TextoNumericoDto>().Texto,
                    pesquisa.Pagina, (int)pesquisa.Tamanho, SortType.Ascending, x => x.Quarto);
            }
            else
            {
                resultado = await _hospedagemRepositoryRead.Find(HospedagemSpecifications
                    .PorStatus(EntityBaseEmpresaSpecification<Hospedagem>.PorEmpresa(idEmpresa), situacaoQuarto),
                    pesquisa.Informacao.To<TextoNumericoDto>().Texto,
                    pesquisa.Pagina, (int)pesquisa.Tamanho, SortType.Ascending, x => x.Quarto);
            }

            var hospedagensDto = new List<HospedagemDto>();
            foreach (var hospedagem in resultado.Lista)
            {
                // The product lookup is skipped when the reference is default or empty, so Servico
                // keeps whatever the projection set.
                var servico = HelperObjectId.IsDefaultOrEmpty(hospedagem.ProdutoServicoEmpresaReferencia) ? null :
                    _produtoServicoRepositoryRead.GetOneBy(x => x.Id, hospedagem.ProdutoServicoEmpresaReferencia);
                
                var hospedagemDto = HospedagemProjection.ProjectedAsDto(hospedagem);
                
                if (HelperObject.IsNotNull(servico))
                {
                    hospedagemDto.Servico = ProdutoServicoEmpresaProjection.ProjectedAsDto(servico);
                }

                hospedagensDto.Add(hospedagemDto);
            }
            
            // Code-3 entries go first, then the rest, each group keeping page order; for example a
            // page [A(3), B(1), C(3)] comes back as A, C, B.
            var ativosEForaDoPrazo = await PreencherItemMesaConta(hospedagensDto.Where(x => x.SituacaoHospedagem.Codigo.Equals(3)), idEmpresa);

            var proximosCheckIns = hospedagensDto.Where(x => !x.SituacaoHospedagem.Codigo.Equals(3));

            return ativosEForaDoPrazo.Concat(proximosCheckIns);

        }

        /// <summary>
        /// The lodging specification here starts from EntitySpecification.Ativo() rather than
        /// PorEmpresa, so idEmpresa is used only when loading account items.
        /// </summary>
        public async Task<IEnumerable<HospedagemDto>> ObterHospedagensPorData(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, bool verificarCheckOutAtrasado, string idEmpresa)
        {
            var listaHoespedagem = new List<HospedagemDto>();

            var hospedageDtos = situacaoQuarto == 99
                ? HospedagemProjection.ProjectedAsCollectionDto(
                    _hospedagemRepositoryRead.Find(HospedagemSpecifications.PorData(
                        HospedagemSpecifications.PorStatusEmAtividade(EntitySpecification<Hospedagem>.Ativo()),
                        dataInicial, dataFinal)))
                : HospedagemProjection.ProjectedAsCollectionDto(
                    _hospedagemRepositoryRead.Find(HospedagemSpecifications.PorData(
                        HospedagemSpecifications.PorStatus(EntitySpecification<Hospedagem>.Ativo(), situacaoQuarto),
                        dataInicial, dataFinal)));

            listaHoespedagem.AddRange(hospedageDtos);

            // Only with the flag set and situacaoQuarto 99, code-3 lodgings whose check-out is
            // earlier than dataInicial are appended after the date-range results.
            if (verificarCheckOutAtrasado && situacaoQuarto == 99)
            {
                var hospedagemDtosComCheckOutAtrasados = HospedagemProjection.ProjectedAsCollectionDto(
                    _hospedagemRepositoryRead.Find(HospedagemSpecifications.PorDataCheckOutMenorQue(
                        HospedagemSpecifications.PorStatus(EntitySpecification<Hospedagem>.Ativo(), 3), dataInicial)));

                listaHoespedagem.AddRange(hospedagemDtosComCheckOutAtrasados);
            }

            return await PreencherItemMesaConta(listaHoespedagem, idEmpresa);
        }

        /// <summary>
        /// Same date-range selection as ObterHospedagensPorData, without the late check-out
        /// addition.
        /// </summary>
        public async Task<IEnumerable<HospedagemDto>> ObterHospedagensParaAdicionarReserva(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, string idEmpresa)
        {
            var listaHoespedagem = new List<HospedagemDto>();

            var hospedageDtos = situacaoQuarto == 99
                ? HospedagemProjection.ProjectedAsCollectionDto(
                    _hospedagemRepositoryRead.Find(HospedagemSpecifications.PorData(
                        HospedagemSpecifications.PorStatusEmAtividade(EntitySpecification<Hospedagem>.Ativo()),
                        dataInicial, dataFinal)))
                : HospedagemProjection.ProjectedAsCollectionDto(
                    _hospedagemRepositoryRead.Find(HospedagemSpecifications.PorData(
                        HospedagemSpecifications.PorStatus(EntitySpecification<Hospedagem>.Ativo(), situacaoQuarto),
                        dataInicial, dataFinal)));

            listaHoespedagem.AddRange(hospedageDtos);
            
            return await PreencherItemMesaConta(listaHoespedagem, idEmpresa);
        }

        /// <summary>
        /// Lodgings are handled one after another, each awaiting its item query; the incoming DTO
        /// objects themselves get their Itens replaced and are returned.
        /// </summary>
        public async Task<IEnumerable<HospedagemDto>> PreencherItemMesaConta(IEnumerable<HospedagemDto> hospedagens, string idEmpresa)
        {
            var hospedagensItensPreenchidos = new List<HospedagemDto>();
            try
            {
                foreach (var hospedagemDto in hospedagens)
                {
                    // Guests with comanda 0 are dropped; if no guest has a nonzero comanda,
                    // ObterItensMesaConta falls back to the room number as the account number.
                    var itensMesaContaDto = await ObterItensMesaConta(hospedagemDto.Quarto,
                        hospedagemDto.Hospedes.Where(y => y.Comanda != 0).Select(x => x.Comanda), idEmpresa);
                    
                    //buscar descrição do departamento
                    var lista = _departamentoRepositoryRead.GetIn(x => x.Id,
                        itensMesaContaDto.Select(y => HelperObjectId.TryParseReferencia(y.DepartamentoReferencia)));

                    var listSetada = new List<ItemMesaContaDto>();
                    foreach (var item in itensMesaContaDto)
                    {
                        // Each item is matched to a department by its parsed reference, and items
                        // with no match get the text "Não especificado".
                        item.DepartamentoDescricao = lista.FirstOrDefault(x =>
                            x.Id.Equals(HelperObjectId.TryParseReferencia(item.DepartamentoReferencia)))?.Descricao ?? "Não especificado";
                        listSetada.Add(item);
                    }
                    
                    hospedagemDto.Itens = listSetada;
                    
                    hospedagensItensPreenchidos.Add(hospedagemDto);
                }
            }
            catch (Exception e)
            {
                // The exception is written to the console and rethrown with throw, keeping its
                // original stack trace.
                Console.WriteLine(e);
                throw;
            }
            
            // Consumed-product enrichment runs once over the whole list, after all account items
            // are set.
            return ObterItensConsumidosQuarto(hospedagensItensPreenchidos);
        }

        public IEnumerable<HospedagemDto> ObterItensConsumidosQuarto(IEnumerable<HospedagemDto> hospedagens)
        {
            // One GetIn call collects the product references from every lodging at once, instead
            // of querying per consumed item.
            var produtos =
                _produtoServicoEmpresaRepositoryRead.GetIn(empresa => empresa.Id,
                    hospedagens.SelectMany(x => x.ItensConsumidosNoQuarto.Select(y => HelperObjectId.TryParseReferencia(y.ProdutoReferencia))));

            foreach (var hospedagemDto in hospedagens)
            {
                var listSetada = new List<ProdutosConsumidosQuartoDto>();
                foreach (var produtoConsumido in hospedagemDto.ItensConsumidosNoQuarto)
                {
                    // Code, description and price each come from the same lookup by parsed
                    // reference into the batch loaded above.
                    produtoConsumido.ProdutoCodigo = produtos.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(produtoConsumido.ProdutoReferencia))).ProdutoServico.CodigoInterno;
                    produtoConsumido.ProdutoDescricao = produtos.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(produtoConsumido.ProdutoReferencia))).ProdutoServico.Descricao;
                    produtoConsumido.PrecoUnitario = produtos.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(produtoConsumido.ProdutoReferencia))).Preco.PrecoVendaVigente;
                    listSetada.Add(produtoConsumido);
                }

                // The list is rebuilt from the same mutated objects, so callers still holding the
                // old items see the new values too.
                hospedagemDto.ItensConsumidosNoQuarto = listSetada;
            }

            return hospedagens;
        }

        /// <summary>
        /// Only items in situation NOVO for idEmpresa are read; with no account numbers the room
        /// number is the single key, otherwise each comanda is queried in turn and results are
        /// appended in input order.
        /// </summary>
        public async Task<IEnumerable<ItemMesaContaDto>> ObterItensMesaConta(long numeroQuarto, IEnumerable<int> numeroConta, string idEmpresa)
        {
            var listaItens = new List<ItemMesaConta>(); ; 

            if (!numeroConta.Any())
            {
                var itensHospedagem = await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorSituacao(ItemMesaContaSpecification.PorNumeroMesaConta(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), numeroQuarto), SituacaoMesaConta.NOVO));
                listaItens.AddRange(itensHospedagem);
            }
            else
            {
                foreach (var conta in numeroConta)
                {
                    var itensHospedagem = await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorSituacao(ItemMesaContaSpecification.PorNumeroMesaConta(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), conta), SituacaoMesaConta.NOVO));
                    listaItens.AddRange(itensHospedagem);
                }
            }

            // Domain items are projected to ItemMesaContaDto through the restaurant projection,
            // and an empty result gives an empty collection.
            return RestauranteProjection.ProjectedAsCollectionDto(listaItens);
        }
    }
}
