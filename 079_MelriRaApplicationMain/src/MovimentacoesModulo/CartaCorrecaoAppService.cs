/*
 * Manages correction letters tied to a movement: it creates them with a per-movement sequence
 * number, updates their text and active flag, transmits them through the domain service, searches
 * them and returns their XML by access key. Adicionar first calls ObterSequencia, which reads the
 * active letters already stored, and only then projects and saves the new entity. Reads go through
 * the read repositories, and writes go through the write repository once the entity has changed.
 * Update and transmit both load the entity by its id string and save the changed instance before
 * projecting it back to a DTO.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.EmitenteProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.PaginaProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class CartaCorrecaoAppService : ICartaCorrecaoAppService
    {
        private readonly IRepositoryRead<CartaCorrecao> _cartaCorrecaoRepositoryRead;
        private readonly IRepositoryBaseWrite<CartaCorrecao> _cartaCorrecaoRepositoryWrite;
        private readonly ICartaCorrecaoService _cartaCorrecaoService;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public CartaCorrecaoAppService(IRepositoryRead<CartaCorrecao> cartaCorrecaoRepositoryRead,
                                        IRepositoryBaseWrite<CartaCorrecao> cartaCorrecaoRepositoryWrite,
                                        IPessoaRepositoryRead pessoaRepository,
                                        IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                        ICartaCorrecaoService cartaCorrecaoService)
        {
            _cartaCorrecaoRepositoryRead = cartaCorrecaoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _cartaCorrecaoRepositoryWrite = cartaCorrecaoRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepository;
            _cartaCorrecaoService = cartaCorrecaoService;
        }

        public async Task<CartaCorrecaoDto> Adicionar(CartaCorrecaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            #region Validations

            AssertionConcern.AssertArgumentNotNull(dto, "dto");
            // Only a new, unsaved DTO may be added; a DTO that already has an identity fails here.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), "dto");

            #endregion

            var cartaCorrecaoDto = dto;
            // The sequence is computed before anything is built, so a movement past its limit
            // throws before any entity is created or written.
            var id = await ObterSequencia(dto);

            // The company comes from the user's identity; ObjectId.Parse throws on a string that
            // is not a valid ObjectId, and the same holds for the movement reference below.
            var pessoa = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var movimentacao = _movimentacaoRepositoryRead.GetById(ObjectId.Parse(dto.MovimentacaoReferencia));

            cartaCorrecaoDto.Sequencia = id;

            // The company is passed only if it is an Emitente, otherwise null; the access key is
            // null whenever the conversion to DocumentoFiscalEletronico yields null.
            var cartaCorrecao =
                CartaCorrecaoProjection.Morfar(dto, usuarioIdentity.NomeUsuario, pessoa as Emitente,
                    movimentacao.To<DocumentoFiscalEletronico>()?.ChaveAcesso);

            _cartaCorrecaoRepositoryWrite.Add(cartaCorrecao);

            return await Task.Factory.StartNew(() => cartaCorrecao.ProjectedAsDto());
        }

        public async Task<CartaCorrecaoDto> Atualizar(CartaCorrecaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            #region Validations
            AssertionConcern.AssertArgumentNotNull(dto, "dto");
            // Updating requires a DTO that already has an identity, the reverse of Adicionar.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), "dto");
            #endregion

            var cartaCorrecao =
                _cartaCorrecaoRepositoryRead.GetById(ObjectId.Parse(dto.Id));

            // Only the description, the editing user's name and the active flag come from the DTO;
            // other fields keep their stored values.
            cartaCorrecao.Atualizar(dto.Descricao, usuarioIdentity.NomeUsuario, dto.Ativo);
            _cartaCorrecaoRepositoryWrite.Update(cartaCorrecao);

            return await Task.Factory.StartNew(() => cartaCorrecao.ProjectedAsDto());
        }

        public async Task<CartaCorrecaoDto> Transmitir(string id, IUsuarioIdentity usuarioIdentity)
        {
            var cartaCorrecao =
                _cartaCorrecaoRepositoryRead.GetById(ObjectId.Parse(id));

            // A letter that is already effective is returned as stored, with no new transmission
            // and no write.
            if (cartaCorrecao.Efetivada())
            {
                return cartaCorrecao.ProjectedAsDto();
            }

            // The service returns the entity to persist, and that returned instance is what gets
            // saved and projected.
            cartaCorrecao = _cartaCorrecaoService.Transmitir(usuarioIdentity, cartaCorrecao);
            _cartaCorrecaoRepositoryWrite.Update(cartaCorrecao);

            return await Task.Factory.StartNew(() => cartaCorrecao.ProjectedAsDto());
        }

        public async Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisaDto)
        {
            // Informacao is read as a TextoReferenciaDto; Referencia carries the movement id used
            // in the filter.
            var ativo = pesquisaDto.Informacao.To<TextoReferenciaDto>().Ativo;
            var texto = pesquisaDto.Informacao.To<TextoReferenciaDto>().Texto;
            var referencia = pesquisaDto.Informacao.To<TextoReferenciaDto>().Referencia;

            // Results are limited to the given active flag and movement, with the text as the
            // search term and page 1 requested.
            var p = await _cartaCorrecaoRepositoryRead.Find(CartaCorrecaoSpecification.AtivoPorMovimentacao(ativo, ObjectId.Parse(referencia)),
                texto,
                1);

            return p.ProjectedAsDto(p.Lista.ProjectedAsCollectionDto());
        }

        private async Task<int> ObterSequencia(CartaCorrecaoDto dto)
        {
            var p = await _cartaCorrecaoRepositoryRead.Find(EntitySpecification<CartaCorrecao>.Ativo(),
                string.Empty,
                1);

            // The filter by movement runs in memory over the page that Find returned.
            var listaPorMovimentacao = (from a in p.Lista
                                        where a.MovimentacaoReferencia.Equals(ObjectId.Parse(dto.MovimentacaoReferencia))
                                        select a).ToList();

            // Example: stored sequences 1, 2 and 3 give 4; a movement with no active letters gives
            // 1.
            var sequencia = (listaPorMovimentacao.Any()
                ? listaPorMovimentacao.Max(x => x.Sequencia)
                : 0) + 1;

            // If the highest stored sequence is 19, the computed value is 20 and this throws, so
            // the largest value returned is 19.
            if (sequencia > 19)
            {
                throw new Exception("O processo de Registro de Eventos recebe eventos em uma estrutura de lotes, que pode conter de 1 a 20 eventos");
            }

            return sequencia;
        }

        public async Task<string> ObterXmlCartaCorrecaoAsync(string chaveAcesso, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(
                () =>
                {
                    var emitente = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa)) as Emitente;
                    // If the company is not an Emitente, a null CpfCnpj is passed on; a null XML
                    // result becomes an empty string.
                    return new GeradorArquivos(emitente?.CpfCnpj).ObterXmlCartaCorrecao(chaveAcesso) ?? string.Empty;
                });
        }
    }
}
