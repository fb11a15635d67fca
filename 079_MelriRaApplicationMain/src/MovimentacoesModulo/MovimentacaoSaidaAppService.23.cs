/*
 * Merges stored movements into the outbound movement DTO a user is editing. The movements picked
 * are loaded, their stock is checked if configured, and for each one the code folds objects,
 * animals, header data, a reference record and non-cancelled items into working lists. These lists
 * were copied from the source DTO. Each imported movement then gets an "Importado" history entry
 * and is written back. Finally the working lists are projected through the domain model to give
 * the returned DTO, and the freight modality is set from the freight total.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Tecnicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Converters;
using MelriRa.Domain.Core.FluentValidator;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Empresas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ModelosDocumentosFiscais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacoes.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscaisAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscaisAgg.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Encomendas.EncomendasPedidos.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Tecnicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TransportadorasAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.TributacoesFederalAnexosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.TributoIcms.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.Servicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Situacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.ValueObject.EmpresasVO;
using MelriRa.Infrastructure.Crosscutting.ValueObject.ModelosDocumentosFiscaisVO.Servicos.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.OperacoesFiscaisAgg;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.CsosenTec;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CSOSNSTec.Services;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CSTsTec.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServicosGenericos.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServicosGenericos.TributacoesFederal.PISCOFINSsST.Incluso.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServicosGenericos.TributacoesFederal.PISCOFINSsST.Retido.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Tecnicos.TecnicosEmpresa.Services;
using MelriRa.Application.Main.Dto.Movimentacoes.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.ItensDocumentoSaida.ItensOrdemServicoSaida;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.Services.ProdutoEspecificacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosInstalar.Services;
using MelriRa.Infrastructure.Data.Core.Attributes;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        /// <summary>
        /// Returns the DTO after import. It reads the company configuration, several repositories
        /// and the auxiliary-document service. It also writes each imported movement back with a
        /// new history entry, so calling it changes stored data, not just the DTO. Every entry of
        /// idsMovimentacoes must parse as an ObjectId, or ObjectId.Parse throws during the load.
        /// </summary>
        public async Task<MovimentacaoDto> ImportarDocumentos(UsuarioIdentity usuarioIdentity, MovimentacaoBaseDto dtoOrigem, string[] idsMovimentacoes)
        {
            var configuracao           = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);
            // The new lists hold the source DTO's objects, referenced documents, referenced
            // movements, items and animals. Additions during the import go into these lists, which
            // are put back on the result at the end, instead of into dtoOrigem's collections.
            var objetos                = new List<MovimentacaoObjetoDto>(dtoOrigem.Objetos);
            var movimentacoesOrigem    = new List<DocumentoFiscalReferenciadoDto>(dtoOrigem.DocumentosFiscaisReferenciados);
            var movimentacoesReferidas = new List<MovimentacaoReferenciadaDto>(dtoOrigem.MovimentacoesReferenciadas);
            var itens                  = new List<ItemDto>(dtoOrigem.Itens);
            var animais                = new List<MovimentacaoAnimalDto>(dtoOrigem.Animais);

            MovimentacaoDto dtoAtualizado;

            // The rest of the method works on the DTO returned by AtualizarDto. The working lists
            // were captured from dtoOrigem before this call.
            dtoAtualizado = await AtualizarDto(usuarioIdentity, dtoOrigem) as MovimentacaoDto;

            // Keeps only the requested ids that are not already in the source DTO's referenced
            // movements, so a movement that was imported before is not loaded or merged again. For
            // example, with ids {A, B} and A already referenced, only B is loaded.
            var idsMovimentacoesIgnorar = idsMovimentacoes.Except(dtoOrigem.MovimentacoesReferenciadas.Select(x => x.MovimentacaoReferencia)).ToArray();

            var movimentacoes =
                _movimentacaoRepositoryRead.GetIn(x => x.Id,
                    idsMovimentacoesIgnorar.Select(ObjectId.Parse));

            // When the company requires stock validation at billing, the stock balance of every
            // product item on the loaded movements is checked here. This happens before any
            // object, item or history entry is changed. No partial-import quantities are passed.
            if (configuracao.Saida.ValidarEstoqueAoFaturar.Valor)
            {
                var itensImportados =
                    movimentacoes.SelectMany(movimentacao => movimentacao.Itens.OfType<IItemDocumentoAuxiliarProduto>())
                        .ToListEmptyWhenNull();

                _validacaoEstoqueAppService.ValidarQuantidadeSaldoEstoque(itensImportados,
                    usuarioIdentity.NomeUsuario,
                    usuarioIdentity.IdEmpresa,
                    Enumerable.Empty<ItemImportacaoParcial>());
            }

            // All product/service references from non-cancelled items are collected, without
            // duplicates. Their company records and federal tax rules are then fetched in two
            // batched queries, so the item loop below only searches in memory.
            var produtosServicosReferencias =
                movimentacoes.SelectMany(m => m.Itens)
                    .Where(a => !a.Cancelado)
                    .Select(i => i.ProdutoServico.ProdutoServicoReferencia)
                    .Distinct();

            var produtosServicoEmpresa =
                _produtoServicoEmpresaRepositoryRead.GetIn(
                    x => x.ProdutoServicoReferencia,
                    produtosServicosReferencias,
                    usuarioIdentity);

            var tributacoesFederais =
                _tributacaoFederalRepositoryRead.GetIn(x => x.Id, produtosServicoEmpresa.Select(x => x.TributacaoFederalReferencia));
         
            foreach (var movimentacao in movimentacoes)
            {
                // Only movements that convert to DocumentoAuxiliarVendaOrdemServico bring objects.
                // For any other movement the empty sequence skips the loop.
                var objetosParaImportar = movimentacao.To<DocumentoAuxiliarVendaOrdemServico>()?.Objetos ?? Enumerable.Empty<ObjetoMovimentacao>();
                foreach (var objetoParaImportar in objetosParaImportar)
                {
                    // Images and files are fetched per movement and object through the
                    // auxiliary-document service. The two are unioned into one attachment sequence
                    // below.
                    var imagensParaImportar = await _documentoAuxiliarVendaOrdemServicoAppService.ObterImagens(movimentacao.Id.ToString(), objetoParaImportar.Objeto.Id.ToString());
                    var arquivosParaImportar = await _documentoAuxiliarVendaOrdemServicoAppService.ObterArquivos(movimentacao.Id.ToString(), objetoParaImportar.Objeto.Id.ToString());

                    // An object is matched to an entry already on the DTO by object id. A match is
                    // merged in place; otherwise a new object DTO is added.
                    var objetoMovimentacaoDto =
                        objetos.FirstOrDefault(x => objetoParaImportar.Objeto.Id.Equals(x.Objeto.Id));

                    if (objetoMovimentacaoDto.IsNotNull())
                    {
                        // Defect and diagnosis text are appended on a new line, not replaced. For
                        // example, "noise" plus an imported "rattle" becomes "noise\nrattle".
                        objetoMovimentacaoDto.Defeito += string.Format("\n{0}", objetoParaImportar.Defeito);
                        objetoMovimentacaoDto.Diagnostico += string.Format("\n{0}", objetoParaImportar.Diagnostico);

                        var anexos = objetoMovimentacaoDto.Anexos.ToList();
                        anexos.AddRange(imagensParaImportar.Union(arquivosParaImportar));
                        objetoMovimentacaoDto.Anexos = anexos;

                        // The custom fields of the existing object and the imported one are
                        // combined by MesclarCamposPersonalizados, not overwritten.
                        objetoMovimentacaoDto.Personalizado = MesclarCamposPersonalizados(objetoMovimentacaoDto.Personalizado, CampoPersonalizadoProjection.ProjectedAsDto(objetoParaImportar.CamposPersonalizados));
                    }
                    else
                    {                            
                        var novoObjeto = ObjetoMovimentacaoProjection.ProjectedAsDto(objetoParaImportar);
                        novoObjeto.Anexos = imagensParaImportar.Union(arquivosParaImportar);
                        objetos.Add(novoObjeto);
                    }
                }                    

                // Animals follow the same merge as objects. They are matched by AnimalReferencia;
                // the service text is appended on a new line and only the Image of each fetched
                // attachment is kept.
                var animaisParaImportar = movimentacao.To<DocumentoAuxiliarVendaOrdemServico>()?.Animais ?? Enumerable.Empty<AnimalMovimentacao>();

                foreach (var animalParaImportar in animaisParaImportar)
                {

                    var imagensParaImportar = await _documentoAuxiliarVendaOrdemServicoAppService.ObterImagens(movimentacao.Id.ToString(), animalParaImportar.AnimalReferencia);
                    var animalMovimentacaoDto = animais.FirstOrDefault(x => animalParaImportar.AnimalReferencia.Equals(x.AnimalReferencia));

                    if (animalMovimentacaoDto.IsNotNull())
                    {
                        animalMovimentacaoDto.Atendimento += string.Format("\n{0}", animalParaImportar.Atendimento);
                        var imagens = animalMovimentacaoDto.Imagens.ToList();
                        imagens.AddRange(imagensParaImportar.Select(x => x.Image));
                        animalMovimentacaoDto.Imagens = imagens;

                        animalMovimentacaoDto.Personalizado = MesclarCamposPersonalizados(animalMovimentacaoDto.Personalizado, CampoPersonalizadoProjection.ProjectedAsDto(animalParaImportar.CamposPersonalizados));
                    }
                    else
                    {
                        var novoAnimal = AnimalMovimentacaoProjection.ProjectedAsDto(animalParaImportar);
                        novoAnimal.Imagens = imagensParaImportar.Select(x => x.Image);                            
                        animais.Add(novoAnimal);
                    }
                }

                // The customer is taken from an imported movement only while the DTO has no
                // customer (the null object) or holds the system's reserved consumer. Once a real
                // customer is set, later imports keep it.
                if (dtoAtualizado.Pessoa.Is<PessoaDtoNull>() || dtoAtualizado.Pessoa.ConsumidorReservadoSistema)
                {
                    dtoAtualizado.Pessoa = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(movimentacao.Pessoa);
                }

                movimentacao.ToDo<IMovimentacaoIndicadorOperacaoConsumidorFinal>(new Action<IMovimentacaoIndicadorOperacaoConsumidorFinal>(delegate(IMovimentacaoIndicadorOperacaoConsumidorFinal x)
                {
                    dtoAtualizado.IndicadorOperacao = x.IndicadorOperacao;
                }));

                movimentacao.ToDo<IMovimentacaoIndicadorPresencaComprador>(new Action<IMovimentacaoIndicadorPresencaComprador>(delegate(IMovimentacaoIndicadorPresencaComprador x)
                {
                    dtoAtualizado.IndicadorPresencaComprador = x.IndicadorPresencaComprador;
                }));

                movimentacao.ToDo<IMovimentacaoVendedor>(new Action<IMovimentacaoVendedor>(delegate(IMovimentacaoVendedor x)
                {
                    dtoAtualizado.VendedorResponsavel = VendedorProjection.ProjectedAsDto(x.Vendedor);
                }));

                movimentacao.ToDo<IMovimentacaoTecnico>(new Action<IMovimentacaoTecnico>(delegate(IMovimentacaoTecnico x)
                {
                    dtoAtualizado.TecnicoResponsavel = TecnicoEmpresaProjection.ProjectedAsDto(x.Tecnico);
                }));

                movimentacao.ToDo<IMovimentacaoTabelaPreco>(new Action<IMovimentacaoTabelaPreco>(delegate(IMovimentacaoTabelaPreco x)
                {
                    dtoAtualizado.TabelaPreco = TabelaPrecoSlimProjection.ProjectedAsDtoSimples(x.TabelaPreco);
                }));

                movimentacao.ToDo<IMovimentacaoTranportadora>(delegate(IMovimentacaoTranportadora x)
                {
                    dtoAtualizado.Transportadora = TransportadoraProjection.ProjecteAsDto(x.Transportadora);
                });

                movimentacao.ToDo<IMovimentacaoObservacao>(new Action<IMovimentacaoObservacao>(delegate(IMovimentacaoObservacao x)
                {
                    // Observations build up separated by "; ". An empty observation plus "A" gives
                    // "A", and then "B" gives "A; B".
                    dtoAtualizado.Observacao += (string.IsNullOrEmpty(dtoAtualizado.Observacao) ? x.Observacao : string.Concat("; ", x.Observacao));
                }));

                movimentacao.ToDo<DocumentoAuxiliar>(delegate(DocumentoAuxiliar x)
                {
                    // The auxiliary-document purpose code is set to the integer value of the
                    // imported document's TipoDocumentoAuxiliar.
                    dtoAtualizado.FinalidadeDocumentoAuxiliar.Codigo = (int)x.TipoDocumentoAuxiliar;
                });

                // The reference record stores cleaned text. Non-printable characters are stripped
                // from the name, municipality and district, and a missing address part becomes an
                // empty string. NumeroEcf stays 0 unless the movement converts to CupomFiscal.
                movimentacoesReferidas.Add(new MovimentacaoReferenciadaDto()
                {
                    Numero           = movimentacao.Numero,
                    DataHoraEmissao  = movimentacao.DataHoraEmissao,
                    NomePessoa       = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                    MunicipioPessoa  = movimentacao.Pessoa.EnderecoPrincipal?.Municipio?.Nome?.RemoverCaracteresNaoImprimiveis() ?? string.Empty,
                    BairroPessoa     = movimentacao.Pessoa.EnderecoPrincipal?.Bairro?.RemoverCaracteresNaoImprimiveis() ?? string.Empty,
                    MovimentacaoReferencia = movimentacao.Id.ToString(),
                    NumeroEcf = movimentacao.To<CupomFiscal>()?.NumeroSequencialEcf ?? 0,
                    Tipo = movimentacao.Tipo,
                    Total = movimentacao.Total
                });
                // All referenced movements are grouped by type and ECF number, both those already
                // present and those added so far, and their numbers are joined with "; ". This
                // runs on every pass of the outer loop, so the groups include every movement added
                // up to that point.
                foreach (var kit in movimentacoesReferidas.ToListEmptyWhenNull().GroupBy(g => new { g.Tipo, g.NumeroEcf }).Select(x => new { x.Key.Tipo, x.Key.NumeroEcf, documentos = string.Join("; ", x.Select(s => s.Numero)) }))
                {
                    if (kit.documentos.Any())
                    {
                        // A ";" in the joined numbers means the group has more than one document,
                        // so the plural type name is used. For example, numbers 10 and 11 with ECF
                        // 3 give "<plural>: 10; 11 ECF: 003; ". A single document 12 without ECF
                        // gives "<description>: 12; ".
                        var observacao = kit.documentos.Contains(";") ? ObterTipoMovimentacaoPlural(kit.Tipo) : kit.Tipo.RetornarDescricao();
                        observacao += $": {kit.documentos}";
                        if (kit.NumeroEcf > 0)
                        {
                            observacao += $" ECF: {kit.NumeroEcf:000}";
                        }

                        dtoAtualizado.ObservacaoDocumentoImportado = $"{observacao}; ";
                    }
                }                

                // Discount and other-expense totals are added up across all imported movements.
                dtoAtualizado.TotalDescontoAplicado += movimentacao.TotalDescontoAplicado;
                dtoAtualizado.TotalOutrasDespesas += movimentacao.TotalOutrasDespesasAplicado;

                // Cancelled items are never imported. Each remaining item either merges into a
                // matching DTO item or is appended as a new one.
                foreach (var item in movimentacao.Itens.Where(x => !x.Cancelado))
                {
                    var produtoServicoEmpresa = produtosServicoEmpresa.FirstOrDefault(x => x.ProdutoServicoReferencia == item.ProdutoServico.ProdutoServicoReferencia);

                    ItemDto novoItem;
                    if (item is ItemDocumentoAuxiliarSaidaServico)
                    {
                        var itemServico = item.To<ItemDocumentoAuxiliarSaidaServico>();
                        // A service item matches when these are equal: product reference, unit
                        // price and typed observation; the responsible technician and the
                        // department, compared as strings with empty standing for default or
                        // unparsable ids; and either the same object or the same animal.
                        novoItem = itens.FirstOrDefault(x => itemServico.ProdutoServico.ProdutoServicoReferencia.Equals(ObjectId.Parse(x.ProdutoServico.Id)) && x.PrecoUnitario == itemServico.PrecoUnitario &&
                                                                x.ObservacaoDigitada == item.ObservacaoDigitada &&
                                                                HelperObjectId.ToStringEmptyWhenDefault(HelperObjectId.TryParseReferencia(x.TecnicoResponsavel.Id)) == HelperObjectId.ToStringEmptyWhenDefault(itemServico.TecnicoReferencia) &&
                                                                HelperObjectId.ToStringEmptyWhenDefault(HelperObjectId.TryParseReferencia(x.DepartamentoReferencia)) == HelperObjectId.ToStringEmptyWhenDefault(item.To<IItemSaidaDepartamento>().DepartamentoReferencia) &&
                                                                (HelperObjectId.ToStringEmptyWhenDefault(HelperObjectId.TryParseReferencia(x.MovimentacaoObjeto.Objeto.Id)) == itemServico.To<ItemDocumentoAuxiliarSaidaServico>()?.Objeto?.Objeto?.Id.ToStringEmptyWhenDefault() ||
                                                                 x.MovimentacaoAnimal.AnimalReferencia?.TryParseReferencia().ToStringEmptyWhenDefault() == itemServico.To<IItemDocumentoAuxiliarOrdemServico>()?.Animal?.AnimalReferencia?.TryParseReferencia().ToStringEmptyWhenDefault()));
                    }
                    else
                    {
                        // A non-service item matches on product reference, unit price, typed
                        // observation, department, salesperson and linked object. A missing object
                        // on either side compares as an empty string.
                        novoItem = itens.FirstOrDefault(x => item.ProdutoServico.ProdutoServicoReferencia.Equals(ObjectId.Parse(x.ProdutoServico.Id)) && x.PrecoUnitario == item.PrecoUnitario &&
                                                                x.ObservacaoDigitada == item.ObservacaoDigitada &&
                                                                HelperObjectId.ToStringEmptyWhenDefault(HelperObjectId.TryParseReferencia(x.DepartamentoReferencia)) == item.To<IItemSaidaDepartamento>()?.DepartamentoReferencia.ToStringEmptyWhenDefault() &&
                                                                HelperObjectId.ToStringEmptyWhenDefault(HelperObjectId.TryParseReferencia(x.VendedorResponsavel.Id)) == HelperObjectId.ToStringEmptyWhenDefault(item.VendedorReferencia) &&
                                                                (x.MovimentacaoObjeto?.Objeto?.Id.TryParseReferencia().ToStringEmptyWhenDefault() ?? string.Empty) == (item.To<ItemDocumentoAuxiliarSaidaProdutoObjeto>()?.Objeto?.Objeto?.Id.ToStringEmptyWhenDefault() ?? string.Empty));
                    }

                    var tributacaoFederal = tributacoesFederais.FirstOrDefault(x => x.Id == produtoServicoEmpresa.TributacaoFederalReferencia);

                    // Merging needs a match and no special condition on the item. When the item
                    // does not convert to IItemDocumentoAuxiliarSaida, the "?? true" counts it as
                    // having none.
                    if (novoItem.IsNotNull() && (item.To<IItemDocumentoAuxiliarSaida>()?.CondicaoEspecial.IsNull() ?? true))
                    {
                        // Quantity and informed quantity both grow by the imported quantity. For
                        // example, 2 on the DTO plus 3 imported gives 5 in each.
                        novoItem.Quantidade += item.Quantidade;
                        novoItem.QuantidadeInformada += item.Quantidade;

                        if (item is IItemProduto)
                        {
                            // The existing item's stock is turned into a stock movement with zero
                            // quantity, then combined through Criar with the imported item's stock
                            // movement. The quantity reserved for assembling compositions is added
                            // separately afterwards.
                            var estoque = EstoqueProjection.Morfar(novoItem.Estoque, decimal.Zero).ObterEstoqueMovimentacao(null);
                            var nada = item.To<IItemProduto>().EstoqueMovimentacao;
                            var estoqueMovimentacao = nada.Criar(new List<EstoqueMovimentacao>
                                {estoque, nada});

                            novoItem.Estoque = EstoqueProjection.ProjectedAsDto(estoqueMovimentacao);
                            novoItem.Estoque.QuantidadeParaMontarComposicao += item.To<IItemProduto>().EstoqueMovimentacao.QuantidadeParaMontarComposicao;
                        }

                        // Net, gross and total amounts, the discount limit and freight are summed
                        // into the matched item. Freight counts as zero when the item is not an
                        // IItemDocumentoAuxiliar.
                        novoItem.TotalLiquido += item.TotalLiquido;
                        novoItem.Total += item.Total;
                        novoItem.TotalBruto += item.TotalBruto;
                        novoItem.ValorLimiteDesconto += item.ValorLimiteDesconto;
                        novoItem.Frete += item.To<IItemDocumentoAuxiliar>()?.Frete ?? decimal.Zero;

                        // PIS and COFINS are filled from the outbound rules of the product's
                        // federal taxation only while the item still holds the null-object DTO.
                        // Values already present are kept.
                        if (novoItem.Pis.Is<PISCOFINSDtoNull>())
                        {
                            novoItem.Pis = PISCOFINSProjection.ProjectedAsDto(tributacaoFederal.TributacaoPisCofins.PISSaida);
                        }

                        if (novoItem.Cofins.Is<PISCOFINSDtoNull>())
                        {
                            novoItem.Cofins = PISCOFINSProjection.ProjectedAsDto(tributacaoFederal.TributacaoPisCofins.COFINSSaida);
                        }

                        // When the NF-e purpose code is 4, the item takes the fiscal operation
                        // from the imported item instead of keeping its own.
                        if (dtoAtualizado.FinalidadeEmissaoNfe.Codigo == 4 && item.Is<IItemDocumentoAuxiliar>())
                        {
                            novoItem.OperacaoFiscal =
                                OperacaoFiscalProjection.ProjectedAsDto(item.To<IItemDocumentoAuxiliar>().OperacaoFiscal);
                        }

                        // Stock is checked per item only for product entries. Services skip
                        // VerificarEstoqueItem.
                        if (produtoServicoEmpresa.Is<ProdutoEmpresa>())
                        {
                            VerificarEstoqueItem(movimentacao, novoItem, produtoServicoEmpresa as ProdutoEmpresa);
                        }

                        // Withheld ICMS-ST is recalculated from the item's percentage data. This
                        // happens only when the resulting document is not auxiliary and the
                        // imported movement is not an inbound one.
                        if (!dtoAtualizado.IsDocumentoAuxiliar && movimentacao.IsNot<IMovimentacaoEntrada>())
                        {
                            CalcularIcmsStRetido(novoItem, null, novoItem.Percentual);
                        }
                    }
                    else
                    {
                        // A new item is projected from the imported one. It takes the customer,
                        // company, indicators, nature of operation and type as they stand on the
                        // DTO at this point in the loop.
                        novoItem = ItemProjection.ProjectedAsDto(item);
                        novoItem.PessoaMovimentacao = dtoAtualizado.Pessoa;
                        novoItem.EmpresaMovimentacao = dtoAtualizado.Empresa;
                        novoItem.IndicadorPresencaCompradorMovimentacao = dtoAtualizado.IndicadorPresencaComprador;
                        novoItem.IndicadorOperacaoMovimentacao = dtoAtualizado.IndicadorOperacao;
                        novoItem.NaturezaOperacaoMovimentacao = dtoAtualizado.NaturezaOperacao;
                        novoItem.TipoMovimentacao = dtoAtualizado.Tipo;

                        produtoServicoEmpresa.ToDo<ProdutoEmpresa>(x =>
                        {
                            novoItem.CodigoEspecificadorSubstituicaoTributaria = x.CodigoEspecificadorSubstituicaoTributaria.ToStringEmptyWhenNull();
                            // A fiscal benefit code is sent only when the item's percentage rule
                            // allows it. The product's own code is used first, with the percentage
                            // rule's code as fallback when the product's is empty; otherwise the
                            // code is an empty string.
                            novoItem.CodigoBeneficioFiscalUf = novoItem.Percentual.EnviarCodigoBeneficioFiscal ? string.IsNullOrEmpty(x.CodigoBeneficioFiscalUf) ? novoItem.Percentual.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull() : x.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull() : string.Empty;
                        });

                        if (novoItem.Pis.Is<PISCOFINSDtoNull>())
                        {
                            novoItem.Pis = PISCOFINSProjection.ProjectedAsDto(tributacaoFederal.TributacaoPisCofins.PISSaida);
                        }

                        if (novoItem.Cofins.Is<PISCOFINSDtoNull>())
                        {
                            novoItem.Cofins = PISCOFINSProjection.ProjectedAsDto(tributacaoFederal.TributacaoPisCofins.COFINSSaida);
                        }

                        if (dtoAtualizado.FinalidadeEmissaoNfe.Codigo == 4 && item.Is<IItemDocumentoAuxiliar>())
                        {
                            novoItem.OperacaoFiscal =
                                OperacaoFiscalProjection.ProjectedAsDto(item.To<IItemDocumentoAuxiliar>().OperacaoFiscal);
                        }

                        if (!dtoAtualizado.IsDocumentoAuxiliar && movimentacao.IsNot<IMovimentacaoEntrada>())
                        {
                            CalcularIcmsStRetido(novoItem, null, novoItem.Percentual);
                        }
                        // Discounts are reset to zero on new items, so discounts from the imported
                        // document are not carried over per item.
                        novoItem.DescontoDigitado = decimal.Zero;
                        novoItem.DescontoProporcional = decimal.Zero;
                        // New items are numbered after the current list. With three items already
                        // present, the added one becomes number 4.
                        novoItem.Numero = itens.Count + 1;
                        itens.Add(novoItem);
                    }
                }
                // The history entry keeps the movement's current situation, so importing does not
                // change its status.
                movimentacao.AdicionarHistoricoSemAlterarSituacao(FluentFactory<HistoricoFactory>.Init().SetarNomeUsuario(usuarioIdentity.NomeUsuario).SetarObservacao("Importado")
                    .SetarSituacaoMovimentacao(movimentacao.Situacao).Criar());
                
                // Each imported movement is written inside the loop, right after it is merged.
                // Earlier movements are therefore already updated while later ones are still being
                // processed.
                _movimentacaoRepositoryWrite.Update(movimentacao);
            }

            dtoAtualizado.Itens = itens;
            dtoAtualizado.MovimentacoesReferenciadas = movimentacoesReferidas;
            dtoAtualizado.DocumentosFiscaisReferenciados = movimentacoesOrigem;

            // The working DTO is turned into the domain model with the user name and
            // configuration, then projected back. The result becomes the returned DTO.
            var movimentacaoDto = MovimentacaoProjection.ProjectedAsDto(MovimentacaoProjection.Morfar(dtoAtualizado, usuarioIdentity.NomeUsuario, configuracao));

            PreencherCamposBaseDto(configuracao, movimentacaoDto);
            // Objects and animals are put on the returned DTO after projection. Their attachment
            // types are then saved through the auxiliary-document service.
            movimentacaoDto.Objetos = objetos;
            movimentacaoDto.Animais = animais;
            _documentoAuxiliarVendaOrdemServicoAppService.SalvarTipoAnexo(movimentacaoDto);

            // A positive freight total sets modality code 1 with the PorContaDestinatarioRemetente
            // description; zero or less sets code 9 with SemFrete. In both branches a carrier of
            // type PessoaDto is replaced by PessoaDtoNull.
            if (dtoAtualizado.TotalFrete > decimal.Zero)
            {
                dtoAtualizado.ModalidadeFrete.Codigo = 1;
                dtoAtualizado.ModalidadeFrete.Descricao =
                    new PorContaDestinatarioRemetente().Descricao;
                if (dtoAtualizado.Transportadora.Is<PessoaDto>())
                {
                    dtoAtualizado.Transportadora = new PessoaDtoNull();
                }
            }
            else
            {
                dtoAtualizado.ModalidadeFrete.Codigo = 9;
                dtoAtualizado.ModalidadeFrete.Descricao =
                    new SemFrete().Descricao;
                if (dtoAtualizado.Transportadora.Is<PessoaDto>())
                {
                    dtoAtualizado.Transportadora = new PessoaDtoNull();
                }
            }
            return movimentacaoDto;
        }
    }
}
