/*
 * Builds an incoming-movement DTO by importing previously recorded movements into it, such as
 * purchase orders, fiscal coupons and electronic fiscal documents, optionally as the return of a
 * recorded devolution. The method refreshes the DTO, loads the selected movements, and batch-loads
 * the company product records and federal tax records their items need. It then walks each
 * movement, copying party, transport, notes and referenced access keys into the DTO and turning
 * each non-cancelled item into an item DTO with entry PIS, COFINS and IPI. Each imported movement
 * gets an "Importado" history entry and is saved through the write repository before the enlarged
 * DTO is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Comandos.Dados.MovimentacoesModulo.MovimentacaoPisCofins;
using MelriRa.Application.Core.Comandos.MovimentacoesModulo.MovimentacaoPisCofins;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Contracts.UsuariosModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.IsPI;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Queries.CadastrosModulo;
using MelriRa.Application.Core.Queries.MovimentacoesModulo;
using MelriRa.Application.Core.Services;
using MelriRa.Application.Main.Dto.Cadastros.Clientes;
using MelriRa.Application.Main.Dto.Cadastros.Fornecedores;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ControlesBalancos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ControlesSalvamentosDfe;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CondicoesesPagamento;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Empresas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Municipios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Vendedores;
using MelriRa.Domain.Main.Aggregates.UsuariosAgg;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Taxas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Services;
using MelriRa.Domain.Main.Aggregates.VendasAgg.CondicoesesPagamentoPacks;
using MelriRa.Domain.Main.Aggregates.VendasAgg.Orcamentos;
using MelriRa.Domain.Main.Aggregates.VendasAgg.Pedidos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SegmentacoesSped;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Dto.Servicos.Marketplace;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Wcf;
using MongoDB.Bson.Serialization;
using NClone;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.Medicamento;
using MelriRa.Application.Core.Projections.TransmissoesModulo;
using MelriRa.Application.Core.Queries.AuxiliaresModulo;
using MelriRa.Application.Core.Queries.TransmissoesModulo;
using MelriRa.Application.Core.Services.Helpers;
using MelriRa.Application.Main.Dto.TransmissoesModulo.Excecoes.Empresas;
using MelriRa.Application.Main.Dto.Transmissoes.Devolucoes;
using MelriRa.Domain.Core.Interfaces.Repository.TransmissoesModulo.Devolucoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Transmissoes.Devolucoes;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesTransmissao;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Queries.Options;
using MongoDB.Bson.Serialization.Serializers;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoEntradaAppService : IMovimentacaoEntradaAppService
    {
        /// <summary>
        /// Merges the movements named in idsMovimentacoes into dto and returns it. Items,
        /// references and referenced documents are appended to the lists the DTO already holds.
        /// Scalar fields such as notes, model and hash are overwritten by later movements. The
        /// importacaoParcial flag is not read in this method.
        /// </summary>
        public async Task<MovimentacaoDto> ImportarMovimentacoesParaDto(MovimentacaoDto dto,
            String[] idsMovimentacoes,
            IUsuarioIdentity usuarioIdentity,
            bool importacaoParcial = false
            )
        {
            // A null result means no devolution applies; every later devolution branch tests this
            // value.
            var devolucao = _devolucaoRepositoryRead.GetById(dto.DevolucaoId.TryParseReferencia());
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            // The DTO is refreshed before the devolution overrides below, so those overrides are
            // not replaced by the refresh.
            dto = await AtualizarDto(usuarioIdentity, dto) as MovimentacaoDto;
            if (devolucao != null)
            {
                // Both lookups use FirstOrDefault, so a missing option leaves the field null
                // rather than throwing.
                dto.NaturezaOperacao = dto.OpcoesNaturezaOperacao.FirstOrDefault(x => (long)x.Codigo == (long)TipoBaseNaturezaOperacao.DevolucaoEntrada);
                dto.FinalidadeEmissaoNfe = FinalidadesEmissaoNFe.Dados.FirstOrDefault(x => x.Codigo == 4).ProjectedAsDto();
            }

            // Ids already present in MovimentacoesReferenciadas are dropped. Importing the same
            // movement twice therefore does not duplicate its items or references.
            idsMovimentacoes = idsMovimentacoes.Except(dto.MovimentacoesReferenciadas.Select(x => x.MovimentacaoReferencia)).ToArray();

            //popula itens
            var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, idsMovimentacoes.Select(ObjectId.Parse));

            // These copies start from the DTO's current lists. New entries accumulate here and are
            // written back to the DTO only at the end.
            var documentosFiscaisReferenciados = new List<DocumentoFiscalReferenciadoDto>(dto.DocumentosFiscaisReferenciados);
            var referencias = new List<MovimentacaoReferenciadaDto>(dto.MovimentacoesReferenciadas);
            var itens = new List<ItemDto>(dto.Itens);

            // Product references are collected once across all selected movements, ignoring
            // cancelled items. This lets the company product records and tax records be loaded in
            // two batched queries instead of one per item.
            var produtosServicosIdenticadores = movimentacoes
                .SelectMany(m => m.Itens)
                .Where(i => !i.Cancelado)
                .Select(i => i.ProdutoServico.ProdutoServicoReferencia)
                .Distinct();

            // The company-level product records are scoped by usuarioIdentity. They supply the
            // TributacaoFederalReferencia used to pick each item's tax record.
            var produtosServicosEmpresas = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.ProdutoServicoReferencia, produtosServicosIdenticadores, usuarioIdentity);
            var tributacoesFederaisIdenficadores = produtosServicosEmpresas.Select(x => x.TributacaoFederalReferencia);

            var tributacoesFederais = _tributacaoFederalRepositoryRead
                                                .GetIn(x => x.Id, tributacoesFederaisIdenficadores);

            foreach (var movimentacao in movimentacoes)
            {
                // When several movements carry a SEFAZ query hash, the last one in iteration order
                // is kept.
                movimentacao.ToDo<DocumentoFiscalEletronico>(nfce =>
                {
                    if (nfce.HashConsultaOnlineSefaz.IsNotEmpty())
                    {
                        dto.HashConsultaOnlineSefaz = nfce.HashConsultaOnlineSefaz;
                    }
                });

                // The party is filled only once, from the first movement that has a party, while
                // the DTO still holds the PessoaDtoNull placeholder.
                if (movimentacao.Pessoa != null && dto.Pessoa is PessoaDtoNull)
                {
                    // With a devolution present, or when the movement's party is a
                    // ConsumidorHistorico, the party is re-read from the repository through the
                    // devolution's PessoaReferencia. Otherwise the historical snapshot stored on
                    // the movement is projected.
                    dto.Pessoa = devolucao != null || movimentacao.Pessoa is ConsumidorHistorico
                        ? _pessoaRepositoryRead.GetById(devolucao.PessoaReferencia).ProjectedAsDto()
                        : movimentacao.Pessoa.ProjectedPessoaHistoricoAsDto();

                    if (!(movimentacao is CupomFiscal) && !(movimentacao is CupomFiscalEletronico) && !(movimentacao is NotaFiscalConsumidorEletronica))
                    {
                        // For movements other than the three coupon or consumer-invoice types,
                        // bank data inside the payment conditions is projected in place on the
                        // loaded entity. That entity is saved later by Update.
                        movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(m => m.CondicoesPagamento.ForEachSafe(cond => cond.DadosBancariosPessoa.ForEachSafe(d => d.DadosBancario = d.DadosBancario.Projected())));
                    }
                }

                // Each access key referenced by an auxiliary document becomes a referenced fiscal
                // document entry in the DTO.
                movimentacao.ToDo<DocumentoAuxiliar>(documentoAuxiliar => documentoAuxiliar.ChaveAcessoReferenciados.ForEachSafe(x =>
                {
                    var referencia = new DocumentoFiscalReferenciadoDto();
                    referencia.Projected(x);
                    documentosFiscaisReferenciados.Add(referencia);
                }));

                movimentacao.ToDo<IMovimentacaoTranportadora>(x => dto.Tranportadora.Projected(x.Tranportadora));
                // The observation replaces InformacoesAdicionais, with a trailing space appended.
                // With several movements, the last non-empty observation is the one kept.
                movimentacao.ToDo<IMovimentacaoObservacao>(m => m.Observacao.ToDo(observacao => dto.InformacoesAdicionais = observacao + " "));
                movimentacao.ToDo<DocumentoFiscalEletronico>(nfe => dto.CSTOsn = nfe.CSTOsn);
                movimentacao.ToDo<CupomFiscalEletronico>(x => dto.ModeloDocumentoFiscal = ModeloDocumentoFiscal.ObterModelo(x));
                movimentacao.ToDo<CupomFiscal>(x => dto.ModeloDocumentoFiscal = ModeloDocumentoFiscal.ObterModelo(x));

                // NumeroEcf is 0 for anything that is not a CupomFiscal. The grouping below uses 0
                // to leave out the ECF suffix.
                referencias.Add(new MovimentacaoReferenciadaDto
                {
                    Numero = movimentacao.Numero,
                    DataHoraEmissao = movimentacao.DataHoraEmissao,
                    NomePessoa = dto.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                    MunicipioPessoa = dto.Pessoa.EnderecoPrincipal?.Municipio?.Nome.RemoverCaracteresNaoImprimiveis() ?? string.Empty,
                    BairroPessoa = dto.Pessoa.EnderecoPrincipal?.Bairro.RemoverCaracteresNaoImprimiveis() ?? string.Empty,
                    MovimentacaoReferencia = movimentacao.Id.ToString(),
                    NumeroEcf = movimentacao.To<CupomFiscal>()?.NumeroSequencialEcf ?? 0,
                    Tipo = movimentacao.Tipo,
                    Total = movimentacao.Total,
                });

                // All references gathered so far, including ones that were already on the DTO, are
                // grouped by type and ECF number. Each group's numbers are joined with "; ".
                foreach (var _ in referencias.GroupBy(x => new { x.Tipo, x.NumeroEcf })
                .Select(x => new
                {
                    Origem = x.Key.Tipo,
                    x.Key.NumeroEcf,
                    Documentos = String.Join("; ", x.Select(s => s.Numero))
                }).ToListEmptyWhenNull())
                {
                    // Documentos is a string here, so Any() is true when the joined text is
                    // non-empty.
                    if (_.Documentos.Any())
                    {
                        // A separator in the text means more than one document, which selects the
                        // plural type name. For example, two coupons numbered 10 and 11 on ECF 5
                        // give "<plural>: 10; 11 ECF: 005; ".
                        String referencia = _.Documentos.Contains(";") ? ObterTipoMovimentacaoPlural(_.Origem) : _.Origem.RetornarDescricao();
                        referencia += String.Format(": {0}", _.Documentos);
                        if (_.NumeroEcf > 0)
                        {
                            referencia += String.Format(" ECF: {0:000}", _.NumeroEcf);
                        }
                        // Each group assigns rather than appends. After the loop, the field holds
                        // only the last group's text.
                        dto.ObservacaoDocumentoImportado = referencia + "; ";
                    }
                }

                foreach (var item in movimentacao.Itens.Where(a => !a.Cancelado))
                {
                    // The match is by product reference against the batch loaded above.
                    var produtoServicoEmpresa = produtosServicosEmpresas.FirstOrDefault(x => x.ProdutoServicoReferencia == item.ProdutoServico.ProdutoServicoReferencia);
                    var tributacaoFederal = tributacoesFederais.FirstOrDefault(x => x.Id == produtoServicoEmpresa.TributacaoFederalReferencia);
                    ItemDevolucao itemDevolucao = null;
                    
                    if (devolucao.IsNotNull())
                    {
                        itemDevolucao = devolucao.Itens.FirstOrDefault(x => x.NumeroItem.Equals(item.Numero));
                    }

                    // With a devolution, only items whose number appears among the devolution's
                    // items are imported. The rest are skipped.
                    if (devolucao.IsNotNull() && itemDevolucao.IsNull())
                    {
                        continue;
                    }

                    // Devolution items are rebuilt by CriarItemMovimentacaoDevolucao from the
                    // original item, the returned item, the configuration and the movement. They
                    // then take the devolution item's number.
                    var _item = itemDevolucao.IsNull() ? item.ProjectedAsDto() : CriarItemMovimentacaoDevolucao(item, itemDevolucao, configuracao, movimentacao).ProjectedAsDto();
                    if(itemDevolucao != null)
                    {
                        _item.Numero = itemDevolucao.NumeroItem;
                    }
                    // Each item carries a copy of the movement context, so its fiscal rules can be
                    // evaluated on their own.
                    _item.PessoaMovimentacao = dto.Pessoa;
                    _item.EmpresaMovimentacao = dto.Empresa;
                    _item.IndicadorPresencaCompradorMovimentacao = dto.IndicadorPresencaComprador;
                    _item.IndicadorOperacaoMovimentacao = dto.IndicadorOperacao;
                    _item.NaturezaOperacaoMovimentacao = dto.NaturezaOperacao;
                    _item.TipoMovimentacao = dto.Tipo;

                    _item.Pis = tributacaoFederal.TributacaoPisCofins.PISEntrada.ProjectedAsDto();
                    _item.Cofins = tributacaoFederal.TributacaoPisCofins.COFINSEntrada.ProjectedAsDto();
                    // This line reads NaturezaOperacaoMovimentacao, which is set a few lines
                    // above. The entry IPI therefore depends on the operation nature having been
                    // assigned first.
                    _item.Ipi = tributacaoFederal.TributacaoIpi.ObterIpiEntrada(_item.NaturezaOperacaoMovimentacao.TipoBaseNaturezaOperacao).ProjectedAsDto();
                    // The item is marked as calculated by the system.
                    _item.CalculadoPeloSistema = true;

                    if (movimentacao is PedidoCompra)
                    {
                        // Only items from a PedidoCompra get the special-stock adjustment, based
                        // on their company product record.
                        AjustarItemEstoqueEspecialPedidoCompra(_item, produtoServicoEmpresa);
                    }

                    // Tanks are filled only when an outgoing movement is brought in under a
                    // returned-entry operation nature.
                    if (movimentacao is IMovimentacaoSaida && dto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.DevolucaoEntrada)
                    {
                        PreencherTanques(_item);
                    }

                    _item.BloquearAlteracaoOperacaoFiscal = false;

                    itens.Add(_item);
                }

                // The import is recorded in the movement's history while its current situation is
                // kept.
                movimentacao.AdicionarHistoricoSemAlterarSituacao(FluentFactory<HistoricoFactory>.Init()
                                                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                                .SetarObservacao("Importado")
                                                .SetarSituacaoMovimentacao(movimentacao.Situacao)
                                                .Criar());

                // Each source movement is persisted inside the loop, before the DTO is returned to
                // the caller.
                _movimentacaoRepositoryWrite.Update(movimentacao);
            }

            // The accumulated lists replace the DTO's collections only after every movement has
            // been processed.
            dto.Itens = itens;
            dto.MovimentacoesReferenciadas = referencias;
            dto.DocumentosFiscaisReferenciados = documentosFiscaisReferenciados;

            return dto;
        }
    }
}
