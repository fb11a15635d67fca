/*
 * Merges previously issued outbound movements into the outbound movement being edited, as one
 * import step that ends by persisting both sides. The chosen movements are loaded and optionally
 * checked against stock balances. They receive the edited document's header values and an
 * "Importado" history entry, and are written back through the write repository. Their
 * non-cancelled items are either added into matching lines of the edited document or appended as
 * new lines, while their totals are summed into its header. The result is projected into a fresh
 * DTO, completed with base fields and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MoreLinq;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.OperacoesFiscais.CFOPAgg;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Web.Base;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transportes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Canais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Tecnicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.UsuariosAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ItensAnimais;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.EntradasSaidasProducao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Pessoas;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        /// <summary>
        /// Imports the movements whose ids are in idsMovimentacoes into dtoOrigem and returns the
        /// rebuilt DTO. Ids already listed in dtoOrigem.MovimentacoesReferenciadas are skipped, so
        /// repeating an import does not count the same movement twice. Side effects happen per
        /// movement inside the loop: each imported movement is updated in the repository before the
        /// returned DTO is built. An exception thrown midway can therefore leave earlier movements
        /// already updated.
        /// </summary>
        public async Task<MovimentacaoDto> AtualizarDocumentosReferenciados(UsuarioIdentity usuarioIdentity, MovimentacaoDto dtoOrigem, string[] idsMovimentacoes)
        {
            var configuracaoAtual = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

            // New lists are built from dtoOrigem before AtualizarDto runs, so the Add calls below
            // never touch dtoOrigem's own collections. The ItemDto objects themselves are shared,
            // so merging quantities into an existing line changes that same object.
            var docsFiscaisReferenciados = new List<DocumentoFiscalReferenciadoDto>(dtoOrigem.DocumentosFiscaisReferenciados);
            var movimentacoesReferenciadas = new List<MovimentacaoReferenciadaDto>(dtoOrigem.MovimentacoesReferenciadas);
            var itens = new List<ItemDto>(dtoOrigem.Itens);

            var dtoAtualizado = await AtualizarDto(usuarioIdentity, dtoOrigem) as MovimentacaoDto;

            // Except is a set operation, so it drops both already-referenced ids and duplicates.
            // For example, ids [a, b, b, c] with a already referenced become [b, c].
            idsMovimentacoes = idsMovimentacoes.Except(dtoOrigem.MovimentacoesReferenciadas.Select(x => x.MovimentacaoReferencia)).ToArray();

            // ObjectId.Parse throws on any id that is not a valid ObjectId string, so a malformed
            // id aborts the import before anything is changed.
            var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, idsMovimentacoes.Select(ObjectId.Parse));

            // Stock is validated only when the company's configuration enables validation at
            // invoicing. Only items that implement IItemDocumentoAuxiliarProduto are checked. No
            // partial-import items are passed.
            if (configuracaoAtual.Saida.ValidarEstoqueAoFaturar.Valor)
            {
                var produtos = movimentacoes.SelectMany(movimentacao => movimentacao.Itens.OfType<IItemDocumentoAuxiliarProduto>()).ToListEmptyWhenNull();

                _validacaoEstoqueAppService.ValidarQuantidadeSaldoEstoque(produtos, usuarioIdentity.NomeUsuario,
                    usuarioIdentity.IdEmpresa, Enumerable.Empty<ItemImportacaoParcial>());
            }

            // The product/service and federal tax records for all imported items are fetched once
            // here, in two bulk queries. The item loop below then looks them up in memory instead
            // of querying per item.
            var idsProdutoServicoEmpresa = movimentacoes.SelectMany(m => m.Itens).Where(a => !a.Cancelado).Select(i => i.ProdutoServico.ProdutoServicoReferencia).Distinct();

            var produtoServicoEmpresaList = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.ProdutoServicoReferencia, idsProdutoServicoEmpresa, usuarioIdentity);

            var idsTributacaoFederalReferencia = produtoServicoEmpresaList.Select(x => x.TributacaoFederalReferencia);

            var tributacaoFederalList = _tributacaoFederalRepositoryRead.GetIn(x => x.Id, idsTributacaoFederalReferencia);

            foreach (var movimentacao in movimentacoes)
            {
                // The imported movement's person is adopted only while the edited document has no
                // real customer, either the null object or the reserved consumer. Once a real
                // person is set, later movements do not replace it.
                if (dtoAtualizado.Pessoa.Is<PessoaDtoNull>() || dtoAtualizado.Pessoa.ConsumidorReservadoSistema)
                {
                    dtoAtualizado.Pessoa = movimentacao.Pessoa.ProjectedPessoaHistoricoAsDto();
                }

                // These calls push the edited document's header choices onto each imported
                // movement, so the saved originals match the document that absorbed them. The
                // interfaces used are indicator, seller, technician, price table, transport,
                // observation and freight.
                movimentacao.ToDo<IMovimentacaoIndicadorOperacaoConsumidorFinal>(_ => _.IndicadorOperacao = dtoAtualizado.IndicadorOperacao.Morfar());
                movimentacao.ToDo<IMovimentacaoIndicadorPresencaComprador>(_ => _.IndicadorPresencaComprador = dtoAtualizado.IndicadorPresencaComprador.Morfar());
                movimentacao.ToDo<IMovimentacaoVendedor>(_ => _.VendedorMovimentacao = dtoAtualizado.VendedorMovimentacao.Morfar());
                movimentacao.ToDo<IMovimentacaoTecnico>(_ => _.TecnicoResponsavel = dtoAtualizado.TecnicoResponsavel.Morfar());
                movimentacao.ToDo<IMovimentacaoTabelaPreco>(_ => _.TabelaPrecoMovimentacao = dtoAtualizado.TabelaPrecoMovimentacao.Morfar());
                // A transport is created only when a transportadora with a positive Codigo is
                // selected. Its freight modality comes from the DTO's ModalidadeFrete code.
                movimentacao.ToDo<IMovimentacaoTranportadora>(_ => _.AdicionarTransporteIfCondition(() => dtoAtualizado.Transportadora != null && dtoAtualizado.Transportadora.Codigo > 0,
                        () => FluentFactory<TransporteFactory>.Init().SetarModalidadeFrete(ModalidadeFreteBase.ByCodigo(dtoAtualizado.ModalidadeFrete.Codigo)).SetarPessoa(dtoAtualizado.Transportadora.Morfar()).Criar()));
                movimentacao.ToDo<IMovimentacaoObservacao>(_ => _.Observacao = dtoAtualizado.Observacao);
                movimentacao.ToDo<DocumentoAuxiliar>(_ => _.TotalFrete = dtoAtualizado.TotalFrete);

                // Each imported movement is recorded as a reference. Name, municipality and
                // neighbourhood are cleaned of non-printable characters, and missing address parts
                // become empty strings. NumeroEcf is 0 unless the movement is a CupomFiscal.
                movimentacoesReferenciadas.Add(new MovimentacaoReferenciadaDto
                {
                    Numero = movimentacao.Numero,
                    DataHoraEmissao = movimentacao.DataHoraEmissao,
                    NomePessoa = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                    MunicipioPessoa = movimentacao.Pessoa.EnderecoPrincipal?.Municipio?.Nome?.RemoverCaracteresNaoImprimiveis() ?? string.Empty,
                    BairroPessoa = movimentacao.Pessoa.EnderecoPrincipal?.Bairro?.RemoverCaracteresNaoImprimiveis() ?? string.Empty,
                    MovimentacaoReferencia = movimentacao.Id.ToString(),
                    NumeroEcf = movimentacao.To<CupomFiscal>()?.NumeroSequencialEcf ?? 0,
                    Tipo = movimentacao.Tipo,
                    Total = movimentacao.Total
                });

                // The grouping runs over the whole reference list on every pass, including
                // references that came with dtoOrigem. It groups by type and ECF number and joins
                // the document numbers with "; ".
                var movimentacoesReferenciadaAgrupadas = movimentacoesReferenciadas
                    .GroupBy(g => new { g.Tipo, g.NumeroEcf })
                    .Select(x => new
                    {
                        x.Key.Tipo,
                        x.Key.NumeroEcf,
                        Documentos = string.Join("; ", x.Select(s => s.Numero))
                    })
                    .ToListEmptyWhenNull();

                foreach (var itemMovimentacaoReferenciada in movimentacoesReferenciadaAgrupadas)
                {
                    if (itemMovimentacaoReferenciada.Documentos.Any())
                    {
                        // A semicolon in Documentos means the group holds more than one document,
                        // which selects the plural type description. For example, numbers 10 and
                        // 11 with ECF 3 produce "<plural description>: 10; 11 ECF: 003; ".
                        var tipoMovimentacao = itemMovimentacaoReferenciada.Documentos.Contains(";")
                            ? ObterTipoMovimentacaoPlural(itemMovimentacaoReferenciada.Tipo)
                            : itemMovimentacaoReferenciada.Tipo.RetornarDescricao();

                        tipoMovimentacao += $": {itemMovimentacaoReferenciada.Documentos}";

                        if (itemMovimentacaoReferenciada.NumeroEcf > 0)
                        {
                            // The format 000 pads the ECF number to three digits, so 7 becomes
                            // 007. ECF text is added only when NumeroEcf is positive.
                            tipoMovimentacao += $" ECF: {itemMovimentacaoReferenciada.NumeroEcf:000}";
                        }

                        dtoAtualizado.ObservacaoDocumentoImportado = $"{tipoMovimentacao}; ";
                    }
                }

                // The header totals accumulate each imported movement's discount and other
                // expenses. Freight and insurance are added only from movements that are
                // DocumentoAuxiliar; any other movement contributes zero.
                dtoAtualizado.TotalDescontoAplicado += movimentacao.TotalDescontoAplicado;

                dtoAtualizado.TotalOutrasDespesas += movimentacao.TotalOutrasDespesasAplicado;

                dtoAtualizado.TotalFrete += movimentacao.To<DocumentoAuxiliar>()?.TotalFrete ?? decimal.Zero;

                dtoAtualizado.TotalSeguro += movimentacao.To<DocumentoAuxiliar>()?.TotalSeguro ?? decimal.Zero;

                foreach (var item in movimentacao.Itens.Where(x => !x.Cancelado))
                {
                    var produtoServicoEmpresa = produtoServicoEmpresaList.FirstOrDefault(x => x.ProdutoServicoReferencia == item.ProdutoServico.ProdutoServicoReferencia);

                    ItemDto itemExistente;

                    // Service items and product items are matched by different keys. A service
                    // line must agree on product, unit price, typed observation, technician and
                    // department. It must also agree on either the object or the animal. A product
                    // line must agree on product, unit price, observation, department and seller.
                    // Its object must also match, with a missing object on both sides counting as
                    // equal.
                    if (item is ItemDocumentoAuxiliarSaidaServico)
                    {
                        var itemServico = item.To<ItemDocumentoAuxiliarSaidaServico>();

                        itemExistente = itens.FirstOrDefault(x =>
                            itemServico.ProdutoServico.ProdutoServicoReferencia.Equals(ObjectId.Parse(x.ProdutoServico.Id)) &&
                            x.PrecoUnitario == itemServico.PrecoUnitario &&
                            x.ObservacaoDigitada == item.ObservacaoDigitada &&
                            x.TecnicoResponsavel.Id.TryParseReferencia().ToStringEmptyWhenDefault() == itemServico.TecnicoReferencia.ToStringEmptyWhenDefault() &&
                            x.DepartamentoReferencia.TryParseReferencia().ToStringEmptyWhenDefault() == item.To<IItemSaidaDepartamento>().DepartamentoReferencia.ToStringEmptyWhenDefault() &&
                            (x.MovimentacaoObjeto.Objeto.Id.TryParseReferencia().ToStringEmptyWhenDefault() == itemServico.To<ItemDocumentoAuxiliarSaidaServico>()?.Objeto?.Objeto?.Id.ToStringEmptyWhenDefault() ||
                            x.MovimentacaoAnimal.AnimalReferencia?.TryParseReferencia().ToStringEmptyWhenDefault() == itemServico.To<IItemDocumentoAuxiliarOrdemServico>()?.Animal?.AnimalReferencia?.TryParseReferencia().ToStringEmptyWhenDefault()));
                    }
                    else
                    {
                        itemExistente = itens.FirstOrDefault(x =>
                            item.ProdutoServico.ProdutoServicoReferencia.Equals(ObjectId.Parse(x.ProdutoServico.Id)) &&
                            x.PrecoUnitario == item.PrecoUnitario &&
                            x.ObservacaoDigitada == item.ObservacaoDigitada &&
                            x.DepartamentoReferencia.TryParseReferencia().ToStringEmptyWhenDefault() == item.To<IItemSaidaDepartamento>()?.DepartamentoReferencia.ToStringEmptyWhenDefault() &&
                            x.VendedorResponsavel.Id.TryParseReferencia().ToStringEmptyWhenDefault() == item.VendedorReferencia.ToStringEmptyWhenDefault() &&
                            (x.MovimentacaoObjeto?.Objeto?.Id.TryParseReferencia().ToStringEmptyWhenDefault() ?? string.Empty) == (item.To<ItemDocumentoAuxiliarSaidaProdutoObjeto>()?.Objeto?.Objeto?.Id.ToStringEmptyWhenDefault() ?? string.Empty));
                    }

                    var tributacaoFederal = tributacaoFederalList.FirstOrDefault(x => x.Id == produtoServicoEmpresa.TributacaoFederalReferencia);

                    // An incoming item is added into an existing line only when one matched and
                    // the item carries no special condition. Items that are not
                    // IItemDocumentoAuxiliarSaida count as having none. Any other case becomes a
                    // new line.
                    if (!itemExistente.IsNull() &&
                        (item.To<IItemDocumentoAuxiliarSaida>()?.CondicaoEspecial.IsNull() ?? true))
                    {
                        // Quantidade and QuantidadeInformada both increase by the incoming
                        // Quantidade, so merging 2 units into a line of 3 leaves 5 in both.
                        itemExistente.Quantidade += item.Quantidade;
                        itemExistente.QuantidadeInformada += item.Quantidade;
                        if (item is IItemProduto)
                        {
                            // For products, the line's current stock DTO is turned back into a
                            // stock movement. It is then combined with the incoming item's stock
                            // movement into one total and projected back.
                            // QuantidadeParaMontarComposicao is summed separately after the
                            // projection.
                            var estoqueAtual = itemExistente.Estoque.Morfar(decimal.Zero).ObterEstoqueMovimentacao();
                            var estoqueItem = item.To<IItemProduto>().EstoqueMovimentacao;
                            var saldoEstoqueTotal = estoqueItem.Criar(new List<EstoqueMovimentacao> { estoqueAtual, estoqueItem });
                            itemExistente.Estoque = EstoqueProjection.ProjectedAsDto(saldoEstoqueTotal);
                            itemExistente.Estoque.QuantidadeParaMontarComposicao = itemExistente.Estoque.QuantidadeParaMontarComposicao + item.To<IItemProduto>().EstoqueMovimentacao.QuantidadeParaMontarComposicao;
                        }
                        itemExistente.TotalLiquido += item.TotalLiquido;
                        itemExistente.Total += item.Total;
                        itemExistente.TotalBruto += item.TotalBruto;
                        itemExistente.ValorLimiteDesconto += item.ValorLimiteDesconto;
                        itemExistente.Frete += item.To<IItemDocumentoAuxiliar>()?.Frete ?? decimal.Zero;
                        // PIS and COFINS are filled from the product's federal taxation only while
                        // the line still holds the null-object DTO. Values already on the line are
                        // kept.
                        if (itemExistente.Pis.Is<PISCOFINSDtoNull>()) itemExistente.Pis = tributacaoFederal.TributacaoPisCofins.PISSaida.ProjectedAsDto();
                        if (itemExistente.Cofins.Is<PISCOFINSDtoNull>()) itemExistente.Cofins = tributacaoFederal.TributacaoPisCofins.COFINSSaida.ProjectedAsDto();
                        // When the NF-e purpose code is 4, the line takes the operação fiscal of
                        // the incoming item, provided the item is a documento auxiliar item.
                        if (dtoAtualizado.FinalidadeEmissaoNfe.Codigo == 4 && item.Is<IItemDocumentoAuxiliar>())
                        {
                            itemExistente.OperacaoFiscal = item.To<IItemDocumentoAuxiliar>().OperacaoFiscal.ProjectedAsDto();
                        }

                        if (produtoServicoEmpresa.Is<ProdutoEmpresa>())
                        {
                            VerificarEstoqueItem(movimentacao, itemExistente, produtoServicoEmpresa as ProdutoEmpresa);
                        }

                        // The retained ICMS ST is recalculated on the merged totals only when the
                        // edited document is not a documento auxiliar and the imported movement is
                        // not an entry.
                        if (!dtoAtualizado.IsDocumentoAuxiliar &&
                            movimentacao.IsNot<IMovimentacaoEntrada>())
                        {
                            CalcularIcmsStRetido(itemExistente, null, itemExistente.Percentual);
                        }
                    }
                    else
                    {
                        // A new line carries the edited document's person, company, indicators,
                        // natureza de operação and type. This gives later calculations on the line
                        // the same context as the header.
                        var novoItem = item.ProjectedAsDto();
                        novoItem.PessoaMovimentacao = dtoAtualizado.Pessoa;
                        novoItem.EmpresaMovimentacao = dtoAtualizado.Empresa;
                        novoItem.IndicadorPresencaCompradorMovimentacao = dtoAtualizado.IndicadorPresencaComprador;
                        novoItem.IndicadorOperacaoMovimentacao = dtoAtualizado.IndicadorOperacao;
                        novoItem.NaturezaOperacaoMovimentacao = dtoAtualizado.NaturezaOperacao;
                        novoItem.TipoMovimentacao = dtoAtualizado.Tipo;
                        produtoServicoEmpresa.ToDo<ProdutoEmpresa>(x =>
                        {
                            novoItem.CodigoEspecificadorSubstituicaoTributaria = x.CodigoEspecificadorSubstituicaoTributaria.ToStringEmptyWhenNull();
                            // The benefit code is filled only when the line's Percentual says to
                            // send it. The product's own code is preferred, and the Percentual's
                            // code is used when the product's is empty.
                            novoItem.CodigoBeneficioFiscalUf = novoItem.Percentual.EnviarCodigoBeneficioFiscal ?
                                string.IsNullOrEmpty(x.CodigoBeneficioFiscalUf) ?
                                novoItem.Percentual.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull() : x.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull() : string.Empty;
                        });
                        if (novoItem.Pis.Is<PISCOFINSDtoNull>()) novoItem.Pis = tributacaoFederal.TributacaoPisCofins.PISSaida.ProjectedAsDto();
                        if (novoItem.Cofins.Is<PISCOFINSDtoNull>()) novoItem.Cofins = tributacaoFederal.TributacaoPisCofins.COFINSSaida.ProjectedAsDto();
                        if (dtoAtualizado.FinalidadeEmissaoNfe.Codigo == 4 && item.Is<IItemDocumentoAuxiliar>())
                        {
                            novoItem.OperacaoFiscal = item.To<IItemDocumentoAuxiliar>().OperacaoFiscal.ProjectedAsDto();
                        }

                        if (!dtoAtualizado.IsDocumentoAuxiliar &&
                            movimentacao.IsNot<IMovimentacaoEntrada>())
                        {
                            CalcularIcmsStRetido(novoItem, null, novoItem.Percentual);
                        }
                        // Discounts on a new line are reset to zero, so discounts from the
                        // imported movement reach the document only through the header's
                        // TotalDescontoAplicado.
                        novoItem.DescontoDigitado = decimal.Zero;
                        novoItem.DescontoProporcional = decimal.Zero;
                        // New lines are numbered after the current count, so a list with 3 lines
                        // gives the new one Numero 4.
                        novoItem.Numero = itens.Count() + 1;
                        itens.Add(novoItem);
                    }
                }

                // The history entry keeps the movement's current situation, so the import is
                // logged without changing the movement's state.
                movimentacao.AdicionarHistoricoSemAlterarSituacao(FluentFactory<HistoricoFactory>.Init()
                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                .SetarObservacao("Importado")
                .SetarSituacaoMovimentacao(movimentacao.Situacao)
                .Criar());

                _movimentacaoRepositoryWrite.Update(movimentacao);
            }

            dtoAtualizado.Itens = itens;
            dtoAtualizado.MovimentacoesReferenciadas = movimentacoesReferenciadas;
            dtoAtualizado.DocumentosFiscaisReferenciados = docsFiscaisReferenciados;

            // The assembled DTO is converted to the domain model with the user name and
            // configuration, then projected back. Only that second DTO is completed with base
            // fields and returned.
            var movimentacaoOrigemAtualizada = MovimentacaoProjection.ProjectedAsDto(dtoAtualizado.Morfar(usuarioIdentity.NomeUsuario, configuracaoAtual));

            PreencherCamposBaseDto(configuracaoAtual, movimentacaoOrigemAtualizada);
            _documentoAuxiliarVendaOrdemServicoAppService.SalvarTipoAnexo(movimentacaoOrigemAtualizada);

            // The freight modality on dtoAtualizado is derived from the accumulated freight. A
            // positive TotalFrete selects code 1 with the PorContaDestinatarioRemetente
            // description, otherwise code 9 with SemFrete. In both branches a selected
            // transportadora is replaced by the null object.
            if (dtoAtualizado.TotalFrete > decimal.Zero)
            {
                dtoAtualizado.ModalidadeFrete.Codigo = 1;
                dtoAtualizado.ModalidadeFrete.Descricao = new PorContaDestinatarioRemetente().Descricao;

                if (dtoAtualizado.Transportadora.Is<PessoaDto>())
                {
                    dtoAtualizado.Transportadora = new PessoaDtoNull();
                }
            }
            else
            {
                dtoAtualizado.ModalidadeFrete.Codigo = 9;
                dtoAtualizado.ModalidadeFrete.Descricao = new SemFrete().Descricao;

                if (dtoAtualizado.Transportadora.Is<PessoaDto>())
                {
                    dtoAtualizado.Transportadora = new PessoaDtoNull();
                }
            }

            return movimentacaoOrigemAtualizada;
        }
    }
}
