/*
 * Serves a read-only JSON HTTP API through Nancy routes registered in the constructor. The routes
 * list issuers, fetch one issuer by id, and return an issuer's menus. Issuer records are fetched
 * from the person repository and flattened by Project into site DTOs. Images are sent as Base64
 * text. Menus are built by Cardapios from the menu repository, with their items and add-ons, and
 * are sorted by their order values. A Before hook logs every request before its route runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using Nancy;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Servidor.Infra.Services
{
    public class CardapioOnlineService : NancyModule
    {
        #region Construtores

        /// <summary>
        /// Read-only repositories injected by Nancy's container; the route lambdas close over them,
        /// so they must be assigned before any request arrives.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        private readonly ICardapioRepositoryRead _cardapioRepositoryRead;

        public CardapioOnlineService(IPessoaRepositoryRead pessoaRepositoryRead,
            ICardapioRepositoryRead cardapioRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _cardapioRepositoryRead = cardapioRepositoryRead;

            Get("/", args => Response.AsJson("ZenriZo Tecnologia"));

            Get("/api/v1/emitentes", args => Response.AsJson(Emitentes()));

            // The codigo segment goes straight to Emitente, which parses it as a MongoDB ObjectId;
            // an id that is not 24 hex digits makes ObjectId.Parse throw.
            Get("/api/v1/emitentes/{codigo}", args => Response.AsJson(Emitente((string)args.codigo)));

            Get("/api/v1/cardapios/{emitente}",
                args =>
                {
                    try
                    {
                        // args is a dynamic dictionary, so ToString turns the captured segment
                        // into a plain string before Cardapios is called.
                        string idEmitente = args.emitente.ToString();

                        return Response.AsJson(Cardapios(idEmitente));
                    }
                    catch (Exception)
                    {
                        // Any exception while building menus becomes a JSON empty string rather
                        // than an error response. That includes Convert.ToBase64String receiving a
                        // null menu image.
                        return Response.AsJson(string.Empty);
                    }
                });

            // Runs before route matching and writes the local time and path to the console.
            Before += ctx =>
            {
                Console.WriteLine("{0} {1}", DateTime.Now, ctx.Request.Path);
                // Returning null tells Nancy to go on to the route handler; returning a response
                // here would skip it.
                return null;
            };
        }

        #endregion Construtores

        #region Métodos

        private IList<EmitenteSiteDto> Emitentes()
        {
            // Only persons matching the issuer specification are projected, one DTO per match.
            return _pessoaRepositoryRead
                .Find(PessoaSpecifications.PorEmitente())
                .Select(Project)
                .ToList();
        }

        private EmitenteSiteDto Emitente(string idEmitente)
        {
            // GetById may give null for an unknown id; Project then returns null, which is
            // serialized as the response.
            Pessoa pessoa = _pessoaRepositoryRead.GetById(ObjectId.Parse(idEmitente));

            return Project(pessoa);
        }

        private EmitenteSiteDto Project(Pessoa emitente)
        {
            if (emitente == null)
                return null;

            // Each optional contact (phone, email, Twitter, Facebook, site) and the logo fall back
            // to an empty string when missing, so the JSON always carries every field.
            var emitenteDto = new EmitenteSiteDto
            {
                Id = emitente.Id.ToString(),
                Nome = emitente.Nome,
                Fantasia = emitente.To<Juridica>().NomeFantasia,
                Endereco = emitente.ObterEndereco(),
                Telefone = emitente.Carteira.TelefonePrincipal != null ? emitente.Carteira.TelefonePrincipal.Numero : string.Empty,
                Email = emitente.Carteira.EmailPrincipal != null ? emitente.Carteira.EmailPrincipal.Endereco : string.Empty,
                Cnpj = emitente.CpfCnpjFormatado,
                Twitter = emitente.Carteira.Twitter != null ? emitente.Carteira?.Twitter?.Endereco : string.Empty,
                Facebook = emitente.Carteira.Facebook != null ? emitente.Carteira?.Facebook?.Endereco : string.Empty,
                Site = emitente.Carteira.Site != null ? emitente.Carteira?.Site?.Endereco : string.Empty,
                Logo = emitente.Imagem != null ? Convert.ToBase64String(emitente.Imagem) : string.Empty,
                Sobre = emitente.Observacao.ToStringEmptyWhenNull()
            };
            return emitenteDto;
        }

        private List<CardapioSiteDto> Cardapios(string idEmitente)
        {
            var cardapios = new List<CardapioSiteDto>();
            // ToList materializes the query once, before the loop builds the DTOs.
            var cardapiosRepo = _cardapioRepositoryRead.ObterParaSite(idEmitente).ToList();

            foreach (Cardapio cardapio in cardapiosRepo)
            {
                var cardapioDto = new CardapioSiteDto
                {
                    Id = cardapio.Id.ToString(),
                    IdEmitente = idEmitente,
                    Imagem = Convert.ToBase64String(cardapio.Imagem),
                    Descricao = cardapio.Descricao,
                    Ordem = cardapio.ObterOrdem()
                };

                // Each item's price is the current sale price times the item quantity, passed
                // through the two-decimal rounding helper. For example, 7.50 with quantity 3 gives
                // 22.50. Add-on prices are passed unscaled. Items are sorted by Ordem.
                var itensCardapio = cardapio.ItensCardapio
                    .Select(itemCardapio => new ItemCardapioSiteDto(itemCardapio.ProdutoServicoEmpresa.ProdutoServico.CodigoInterno,
                        itemCardapio.DescricaoTela,
                        itemCardapio.ProdutoServicoEmpresa.ProdutoServico.Caracteristica.ToStringEmptyWhenNull(),
                        (itemCardapio.ProdutoServicoEmpresa.Preco.PrecoVendaVigente * itemCardapio.Quantidade).ArredondarParaDuasCasasDecimais(),
                        itemCardapio.ProdutoServicoEmpresa.ProdutoServico.To<Produto>().Imagem == null ? string.Empty : Convert.ToBase64String(itemCardapio.ProdutoServicoEmpresa.ProdutoServico.To<Produto>().Imagem),
                        itemCardapio.Ordem,
                        itemCardapio.Adicionais
                            .Select(adicional => new AdicionalSiteDto(adicional.DescricaoTela,
                                adicional.ProdutoServicoEmpresa.Preco.PrecoVendaVigente))
                    )).OrderBy(i => i.Ordem)
                    .ToListEmptyWhenNull();

                cardapioDto.Itens.AddRange(itensCardapio);

                cardapios.Add(cardapioDto);
            }

            // Menus are sorted by the Ordem value from ObterOrdem; OrderBy keeps the repository
            // order for equal values.
            return cardapios.OrderBy(c => c.Ordem).ToListEmptyWhenNull();
        }

        #endregion Métodos
    }
}
