/*
 * Purchase invoices are handled here on top of the shared movement base service. Add and update
 * first reject a duplicate invoice for the same number, series, sub-series and supplier, then hand
 * over to the base. Morfar turns a DTO into a purchase movement and, when the DTO already has an
 * id, merges it into the stored one. Other methods read stored movements and price history to
 * build sale-price history and price-formation views for a purchase's items. A history entry set
 * to Efetivado goes through EfetivarBase instead of the base history path.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MoreLinq;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas;
using MelriRa.Domain.Core;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.AgentesProdutosServicos;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class CompraAppService : MovimentacaoAppServiceBase, ICompraAppService
    {
        /// <summary>
        /// Supplies the active price-adjustment indices offered for sale-price formation.
        /// </summary>
        private readonly IAlteracaoPrecoAppService _alteracaoPrecoAppService;
        /// <summary>
        /// Supplies sale and cost price history for company products.
        /// </summary>
        private readonly IPrecoRepositoryRead _precoRepositoryRead;

        public CompraAppService(
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IAlteracaoPrecoAppService alteracaoPrecoAppService,
            IPrecoRepositoryRead precoRepositoryRead)
            : base(produtoServicoEmpresaRepositoryRead,
                   movimentacaoRepositoryRead,
                   movimentacaoRepositoryWrite,
                   sequenciaMovimentacaoRepositoryWrite)
        {
            _alteracaoPrecoAppService = alteracaoPrecoAppService;
            _precoRepositoryRead = precoRepositoryRead;
        }

        public override async Task<MovimentacaoDto> AdicionarAsync(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The duplicate check runs before the base call, so a duplicate throws before the base
            // add logic starts.
            VerificarNotaJaCadastrada(dto);

            return await base.AdicionarAsync(dto, usuarioIdentity);
        }

        public override async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            VerificarNotaJaCadastrada(dto);

            return await base.AtualizarAsync(dto, usuarioIdentity);
        }

        public void VerificarNotaJaCadastrada(MovimentacaoDto dto)
        {
            // The query takes number, series, sub-series, supplier id and the DTO's own id;
            // dto.Pessoa must be set, or reading its Id fails.
            var notasFiscaisCompraCadastrada = (MovimentacaoRepositoryRead as IRepositoryRead<Movimentacao>)
                                                    .Find(MovimentacaoSpecification.PorNotaCompraSituacaoNumeroSerieSubSerieFornecedor(
                                                        dto.Numero,
                                                        dto.Serie,
                                                        dto.SubSerie,
                                                        dto.Pessoa.Id,
                                                        dto.Id));
            if (HelperObject.IsNotNull(notasFiscaisCompraCadastrada))
                if (notasFiscaisCompraCadastrada.Any())
                {
                    // Only the last match decides. If it is EfetivadoECancelado the number may be
                    // reused and the method returns quietly; any other situation raises the event
                    // and then throws.
                    if (notasFiscaisCompraCadastrada.LastOrDefault().Situacao.Codigo == (short)SituacaoMovimentacao.EfetivadoECancelado)
                        return;

                    // The last match is cast to NotaFiscalCompra, so the event needs that concrete
                    // type.
                    DomainEvent.Raise(new NotaFiscalCompraJaCadastradaEvent((NotaFiscalCompra)notasFiscaisCompraCadastrada.LastOrDefault()));
                    throw new Exception(String.Format("Atenção! Nota fiscal já cadastrada com situação {0}!", notasFiscaisCompraCadastrada.LastOrDefault().Situacao.Descricao));
                }
        }

        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaMovimentacao(MovimentacaoBaseDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // dto.Id must be a valid ObjectId string, since ObjectId.Parse throws FormatException
            // otherwise.
            var movimentacao = (MovimentacaoRepositoryRead as IRepositoryRead<Movimentacao>).GetById(ObjectId.Parse(dto.Id));
            // Company products are looked up by the product reference of every item in the stored
            // movement; a null lookup result becomes an empty collection.
            return ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(
                ProdutoServicoEmpresaRepositoryRead.GetInProdutoServico(p => p.Id, movimentacao.Itens.Select(x => x.ProdutoServico.ProdutoServicoReferencia), usuarioIdentity).ToListEmptyWhenNull()
                );
        }

        public IEnumerable<ItemPrecoVendaDto> ObterPrecoVendaHistorico(IEnumerable<string> produtoServicoEmpresaReferencias, IUsuarioIdentity usuarioIdentity)
        {
            // Each incoming reference string is parsed with TryParseReferencia before the
            // company-scoped lookup.
            var produtoServicoEmpresas = ((IRepositoryEmpresaRead<ProdutoServicoEmpresa>)ProdutoServicoEmpresaRepositoryRead).GetIn(x => x.Id, produtoServicoEmpresaReferencias.Select(x => HelperObjectId.TryParseReferencia(x)), usuarioIdentity).ToListEmptyWhenNull();

            var precoVendaHistoricoDtos = new List<ItemPrecoVendaDto>();
            foreach (var produtoServicoEmpresaTira in produtoServicoEmpresas)
            {
                // History is sorted by Id descending, so the first entry is the one with the
                // latest ObjectId, which starts with its creation time.
                var precoDtos = _precoRepositoryRead.ObterPrecoHistorico<ItemPrecoVenda>(produtoServicoEmpresaTira.PrecoReferencia).ToListEmptyWhenNull().OrderByDescending(x => x.Id);
                // Each company product adds one entry holding the date and price of that latest
                // record, keyed by the product's id as a string.
                precoVendaHistoricoDtos.Add(new ItemPrecoVendaDto() { Data = precoDtos.FirstOrDefault().Data, Preco = precoDtos.FirstOrDefault().Preco, ProdutoServicoEmpresaReferencia = produtoServicoEmpresaTira.Id.ToStringEmptyWhenDefault() });

            }
            return precoVendaHistoricoDtos;
        }

        protected override Movimentacao Morfar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The DTO is always morphed first; its result is either returned directly or merged.
            var movimentacao = NotaFiscalCompraProjection.MorfarNotaFiscalCompra(dto, usuarioIdentity.NomeUsuario);

            // A DTO without an id is a new invoice, so the morphed movement is used as is.
            if (dto.IsTransient())
                return movimentacao;

            var movimentacaoPersistida = (MovimentacaoRepositoryRead as IRepositoryRead<Movimentacao>)
               .GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            // If the id points to nothing stored, the morphed movement is returned as if new.
            if (HelperObject.IsNull(movimentacaoPersistida))
                return movimentacao;

            // The stored aggregate takes the morphed values and the user name, keeping its
            // persisted identity.
            return movimentacaoPersistida.Atualizar(movimentacao, usuarioIdentity.NomeUsuario);
        }

        public override MovimentacaoDto AdicionarHistoricoSync(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(historicoDto, "historicoDto");
            // The movement reference must be a non-empty string.
            AssertionConcern.AssertArgumentLength(historicoDto.MovimentacaoReferencia, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "HistoricoDto", GetType().Name));

            // Efetivado is routed to EfetivarBase with the reference; every other situation uses
            // the base history handling.
            if (historicoDto.SituacaoMovimentacao.Codigo == (short)SituacaoMovimentacao.Efetivado)
                return EfetivarBase(historicoDto.MovimentacaoReferencia, usuarioIdentity);

            else return base.AdicionarHistoricoSync(historicoDto, usuarioIdentity);
        }

        public async Task<FormacaoPrecovendaDto> ObterItensFormacaoPrecoVendaAsync(string idMovimentacao, IUsuarioIdentity usuarioIdentity)
        {

            // Fetches up to 1000 active price adjustments of every filter type with empty search
            // text; items that are not AlteracaoPrecoDto become null through the as cast.
            var alteracaoPrecoDtos = (await _alteracaoPrecoAppService.PesquisarAtivos(String.Empty,
                (short)TipoFiltroAlteracaoPreco.Todos.Codigo, 1000))
                    .Lista.Select(x => (x as AlteracaoPrecoDto)).ToList();

            // The id is parsed with TryParseReferencia before the movement is loaded.
            var movimentacao = (MovimentacaoRepositoryRead as IRepositoryRead<Movimentacao>)
                                        .GetById(HelperObjectId.TryParseReferencia(idMovimentacao));

            // Loads the company products referenced by the movement's items, so each item can be
            // matched below.
            var produtosServicoEmpresa = ObterProdutosServicosReferenciadosNosItens(movimentacao, usuarioIdentity);

            // The header copies identity, supplier, number, inclusion time and total from the
            // movement and carries the full list of indices.
            var formacaoPrecoVendaDto = new FormacaoPrecovendaDto()
            {
                Id = movimentacao.Id.ToStringEmptyWhenDefault(),
                Pessoa = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(movimentacao.Pessoa),
                Numero = movimentacao.Numero,
                DataHora = movimentacao.DataInclusao,
                Total = movimentacao.Total,
                FormacaoPrecoVendaItens = new List<FormacaoPrecoVendaItemDto>(),
                ListaIndiceCalculoPrecoDeVendas = alteracaoPrecoDtos
            };

            List<FormacaoPrecoVendaItemDto> itensFormacaoPrecoVenda = new List<FormacaoPrecoVendaItemDto>();

            foreach (var itemMovimentacao in movimentacao.Itens)
            {
                // Items are matched to company products by ProdutoServicoReferencia; if several
                // products share a reference, the first one wins.
                var produtoServicoEmpresa = produtosServicoEmpresa.FirstOrDefault(p => p.ProdutoServicoReferencia == itemMovimentacao.ProdutoServico.ProdutoServicoReferencia);

                var formacaoPrecoVendaItem = new FormacaoPrecoVendaItemDto
                {
                    Id = itemMovimentacao.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault(),
                    Preco = produtoServicoEmpresa.To<IProdutoServicoEmpresa>().Preco.ProjectedAsDto(),
                    Quantidade = itemMovimentacao.Quantidade,
                    ProdutoServicoEmpresa = ProdutoServicoEmpresaProjection.ProjectedAsDto(produtoServicoEmpresa),
                    IndicesCalculoPrecoDeVenda = new List<AlteracaoPrecoDto>(alteracaoPrecoDtos),
                    HistoricoPrecoCusto = _precoRepositoryRead.ObterPrecoHistorico<ItemPrecoCusto>(ObjectId.Parse(produtoServicoEmpresa.Preco.Id.ToStringOrEmpty())).OrderByDescending(x => x.Data).ProjectedAsCollectionDto()
                };


                // The product's chosen calculation is found by comparing ids as strings; with no
                // match an AlteracaoPrecoDtoNull is set, so CalculoPrecoVenda is never null.
                formacaoPrecoVendaItem.ProdutoServicoEmpresa.CalculoPrecoVenda = alteracaoPrecoDtos.FirstOrDefault(x => x.Id.Equals(produtoServicoEmpresa.CalculoPrecoVendaReferencia.ToString())) ?? new AlteracaoPrecoDtoNull();
                itensFormacaoPrecoVenda.Add(formacaoPrecoVendaItem);
            }
            // The built item list replaces the empty list set in the initializer.
            formacaoPrecoVendaDto.FormacaoPrecoVendaItens = itensFormacaoPrecoVenda;

            return formacaoPrecoVendaDto;
        }
    }
}
