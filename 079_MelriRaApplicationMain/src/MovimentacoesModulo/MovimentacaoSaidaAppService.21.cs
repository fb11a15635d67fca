/*
 * Builds an unsaved copy of an existing exit movement, optionally converting a sales quote or DAV
 * into a DAV or DAV-OS, and returns it as a DTO for the caller to edit and save. The stored
 * movement is loaded and either duplicated or transformed by the domain, then projected. The
 * person is refreshed from its repository, and each item is checked against company stock, rebuilt
 * and recalculated. Items that fail the stock check are left out and listed in Texto. References
 * to the source, default object and NFS-e parameters are then filled from configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Objetos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using EU = MelriRa.Application.Core.Utils.MovimentacoesDto;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        public async virtual Task<MovimentacaoBaseDto> DuplicarMovimentacao(string idMovimentacao, TipoMovimentacao tipoMovimentacaoDestino, IUsuarioIdentity usuarioIdentity)
        {
            MovimentacaoDto dtoAtualizado;

            // ObjectId.Parse throws if idMovimentacao is not a valid ObjectId string, so a
            // malformed id fails here before anything is built.
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(idMovimentacao));

            Movimentacao movimentacaoNova;

            // Since && binds tighter than ||, this matches a quote going to DAV or DAV-OS, or a
            // DAV going to DAV-OS; every other pair, including DAV to DAV, takes the plain
            // Duplicar path.
            if (movimentacao.Tipo == TipoMovimentacao.OrcamentoVenda && (tipoMovimentacaoDestino == TipoMovimentacao.Davendas || tipoMovimentacaoDestino == TipoMovimentacao.DAVOS) || movimentacao.Tipo == TipoMovimentacao.Davendas && tipoMovimentacaoDestino == TipoMovimentacao.DAVOS)
            {
                movimentacaoNova = movimentacao.TransformarEmDavOuDavOs(usuarioIdentity.NomeUsuario);
            }
            else
            {
                movimentacaoNova = movimentacao.Duplicar(usuarioIdentity.NomeUsuario);
            }

            dtoAtualizado = MovimentacaoProjection.ProjectedAsDto(movimentacaoNova);

            #region Pessoa Duplicação

            // The selected address is kept aside because reprojecting the person from the
            // repository would replace it with the stored person's data.
            var pessoaDto = dtoAtualizado.Pessoa;

            var endereco = pessoaDto.EnderecoSelecionado;

            var pessoasEntity = _pessoaRepositoryRead.GetById(dtoAtualizado.Pessoa.Id.TryParseReferencia());

            dtoAtualizado.Pessoa = PessoaProjection.ProjectedAsDto(pessoasEntity);

            dtoAtualizado.Pessoa.EnderecoSelecionado = endereco;

            #endregion

            #region Itens Duplicação

            // Only non-cancelled items contribute references, and Distinct keeps one lookup per
            // product, so several items of the same product share one query result.
            var referencias = movimentacao.Itens.Where(a => !a.Cancelado).Select(i => i.ProdutoServico.ProdutoServicoReferencia)
            .Distinct();

            // ToListEmptyWhenNull gives an empty list when the query returns null, so the
            // FirstOrDefault lookups below find nothing rather than failing on the list.
            var produtoServicoEmpresa =
                _produtoServicoEmpresaRepositoryRead.GetIn(x => x.ProdutoServicoReferencia, referencias)
                .ToListEmptyWhenNull();

            // The configuration is read once and reused by the stock rules, the base field
            // filling, the default object and the NFS-e block.
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            var itens = new List<ItemDto>();

            // This loop runs over every item, cancelled ones included; an item whose reference was
            // not found gets null and skips the stock check.
            foreach (var item in movimentacao.Itens)
            {
                var produtoServicoEmpresaEncontrado =
                    produtoServicoEmpresa.FirstOrDefault(x => x.ProdutoServicoReferencia == item.ProdutoServico.ProdutoServicoReferencia);

                var produtoEmpresa = produtoServicoEmpresaEncontrado as ProdutoEmpresa;

                // The stock check runs only for company products, only when the configuration
                // forbids negative stock for the source type, and never when the copy is a quote.
                if (produtoEmpresa != null && !configuracao.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(movimentacao.Tipo) && tipoMovimentacaoDestino != TipoMovimentacao.OrcamentoVenda)
                {
                    try
                    {
                        // The stock for this item comes from its plain quantity when the company
                        // stock is normal or the movement stock is not exactly
                        // EstoqueBaseMovimentacao; otherwise it is built from that stock's
                        // itemized entries.
                        var itemProduto = item as IItemProduto;

                        // Usar esse cálculo aqui pois, se o estoque da empresa for outro, o campo de estoque da movimentação pode estar com outro saldo.
                        var estoque = produtoEmpresa.Estoque.IsNormal || !HelperObject.IsExactlyObject<EstoqueBaseMovimentacao>(itemProduto.EstoqueMovimentacao)
                            ? produtoEmpresa.Estoque.Criar(itemProduto.EstoqueMovimentacao.Quantidade)
                            : produtoEmpresa.Estoque.Criar(HelperObject.To<EstoqueBaseMovimentacao>(itemProduto.EstoqueMovimentacao).Itens);

                        // Other items of the same company product, matched on the company product
                        // id and told apart by Numero, are collected so TemEstoque sees the whole
                        // demand of the movement, not only this line.
                        var estoquesMovimentacao = movimentacao.Itens
                            .OfType<IItemProduto>()
                            .Where(i => i.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresaEncontrado.Id) && i.Numero != item.Numero)
                            .Select(i => produtoEmpresa.Estoque.IsNormal ? produtoEmpresa.Estoque.Criar(i.EstoqueMovimentacao.Quantidade) : produtoEmpresa.Estoque.Criar(HelperObject.To<EstoqueBaseMovimentacao>(i.EstoqueMovimentacao).Itens))
                            .ToListEmptyWhenNull();

                        // The quote flag passed here is always false on this path, because a quote
                        // source is not excluded while a quote destination is.
                        produtoEmpresa.TemEstoque(estoque, estoquesMovimentacao, configuracao.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(movimentacao.Tipo), configuracao.Saida.MontarComposicaoAutomaticamente.Valor, movimentacao.Tipo == TipoMovimentacao.OrcamentoVenda);
                    }
                    catch (Exception ex)
                    {
                        // The header is written once, on the first failure; later failures are
                        // appended right after the previous entry.
                        if (string.IsNullOrEmpty(dtoAtualizado.Texto))
                        {
                            dtoAtualizado.Texto = "Produtos que não foram importados:\n";
                        }

                        dtoAtualizado.Texto += HelperString.RemoverCaracteresNaoImprimiveis(produtoServicoEmpresaEncontrado.ProdutoServico.Descricao) + " - " + ex.Message;
                        // continue drops the failed item from the copy, so the duplicate can have
                        // fewer items than the source.
                        continue;
                    }
                }

                ItemDto itemDto;

                // Typed-in items are projected as they stand, while catalogue items are rebuilt
                // through CriarItemMovimentacao from the current product data.
                if (HelperObject.Is<ItemDigitado>(item))
                {
                    itemDto = ItemProjection.ProjectedAsDto(item);
                }
                else
                {
                    itemDto = await CriarItemMovimentacao(ItemProjection.ProjectedAsDto(item), usuarioIdentity);
                }

                // Numero is copied back from the source item so the rebuilt item keeps its
                // original position, which the stock matching above also relies on.
                itemDto.Numero = item.Numero;

                // When a quote becomes a DAV or DAV-OS, each company product item is checked again
                // with VerificarEstoqueItem on the rebuilt DTO.
                if (HelperObject.Is<ProdutoEmpresa>(produtoServicoEmpresaEncontrado) && movimentacao.Tipo == TipoMovimentacao.OrcamentoVenda)
                {
                    if (tipoMovimentacaoDestino == TipoMovimentacao.Davendas || tipoMovimentacaoDestino == TipoMovimentacao.DAVOS)
                    {
                        VerificarEstoqueItem(movimentacao, itemDto, produtoServicoEmpresaEncontrado as ProdutoEmpresa);
                    }
                }

                // Retained ICMS ST is recalculated only for documents that are not auxiliary,
                // using the item's own percentage as the own ICMS rate.
                if (!dtoAtualizado.IsDocumentoAuxiliar)
                {
                    CalcularIcmsStRetido(itemDto, percentualIcmsProprio: itemDto.Percentual);
                }

                itens.Add(itemDto);
            }

            #endregion

            #region Outros

            dtoAtualizado.LimparObservacaoDavOs();

            dtoAtualizado.PreencherDataPrevisao();

            // Clearing the id makes the copy a new movement, so saving it does not overwrite the
            // source.
            dtoAtualizado.LimparId();

            dtoAtualizado.Duplicando = true;

            // The item list is assigned only after the loop, replacing the projected items with
            // the checked and rebuilt ones.
            dtoAtualizado.Itens = itens;

            // A quote turned into a DAV or DAV-OS links back to the quote through one reference
            // entry and a note with its number; a null municipality is stored as an empty string.
            if (movimentacao.Tipo == TipoMovimentacao.OrcamentoVenda && (tipoMovimentacaoDestino == TipoMovimentacao.Davendas || tipoMovimentacaoDestino == TipoMovimentacao.DAVOS))
            {
                var list = new List<MovimentacaoReferenciadaDto>
                {
                        new MovimentacaoReferenciadaDto
                        {
                        Numero = movimentacao.Numero,
                        DataHoraEmissao = movimentacao.DataHoraEmissao,
                        NomePessoa = HelperString.RemoverCaracteresNaoImprimiveis(movimentacao.Pessoa.Nome),
                        MunicipioPessoa = (movimentacao.Pessoa.EnderecoPrincipal.Municipio == null ? null : HelperString.RemoverCaracteresNaoImprimiveis(movimentacao.Pessoa.EnderecoPrincipal.Municipio.Nome)) ?? string.Empty,
                        BairroPessoa = HelperString.RemoverCaracteresNaoImprimiveis(movimentacao.Pessoa.EnderecoPrincipal.Bairro),
                        MovimentacaoReferencia = movimentacao.Id.ToString(),
                        Tipo = movimentacao.Tipo,
                        Total = movimentacao.Total
                        }
                };

                dtoAtualizado.MovimentacoesReferenciadas = list;

                dtoAtualizado.ObservacaoDocumentoImportado = $"Orçamento: {movimentacao.Numero};";
            }
            else
            {
                // Other copies keep the source's references only when the source implements
                // IMovimentacaoEfetivacao; otherwise they start with an empty list.
                dtoAtualizado.MovimentacoesReferenciadas = !HelperObject.Is<IMovimentacaoEfetivacao>(movimentacao) ? new List<MovimentacaoReferenciadaDto>() : HelperObject.To<IMovimentacaoEfetivacao>(movimentacao)?.MovimentacoesReferenciadas?.ProjectedAsCollectionDto();
            }

            // Base fields are filled from the configuration and from the new domain movement,
            // after items and references are in place.
            PreencherCamposBaseDto(configuracao, dtoAtualizado, movimentacaoNova);

            // A DAV-OS made from a quote with no objects gets the configured default object, but
            // only when one is configured and the DTO is transient.
            if (movimentacao.Tipo == TipoMovimentacao.OrcamentoVenda && tipoMovimentacaoDestino == TipoMovimentacao.DAVOS && !dtoAtualizado.Objetos.Any() && dtoAtualizado.IsTransient() && !configuracao.Saida.ObjetoPadrao.ReferenciaObjectId.IsDefaultOrEmpty())
            {
                var objeto = _objetoRepositoryRead.GetById(configuracao.Saida.ObjetoPadrao.ReferenciaObjectId);

                dtoAtualizado.Objetos = new List<MovimentacaoObjetoDto>
                {
                    new MovimentacaoObjetoDto { Objeto = ObjetoProjection.ProjectedAsDto(objeto) }
                };
            }

            // NFS-e standard and multi-service flags are copied from the server configuration only
            // when transmission is enabled and parameters are present.
            if (dtoAtualizado.Tipo == TipoMovimentacao.NFSe && configuracao.Saida.TransmitirNotaFiscalServico.Valor)
            {
                var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

                if (HelperObject.IsNotNull(configuracaoServidor.NFe.ParametrosNfse))
                {
                    dtoAtualizado.PadraoNfse = configuracaoServidor.NFe.ParametrosNfse.PadraoNfse;
                    dtoAtualizado.PermiteMultiplosServicos = configuracaoServidor.NFe.ParametrosNfse.PermiteMultiplosServicos;
                }
            }

            // StartNew only wraps the already built DTO in a task; no further work happens on that
            // thread.
            var dav = await Task.Factory.StartNew(() => dtoAtualizado);
            #endregion

            return dav;
        }
    }
}
