/*
 * Builds an outgoing movement DTO for billing by importing a set of stored movements into it. The
 * imported movements are added as item lines and recorded as referenced movements and referenced
 * fiscal documents. ImportarMovimentacoesAsync first loads the configuration, the source
 * movements, the company product records and the federal taxation entries. It then runs pre-checks
 * and walks each source. For each source it copies header fields from the DTO onto the stored
 * movement. Each eligible item becomes a new line or is merged into a matching one, and the source
 * is saved with an "Importado" history entry. All lines are then recomputed, and the freight mode
 * and single-payment due date are set on the returned DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AssistenciasTecnicas;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.OperacoesFiscal;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos.Estoques;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService, IMovimentacaoAppService, IReferenciaEmpresaAppService<MovimentacaoBaseDto>, IReferenciaAtualizarEmpresaAppService<MovimentacaoBaseDto>
    {
        /// <summary>
        /// Merges the movements named by idsMovimentacoes into dtoOrigem and returns the updated
        /// DTO. When importacaoParcial is true, only items for which ObterItemImportacaoParcial
        /// returns data are imported, using that data's quantities, discounts and stock. Other
        /// items of a partial import only get a stock check. Source movements are modified and
        /// written back through _movimentacaoRepositoryWrite during the loop, so a later exception
        /// can leave some sources updated and others not.
        /// </summary>
        public async Task<MovimentacaoDto> ImportarMovimentacoesAsync(UsuarioIdentity usuarioIdentity, MovimentacaoBaseDto dtoOrigem, string[] idsMovimentacoes, bool importacaoParcial)
        {
            // Company configuration drives the stock-validation flag, conjugated-document
            // emission, automatic composition assembly and negative-stock permissions used below.
            var configuracoes = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

            // Fresh lists are built from the origin DTO's collections so that additions in the
            // loop do not touch dtoOrigem's own lists. The ItemDto objects inside are the same
            // instances, so merging into an existing line also changes dtoOrigem's items.
            var documentoImportar = new List<DocumentoFiscalReferenciadoDto>(dtoOrigem.DocumentosFiscaisReferenciados);

            var movimentacoesReferenciadas = new List<MovimentacaoReferenciadaDto>(dtoOrigem.MovimentacoesReferenciadas);

            var itensDto = new List<ItemDto>(dtoOrigem.Itens);

            // AtualizarDto is applied before any source is read. The result is cast with as, and
            // it is the object that gets filled and returned.
            var dtoAtualizado = await AtualizarDto(usuarioIdentity, dtoOrigem) as MovimentacaoDto;

            dtoAtualizado.Faturando = true;

            // Ids already present in the origin's referenced movements are dropped. Re-importing
            // the same source therefore adds neither its items nor its reference a second time.
            idsMovimentacoes = idsMovimentacoes
                .Except(dtoOrigem.MovimentacoesReferenciadas.Select(x => x.MovimentacaoReferencia))
                .ToArray();

            // Each id goes through ObjectId.Parse, which throws on a string that is not a valid
            // ObjectId. The source movements are loaded in one query.
            var listaMovimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, idsMovimentacoes.Select(ObjectId.Parse));

            var validarEstoqueAoFaturar = configuracoes.Saida.ValidarEstoqueAoFaturar.Valor;

            // Only a finality code other than 2, 3 or 4 counts as normal here. That value gates
            // the stock pre-validation and nothing else in this method.
            var isFinalidadeEmissaoNormal = dtoOrigem.FinalidadeEmissaoNfe.Codigo != 4 &&
                                            dtoOrigem.FinalidadeEmissaoNfe.Codigo != 3 &&
                                            dtoOrigem.FinalidadeEmissaoNfe.Codigo != 2;
            // All returns true on an empty list, so with no sources left after the filter both
            // flags are true.
            var todosDavOs = listaMovimentacoes.All(movimentacao => movimentacao is DocumentoAuxiliarVendaOrdemServico);
            var todosDocumentosPrevisao = listaMovimentacoes.All(movimentacao => movimentacao is DocumentoAuxiliarPrevisao);

            // The up-front stock validation needs four conditions. The configuration flag must be
            // on, the finality normal, every source a DocumentoAuxiliarPrevisao, and the target
            // not an NFS-e. It runs on a full import, or on a partial import only when every
            // source is a DAV-OS.
            if (validarEstoqueAoFaturar && isFinalidadeEmissaoNormal && todosDocumentosPrevisao && (!importacaoParcial || todosDavOs) &&
                dtoAtualizado.Tipo != TipoMovimentacao.NotaFiscalServicoEletronica)
            {
                // Only product items of the auxiliary documents are validated. No partial-import
                // quantities are passed, so full item quantities are checked.
                var itensDto1 = listaMovimentacoes.SelectMany(movimentacao => movimentacao.Itens.OfType<IItemDocumentoAuxiliarProduto>()).ToListEmptyWhenNull();

                _validacaoEstoqueAppService.ValidarQuantidadeSaldoEstoque(itensDto1, usuarioIdentity.NomeUsuario, usuarioIdentity.IdEmpresa, Enumerable.Empty<ItemImportacaoParcial>());
            }

            // Sources carrying fuel coupon items must meet three rules. Their coupons must be
            // unlinked, every source must have company and person in the same UF, and emission
            // must fall within a date window.
            if (listaMovimentacoes.Any(a => a.ItensBase.Any(b => b is ItemDocumentoFiscalSaidaCombustivelCupomFiscal)))
            {
                if (listaMovimentacoes.OfType<CupomFiscal>().Any(a => a.MovimentacaoReferenciada.IsNotNull()))
                    throw new Exception("O cupom fiscal já foi vinculado a outro documento fiscal.");

                if (!listaMovimentacoes.All(movimentacao => movimentacao.EmpresaPessoaMesmaUf))
                    throw new Exception("Destinatário do documento fiscal difere do destinatário do cupom fiscal.");

                // The earliest emission date among the sources anchors the deadline.
                var dataCupomFiscal = listaMovimentacoes.OrderBy(a => a.DataHoraEmissao).FirstOrDefault().DataHoraEmissao;

                // The limit is day 10 of the month after the earliest coupon. For a coupon from
                // month 5, the limit is day 10 of month 6 of the same year. For a coupon from
                // month 12, the year is bumped and AddMonths(1).Month gives month 1, so the limit
                // is day 10 of January of the next year.
                var ano = (dataCupomFiscal.Month == 12) ? dataCupomFiscal.AddYears(1).Year : dataCupomFiscal.Year;
                var dataLimite = new DateTime(ano, dataCupomFiscal.AddMonths(1).Month, 10);

                // The check fails if any source was emitted after the limit or if the DTO's
                // inclusion date is later than the limit.
                if (!listaMovimentacoes.All(a => a.DataHoraEmissao <= dataLimite) || dtoAtualizado.DataInclusao.Date > dataLimite)
                    throw new Exception("O documento fiscal só pode ser emitido até o 10º (décimo) dia do mês seguinte à data de emissão do cupom fiscal.");
            }

            // An NFS-e target accepts only DAV-OS sources. This matches the item filter below,
            // which keeps only service items for this target.
            if (dtoAtualizado.Tipo == TipoMovimentacao.NotaFiscalServicoEletronica)
            {
                if (listaMovimentacoes.Any(x => !(x is DocumentoAuxiliarVendaOrdemServico)))
                    throw new Exception("Apenas DAV-OS pode ser referenciado a uma Nota Fiscal de Serviço.");
            }

            // Active fiscal operations are searched with the filter "5929|6929". The result is
            // held in listaModalidadesFrete, but it is used only for those two CFOPs.
            var listaModalidadesFrete = await _operacaoFiscalRepositoryRead.Find(EntitySpecification<OperacaoFiscal>.Ativo(), "5929|6929");

            // CFOP 5929 is taken as the internal operation and 6929 as the external one. Coupon
            // and NFC-e items get one of the two, based on EmpresaPessoaMesmaUf.
            var operacaoFiscalInterna = OperacaoFiscalProjection.ProjectedAsDto(listaModalidadesFrete.Lista.FirstOrDefault(x => x.Cfop.Codigo.Equals(5929)));
            var operacaoFiscalExterna = OperacaoFiscalProjection.ProjectedAsDto(listaModalidadesFrete.Lista.FirstOrDefault(x => x.Cfop.Codigo.Equals(6929)));

            // Distinct product references of non-cancelled items across all sources are collected
            // so that company product data is fetched once rather than per item.
            var distinctIdProdutos = listaMovimentacoes
                .SelectMany(m => m.Itens)
                .Where(a => !a.Cancelado)
                .Select(i => i.ProdutoServico.ProdutoServicoReferencia)
                .Distinct();

            // The company-level product records give each item its stock object and its federal
            // taxation reference.
            var listaProdutoEmpresa = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.ProdutoServicoReferencia, distinctIdProdutos, usuarioIdentity);

            var distincTributacoesFederalIds = listaProdutoEmpresa
                .Select(x => x.TributacaoFederalReferencia);

            // Federal taxation entries are loaded in one query. They supply default PIS and COFINS
            // for lines that have none.
            var tributacoesFederals = _tributacaoFederalRepositoryRead.GetIn(x => x.Id, distincTributacoesFederalIds);

            // The company's own person record is passed to InverterCstTributacao for entry
            // movements.
            var referenciaEmpresa = HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa);
            var empresa = _pessoaRepositoryRead.GetById(referenciaEmpresa);

            foreach (var movimentacao in listaMovimentacoes)
            {
                // While the DTO has no person, or has the reserved consumer, it takes over the
                // current source's person after running that person through
                // _pessoaAppService.AtualizarDto. Later sources overwrite it only if the adopted
                // person is still null-object or the reserved consumer.
                if (dtoAtualizado.Pessoa.Is<PessoaDtoNull>() || dtoAtualizado.Pessoa.ConsumidorReservadoSistema)
                {
                    var dto = _pessoaRepositoryRead.GetById(movimentacao.Pessoa.PessoaReferencia).ObterPessoaHistorico().ProjectedPessoaHistoricoAsDto();
                    var pessoaCriada = await _pessoaAppService.AtualizarDto(usuarioIdentity, dto);
                    dtoAtualizado.Pessoa = pessoaCriada;
                }

                movimentacao.ToDo<IMovimentacaoIndicadorOperacaoConsumidorFinal>(m => m.IndicadorOperacao = dtoAtualizado.IndicadorOperacao);
                movimentacao.ToDo<IMovimentacaoIndicadorPresencaComprador>(m => m.IndicadorPresencaComprador = dtoAtualizado.IndicadorPresencaComprador);

                movimentacao.ToDo<DocumentoFiscalEletronico>(m =>
                {
                    m.IdentificacaoPropriaDestinatario = dtoAtualizado.IdentificacaoPropria;
                    m.IdentificacaoPropriaRemetente = dtoAtualizado.IdentificacaoPropria;
                });
                movimentacao.ToDo<CupomFiscalEletronico>(m =>
                {
                    m.NumeroCupomFiscal = dtoAtualizado.NumeroCupomFiscal;
                    m.NumeroCupomFiscalCancelado = dtoAtualizado.NumeroCupomFiscal;
                });
                // Clearing MovimentacaoReferenciada on coupons is consistent with the earlier
                // check that throws for a fuel-coupon batch containing an already linked coupon.
                movimentacao.ToDo<CupomFiscal>(m =>
                {
                    m.MovimentacaoReferenciada = null;
                    m.NumeroEcf = dtoAtualizado.NumeroEcf;
                });

                // Each fiscal-document source becomes a referenced-document entry. The company
                // name is taken from the main linked person's name or from the person's own name.
                // Non-printable characters are removed, and the text is cut to at most 60
                // characters.
                movimentacao.ToDo<DocumentoFiscal>(a =>
                   {
                       documentoImportar.Add(new DocumentoFiscalReferenciadoDto()
                       {
                           ModalidadeFrete = a.ModalidadeFrete.Codigo,
                           PessoaReferencia = a.Pessoa.PessoaReferencia,
                           NumeroNf = a.Numero,
                           SerieNf = a.Serie.Numero,
                           SerieEcf = a.Ecf?.Numero,
                           DataHoraEmissao = a.DataHoraEmissao,
                           SituacaoDocumentoFiscalNaSefaz = a.SituacaoDocumentoFiscalNaSefaz.Codigo,
                           SituacaoDocumentoFiscalNaSefazDescricao = a.SituacaoDocumentoFiscalNaSefaz.Descricao,
                           CnpjDocumentoFiscal = a.ExportacaoEntrada.IfNotNullReturn(x => x.CnpjFabricanteMercadoria, "")
                                                 ?? a.Pessoa.DadosPrincipais.Documentos.FirstOrDefault(d => d.TipoDocumento.Codigo.Equals((int)TipoDocumento.Cnpj))?.Numero 
                                                 ?? a.Pessoa.DadosPrincipais.Documentos.FirstOrDefault(d => d.TipoDocumento.Codigo.Equals((int)TipoDocumento.Cpf))?.Numero 
                                                 ?? a.Pessoa.NomeSrPf,
                           RazaoSocialPessoa = a.ExportacaoEntrada.IfNotNullReturn(x => x.NomeFabricanteMercadoria) 
                                               ?? a.Pessoa.VinculoPrincipal.IfNotNullReturn(
                                                   x => x.PessoaVinculada.Nome.RemoverCaracteresNaoImprimiveis().Substring(0, Math.Min(x.PessoaVinculada.Nome.Length, 60)),
                                                   a.Pessoa.Nome.RemoverCaracteresNaoImprimiveis().Substring(0, Math.Min(a.Pessoa.Nome.RemoverCaracteresNaoImprimiveis().Length, 60)))
                       });
                        
                       if(!documentoImportar.Any())
                           a.DocumentosReferenciados.ToList().ForEach(referenciado =>
                           {
                               documentoImportar.Add(new DocumentoFiscalReferenciadoDto()
                               {
                                   ModalidadeFrete = a.ModalidadeFrete.Codigo,
                                   PessoaReferencia = a.Pessoa.PessoaReferencia,
                                   NumeroNf = referenciado.Numero,
                                   SerieEcf = referenciado.NumeroSerieEcf,
                                   CnpjDocumentoFiscal = a.ExportacaoEntrada.IfNotNullReturn(x => x.CnpjFabricanteMercadoria, "")
                                                         ?? a.Pessoa.DadosPrincipais.Documentos.FirstOrDefault(d => d.TipoDocumento.Codigo.Equals((int)TipoDocumento.Cnpj))?.Numero 
                                                         ?? a.Pessoa.DadosPrincipais.Documentos.FirstOrDefault(d => d.TipoDocumento.Codigo.Equals((int)TipoDocumento.Cpf))?.Numero
                                                         ?? a.Pessoa.NomeSrPf,
                                   RazaoSocialPessoa = a.ExportacaoEntrada.IfNotNullReturn(x => x.NomeFabricanteMercadoria) 
                                                       ?? a.Pessoa.VinculoPrincipal.IfNotNullReturn(
                                                           x => x.PessoaVinculada.Nome.RemoverCaracteresNaoImprimiveis().Substring(0, Math.Min(x.PessoaVinculada.Nome.Length, 60)),
                                                           a.Pessoa.Nome.RemoverCaracteresNaoImprimiveis().Substring(0, Math.Min(a.Pessoa.Nome.RemoverCaracteresNaoImprimiveis().Length, 60))),
                                   NumeroCupomFiscalReferenciado = referenciado.NumeroCupomFiscalReferenciado,
                                   SiglaUnidadeFederativaTomadorNaoIdentificado = a.Pessoa.EnderecoPrincipal?.Uf?.Sigla
                               });
                           });
                   });

                // PreVenda sources receive the DTO's quote emission date.
                movimentacao.ToDo<PreVenda>(a => a.DataEmissaoOrcamento = dtoAtualizado.DataEmissaoOrcamento);

                // Because && binds tighter than ||, this is true in two cases. The first is an
                // Orcamento with a person while the origin DTO has none. The second is any source
                // with a person while the updated DTO has none.
                if (movimentacao is Orcamento && movimentacao.Pessoa.IsNotNull() && dtoOrigem.Pessoa.Is<PessoaDtoNull>() ||
                    movimentacao.Pessoa.IsNotNull() && dtoAtualizado.Pessoa.Is<PessoaDtoNull>())
                {
                    // A source person with classification code 6, 7 or 8 switches the DTO's
                    // operation indicator to final consumer.
                    if (movimentacao.Pessoa.Classificacao.Codigo.Equals(6) || movimentacao.Pessoa.Classificacao.Codigo.Equals(7) || movimentacao.Pessoa.Classificacao.Codigo.Equals(8))
                    {
                        dtoAtualizado.IndicadorOperacao = CodigoDescricaoProjection.ProjectedAsDto(IndicadoresOperacaoConsumidorFinal.IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal());
                    }

                    // Payments are pushed onto the source only when exactly one movement is
                    // imported and it is not a coupon, CF-e or NFC-e.
                    if (idsMovimentacoes.Length == 1 && !(movimentacao is CupomFiscal) && !(movimentacao is CupomFiscalEletronico) && !(movimentacao is NotaFiscalConsumidorEletronica))
                    {
                        movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(a => a.PagamentosRecebimentos = dtoAtualizado.PagamentosRecebimentos);
                    }
                }

                // Seller, payment form, technician, price table and carrier are copied to every
                // source that supports them, whatever its type.
                movimentacao.ToDo<IMovimentacaoVendedor>(a => a.VendedorResponsavel = dtoAtualizado.VendedorResponsavel);
                movimentacao.ToDo<IMovimentacaoFormaPagamento>(a => a.FormaPagamento = dtoAtualizado.FormaPagamento);
                movimentacao.ToDo<IMovimentacaoTecnico>(a => a.TecnicoResponsavel = dtoAtualizado.TecnicoResponsavel);
                movimentacao.ToDo<IMovimentacaoTabelaPreco>(a => a.TabelaPreco = dtoAtualizado.TabelaPreco);

                movimentacao.ToDo<IMovimentacaoTranportadora>(a => a.Transportadora = dtoAtualizado.Transportadora);

                // Coupons, CF-e and NFC-e keep their own observation; all other sources take the
                // DTO's.
                if (!(movimentacao is CupomFiscal) && !(movimentacao is CupomFiscalEletronico) && !(movimentacao is NotaFiscalConsumidorEletronica))
                {
                    movimentacao.ToDo<IMovimentacaoObservacao>(a => a.Observacao = dtoAtualizado.Observacao);
                }

                movimentacao.ToDo<DocumentoFiscalEletronico>(a =>
                {
                    a.CfopDefault = dtoAtualizado.CfopDefault;
                    a.CstIcmsOpcaoPrincipal = dtoAtualizado.CstIcmsOpcaoPrincipal;
                    a.EstabelecimentoAdquirenteReferencia = dtoAtualizado.EstabelecimentoAdquirenteReferencia;
                    a.NumeroParcelas = dtoAtualizado.NumeroParcelas;

                    a.FinalidadeEmissaoNfe = dtoAtualizado.FinalidadeEmissaoNfe;
                });
                movimentacao.ToDo<CupomFiscalEletronico>(a =>
                {
                    a.CnpjCredenciadoraCartao = dtoAtualizado.CnpjCredenciadoraCartao;
                    a.DescricaoBandeiraCartao = dtoAtualizado.DescricaoBandeiraCartao;
                    a.NumeroCartaConfirmacaoAutorizacao = dtoAtualizado.NumeroCartaConfirmacaoAutorizacao;
                });
                movimentacao.ToDo<CupomFiscal>(a =>
                {
                    a.CondicaoPagamento = dtoAtualizado.CondicaoPagamento;
                    a.ConsumidorCpf = dtoAtualizado.ConsumidorCpf;
                    a.ConsumidorNome = dtoAtualizado.ConsumidorNome;
                    a.DataHoraEmissaoOrcamentoOrigem = dtoAtualizado.DataHoraEmissaoOrcamentoOrigem;
                    a.DescontoDigitadoDLL = dtoAtualizado.DescontoDigitadoDLL;
                    a.NumeroOrcamentoOrigem = dtoAtualizado.NumeroOrcamentoOrigem;
                    a.TipoDocumentoCupomFiscalVinculado = dtoAtualizado.TipoDocumentoCupomFiscalVinculado;
                    a.ValorRecebidoEmDinheiro = dtoAtualizado.ValorRecebidoEmDinheiro;

                    a.NumeroNfceEmitida = dtoAtualizado.NumeroNfceEmitida;
                    a.SerieNfceEmitida = dtoAtualizado.SerieNfceEmitida;
                    a.MovimentacaoReferenciada = null;
                });

                movimentacao.ToDo<NotaFiscalCompra>(a =>
                {
                    a.VoucherCartaoPresenteReferencia = dtoAtualizado.VoucherCartaoPresenteReferencia;
                });

                movimentacao.ToDo<DocumentoAuxiliar>(a =>
                {
                    a.ImprimirHorarioEntrega = dtoAtualizado.ImprimirHorarioEntrega;
                    a.HorarioEntrega = dtoAtualizado.HorarioEntrega;
                });

                // Each source is recorded as a referenced movement. Its Id string is what the
                // filter at the top compares against on a later import. NumeroEcf is the coupon's
                // sequential ECF number, or 0 for other types.
                movimentacoesReferenciadas.Add(new MovimentacaoReferenciadaDto()
                {
                    Numero = movimentacao.Numero,
                    Tipo = movimentacao.Tipo,
                    DataHoraEmissao = movimentacao.DataHoraEmissao,
                    NomePessoa = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                    MunicipioPessoa = movimentacao.Pessoa.EnderecoPrincipal?.Municipio?.Nome?.RemoverCaracteresNaoImprimiveis() ?? String.Empty,
                    BairroPessoa = movimentacao.Pessoa.EnderecoPrincipal?.Bairro?.RemoverCaracteresNaoImprimiveis() ?? String.Empty,
                    MovimentacaoReferencia = movimentacao.Id.ToString(),
                    NumeroEcf = movimentacao.To<CupomFiscal>()?.NumeroSequencialEcf ?? 0,
                    Total = movimentacao.Total
                });

                // All references gathered so far, including those from the origin DTO, are grouped
                // by type and ECF. Each group rewrites ObservacaoDocumentoImportado, so the value
                // left is the text of the last group. For example, two references numbered 10 and
                // 11 of one type give the plural type name followed by ": 10; 11; ".
                foreach (var documentoImportado in movimentacoesReferenciadas.GroupBy(g => new
                {
                    g.Tipo,
                    g.NumeroEcf
                }).Select(x => new
                {
                    Origem = x.Key.Tipo,
                    x.Key.NumeroEcf,
                    Documentos = string.Join("; ", x.Select(s => s.Numero))
                }).ToListEmptyWhenNull())
                {
                    if (documentoImportado.Documentos.Any())
                    {
                        // A ';' in the joined numbers means the group has more than one document,
                        // so the plural description from ObterTipoMovimentacaoPlural is used.
                        string documentos = documentoImportado.Documentos.Contains(";") ? ObterTipoMovimentacaoPlural(documentoImportado.Origem) : documentoImportado.Origem.RetornarDescricao();

                        documentos += $": {documentoImportado.Documentos}";

                        // A positive ECF number is appended padded to three digits, so ECF 3
                        // becomes " ECF: 003".
                        if (documentoImportado.NumeroEcf > 0)
                            documentos += $" ECF: {documentoImportado.NumeroEcf:000}";

                        dtoAtualizado.ObservacaoDocumentoImportado = $"{documentos}; ";
                    }
                }

                // The items to import depend on the target and the source. An NFS-e target takes
                // only service items. A DAV-OS or Orcamento imported into an NF-e takes no service
                // items when conjugated emission is off. Everything else keeps all items.
                // Cancelled items are always dropped.
                var itensOrigem =
                    (dtoAtualizado.Tipo == TipoMovimentacao.NotaFiscalServicoEletronica ? movimentacao.Itens.OfType<IItemServico>() :
                    (movimentacao is DocumentoAuxiliarVendaOrdemServico && !configuracoes.Saida.EmitirDocumentoFiscalConjugado.Valor && dtoAtualizado.Tipo == TipoMovimentacao.NotaFiscalEletronica) ? movimentacao.Itens.Where(x => !(x.ProdutoServico.Tipo == TipoProdutoServico.Servico)) :
                    (movimentacao is Orcamento && !configuracoes.Saida.EmitirDocumentoFiscalConjugado.Valor && dtoAtualizado.Tipo == TipoMovimentacao.NotaFiscalEletronica) ? movimentacao.Itens.Where(x => !(x.ProdutoServico.Tipo == TipoProdutoServico.Servico)) :
                    movimentacao.Itens).Where(a => !a.Cancelado);

                foreach (var item in itensOrigem)
                {
                    var produtoServicoEmpresa = listaProdutoEmpresa.FirstOrDefault(x => x.ProdutoServicoReferencia.Equals(item.ProdutoServico.ProdutoServicoReferencia));
                    var produtoEmpresa = produtoServicoEmpresa as ProdutoEmpresa;

                    // For a PedidoVenda source whose product has normal stock, and where negative
                    // stock is not allowed for that type, TemEstoque is tested with the item's
                    // quantity. The test also includes stock already held by DTO lines of the same
                    // product.
                    if (produtoEmpresa != null && produtoEmpresa.Estoque.IsNormal && movimentacao.Tipo == TipoMovimentacao.PedidoVenda &&
                        !configuracoes.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(movimentacao.Tipo))
                    {
                        try
                        {
                            var item1 =
                                item as IItemProduto;
                            var movimentacoes =
                                produtoEmpresa.Estoque.Criar(item1.EstoqueMovimentacao.Quantidade);

                            var estoques = (itensDto.Where(x => x.ProdutoServicoReferencia == produtoServicoEmpresa.ProdutoServicoReferencia))
                                .Select(x =>
                                    EstoqueProjection.Morfar(x.Estoque,
                                        0)).ToListEmptyWhenNull();

                            produtoEmpresa.TemEstoque(movimentacoes,
                                estoques,
                                configuracoes.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(movimentacao.Tipo),
                                configuracoes.Saida.MontarComposicaoAutomaticamente.Valor,
                                movimentacao.Tipo == TipoMovimentacao.PedidoVenda);
                        }
                        catch (Exception e)
                        {
                            // A failing stock test does not abort the import. The product
                            // description and the exception message are appended to Texto under a
                            // header written once, and the item is skipped.
                            if(string.IsNullOrEmpty(dtoAtualizado.Texto))
                                dtoAtualizado.Texto = "Produtos que não foram importados:\n";
                            dtoAtualizado.Texto += $"{produtoServicoEmpresa.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis()} - {e.Message}";
                            continue;
                        }
                    }

                    // Finding an existing line decides whether the item merges into it or becomes
                    // a new line. Service items match on product, quantity, unit price,
                    // HTML-stripped trimmed observation and application type. Coupon items match
                    // on ReferenciaItemDAV plus ":" plus the source number, or on an observation
                    // built from the origin note number and item number. All other items match on
                    // product and unit price.
                    ItemDto itemDto;
                    if (item is ItemDocumentoAuxiliarSaidaServico)
                    {
                        var itemServico = item.To<ItemDocumentoAuxiliarSaidaServico>();
                        itemDto = itensDto.FirstOrDefault(x => x.ProdutoServicoReferencia.Equals(itemServico.ProdutoServicoReferencia) &&
                                                               x.Quantidade.Equals(itemServico.Quantidade) &&
                                                               x.PrecoUnitario.Equals(itemServico.PrecoUnitario) &&
                                                               (String.IsNullOrEmpty(x.Observacao) ? String.Empty : x.Observacao.StripHtml().Trim()).Equals((String.IsNullOrEmpty(itemServico.Observacao) ? String.Empty : itemServico.Observacao.StripHtml().Trim())) &&
                                                               x.TipoAplicacaoServico.Equals(itemServico.TipoAplicacaoServico));
                    }
                    else if (movimentacao is CupomFiscal)
                        itemDto = itensDto.FirstOrDefault(x => x.ReferenciaItemDAV.Equals(item.ReferenciaItemDAV + ":" + movimentacao.Numero) ||
                                                               x.Observacao == (item.ItemOrigem is ItemDocument ? (item.ItemOrigem as ItemDocument).ItemOrigem?.ItemDocumentOrigem?.NumeroNotaFiscal.ToString() + "/" + (item.ItemOrigem as ItemDocument).ItemDocumentOrigem?.NumeroItem : null));
                    else
                        itemDto = itensDto.FirstOrDefault(x => x.ProdutoServicoReferencia.Equals(item.ProdutoServicoReferencia) &&
                                                               x.PrecoUnitario.Equals(item.PrecoUnitario));

                    // The federal taxation entry is looked up by the product's reference. Its
                    // saída PIS and COFINS fill lines that lack them.
                    var tributacaoFederal = tributacoesFederals.FirstOrDefault(x =>
                        x.Id.Equals(produtoServicoEmpresa.TributacaoFederalReferencia));

                    // ObterItemImportacaoParcial gives the quantities, discounts, expenses and
                    // stock to import for this item. When it returns null, the item is imported in
                    // full.
                    var itemImportacao = ObterItemImportacaoParcial(movimentacao, item);

                    // In a partial import, an item without partial data is not imported. Only the
                    // stock of its matching line is checked, and only for products.
                    if (itemImportacao.IsNull() && importacaoParcial)
                    {
                        if(produtoServicoEmpresa.Is<ProdutoEmpresa>())
                            VerificarEstoqueItem(movimentacao, itemDto, produtoServicoEmpresa as ProdutoEmpresa);
                        continue;
                    }

                    // A new line is created when nothing matched, or when the item has a special
                    // condition. Items with a special condition therefore never merge into an
                    // existing line.
                    if (itemDto.IsNull() || item is IItemDocumentoAuxiliarSaida &&
                        (item as IItemDocumentoAuxiliarSaida).CondicaoEspecial.IsNotNull())
                    {
                        // The new line is projected from the source item and then given the DTO's
                        // person, company, indicators, nature of operation and type. The fiscal
                        // steps below read these values.
                        var novoItem = ItemProjection.ProjectedAsDto(item);

                        novoItem.PessoaMovimentacao = dtoAtualizado.Pessoa;
                        novoItem.EmpresaMovimentacao = dtoAtualizado.Empresa;

                        novoItem.IndicadorPresencaCompradorMovimentacao = dtoAtualizado.IndicadorPresencaComprador;
                        novoItem.IndicadorOperacaoMovimentacao = dtoAtualizado.IndicadorOperacao;

                        novoItem.NaturezaOperacaoMovimentacao = dtoAtualizado.NaturezaOperacao;

                        novoItem.TipoMovimentacao = dtoAtualizado.Tipo;

                        movimentacao.ToDo<DocumentoFiscal>(x => 
                        {
                            x.AtualizarItemNaEntradaSaida(novoItem);
                        });
                        // For entry sources on a system-calculated DTO, the line is rebuilt by
                        // CriarItemMovimentacao. This happens after the domain update so the
                        // rebuild sees the updated values.
                        if (movimentacao is IMovimentacaoEntrada && dtoAtualizado.CalculadoPeloSistema)
                        {
                            item.ToDo<IItemEntradaProduto>(i => i.UsuarioAlteracaoPreco = novoItem.UsuarioAlteracaoPreco);

                            novoItem = await CriarItemMovimentacao(novoItem, usuarioIdentity);
                        }

                        if (novoItem.Pis.Is<PISCOFINSDtoNull>())
                        {
                            novoItem.Pis = PISCOFINSProjection.ProjectedAsDto(tributacaoFederal.TributacaoPisCofins.PISSaida);
                        }

                        if (novoItem.Cofins.Is<PISCOFINSDtoNull>())
                        {
                            novoItem.Cofins = PISCOFINSProjection.ProjectedAsDto(tributacaoFederal.TributacaoPisCofins.COFINSSaida);
                        }

                        // Lines from coupon, NFC-e or CF-e sources get the CFOP 5929 or 6929
                        // operation by UF and are locked against changing it. When that operation
                        // generates no commission, the seller is cleared.
                        if (movimentacao is CupomFiscal ||
                            movimentacao is NotaFiscalConsumidorEletronica ||
                            movimentacao is CupomFiscalEletronico)
                        {
                            novoItem.OperacaoFiscal = movimentacao.EmpresaPessoaMesmaUf ? operacaoFiscalInterna : operacaoFiscalExterna;

                            if (!novoItem.OperacaoFiscal.GeraComissao)
                                novoItem.VendedorResponsavel = new PessoaDtoNull();

                            novoItem.BloquearAlteracaoOperacaoFiscal = true;
                        }

                        // For entry sources not calculated by the system, InverterCstTributacao
                        // converts the line's tax codes against the company's record.
                        if (movimentacao is IMovimentacaoEntrada && !dtoAtualizado.CalculadoPeloSistema)
                            InverterCstTributacao(novoItem, item, empresa);

                        // With finality code 4, an auxiliary item keeps its own fiscal operation,
                        // overriding the one set above.
                        if(dtoAtualizado.FinalidadeEmissaoNfe.Codigo == 4 && item is IItemDocumentoAuxiliar)
                            novoItem.OperacaoFiscal = (item as IItemDocumentoAuxiliar).OperacaoFiscal.ProjectedAsDto();

                        // VerificarEstoqueItem's result decides whether the partial import may
                        // replace the line's stock. A true result leaves the stock as it is.
                        var canValidate = true;

                        if (produtoServicoEmpresa.Is<ProdutoEmpresa>())
                        {
                            canValidate = !VerificarEstoqueItem(movimentacao, novoItem, produtoServicoEmpresa as ProdutoEmpresa);
                        }

                        // Partial data overrides the quantities and discounts. Sending the line
                        // through Morfar and ProjectedAsDto recomputes its derived totals from the
                        // new values.
                        if (itemImportacao.IsNotNull())
                        {
                            novoItem.Quantidade = itemImportacao.QuantidadeImportar;
                            novoItem.QuantidadeInformada = itemImportacao.QuantidadeImportar;
                            novoItem.DescontoProporcional = itemImportacao.DescontoProporcional;
                            novoItem.DescontoDigitado = itemImportacao.DescontoDigitado;

                            if (canValidate)
                                novoItem.Estoque = EstoqueProjection.ProjectedAsDto(itemImportacao.ObterEstoqueImportar());

                            novoItem = ItemProjection.ProjectedAsDto(ItemProjection.Morfar(novoItem));
                        }

                        // Retained ICMS ST is calculated only when the DTO is not an auxiliary
                        // document and the source is not an entry.
                        if (!dtoAtualizado.IsDocumentoAuxiliar && !(movimentacao is IMovimentacaoEntrada))
                        {
                            CalcularIcmsStRetido(novoItem, null, novoItem.Percentual);
                        }

                        // New lines are numbered after the current count, so they follow the lines
                        // already present.
                        novoItem.Numero = itensDto.Count + 1;

                        // These totals are taken from the current source, so after several sources
                        // the DTO holds the values of the last one that produced a new line.
                        dtoAtualizado.TotalDescontoAplicado = movimentacao.TotalDescontoProporcional;
                        dtoAtualizado.TotalDescontoProdutos = movimentacao.TotalDescontosProdutos;

                        AtualizarTributacaoEstadual(novoItem, produtoEmpresa, item);

                        itensDto.Add(novoItem);

                        continue;
                    }

                    // In a partial merge, the imported quantity, stock, discounts and expenses are
                    // added to the matched line. For example, a line of 2 that receives a partial
                    // import of 3 ends with quantity 5.
                    if (itemImportacao.IsNotNull())
                    {
                        itemDto.Quantidade += itemImportacao.QuantidadeImportar;
                        itemDto.QuantidadeInformada += itemImportacao.QuantidadeImportar;

                        itemDto.Estoque = EstoqueProjection.ProjectedAsDto(
                            itemImportacao.ObterEstoqueImportado(EstoqueProjection.Morfar(itemDto.Estoque, 0)));

                        itemDto.Estoque.QuantidadeParaMontarComposicao +=
                            itemImportacao.EstoqueDisponivel.QuantidadeParaMontarComposicao;

                        itemDto.DescontoDigitado += itemImportacao.DescontoDigitado;
                        itemDto.DescontoProporcional += itemImportacao.DescontoProporcional;
                        itemDto.OutrasDespesasProporcional += itemImportacao.OutrasDespesasProporcional;
                        itemDto.OutrasDespesasDigitado += itemImportacao.OutrasDespesasDigitado;
                        
                        // Derived values are recomputed on a copy and copied back field by field,
                        // so the matched line object keeps its identity in itensDto.
                        var novoItemDto = ItemProjection.ProjectedAsDto(ItemProjection.Morfar(itemDto));

                        itemDto.TotalLiquido = novoItemDto.TotalLiquido;
                        itemDto.Total = novoItemDto.Total;
                        itemDto.TotalBruto = novoItemDto.TotalBruto;
                        itemDto.ValorLimiteDesconto = novoItemDto.ValorLimiteDesconto;
                        itemDto.Percentual = novoItemDto.Percentual;
                        itemDto.Pis = novoItemDto.Pis;
                        itemDto.Cofins = novoItemDto.Cofins;
                        itemDto.Ipi = novoItemDto.Ipi;
                        itemDto.Frete += item.To<IItemDocumentoAuxiliar>()?.Frete ?? 0.0M;
                    }
                    else
                    {
                        // A full merge adds the source item's quantity, expenses, discounts and
                        // totals to the matched line. For products, the two stock movements are
                        // combined through EstoqueMovimentacao.Criar.
                        itemDto.Quantidade += item.Quantidade;
                        itemDto.QuantidadeInformada += item.Quantidade;
                        if (item is IItemProduto)
                        {
                            var estoqueMovimentacao1 = EstoqueProjection.Morfar(itemDto.Estoque, 0).ObterEstoqueMovimentacao();
                            var estoqueMovimentacao = item.To<IItemProduto>().EstoqueMovimentacao;
                            var tesmes = estoqueMovimentacao.Criar(new List<EstoqueMovimentacao>() { estoqueMovimentacao1, estoqueMovimentacao });
                            itemDto.Estoque = EstoqueProjection.ProjectedAsDto(tesmes);
                            itemDto.Estoque.QuantidadeParaMontarComposicao +=
                                item.To<IItemProduto>().EstoqueMovimentacao.QuantidadeParaMontarComposicao;
                        }
                        itemDto.OutrasDespesasProporcional += item.OutrasDespesasProporcional;
                        itemDto.OutrasDespesasDigitado += item.OutrasDespesasDigitado;
                        itemDto.DescontoDigitado += item.DescontoDigitado;
                        itemDto.DescontoProporcional += item.DescontoProporcional;
                        itemDto.TotalLiquido += item.TotalLiquido;
                        itemDto.Total += item.Total;
                        itemDto.TotalBruto += item.TotalBruto;
                        itemDto.ValorLimiteDesconto += item.ValorLimiteDesconto;
                        itemDto.Frete += (item as IItemDocumentoAuxiliar)?.Frete ?? 0.0M;

                        // For NFC-e sources, the gross total is recomputed as quantity × unit
                        // price rounded to two decimals, for example 3 × 2.50 = 7.50. The net
                        // total is rebuilt from discounts, expenses, ST, IPI, freight and
                        // insurance instead of being summed.
                        if (movimentacao is NotaFiscalConsumidorEletronica)
                        {
                            itemDto.TotalBruto = (itemDto.Quantidade * itemDto.PrecoUnitario).ArredondarParaDuasCasasDecimais();
                            itemDto.TotalLiquido = (itemDto.TotalBruto - itemDto.DescontoDigitado - itemDto.DescontoProporcional +
                                                    itemDto.OutrasDespesasProporcional + itemDto.OutrasDespesasDigitado + itemDto.Percentual.ValorSt + itemDto.Ipi.Valor) + itemDto.Frete + itemDto.Seguro;
                        }

                        // For coupons, the unit price becomes the average over the merged
                        // quantity. Lines of 1 at 2.00 and 1 at 3.00 give 5.00 / 2 = 2.50. Taxes
                        // are then accumulated from the source item.
                        if(movimentacao is CupomFiscal)
                        {
                            itemDto.PrecoUnitario = itemDto.TotalBruto / itemDto.Quantidade;
                            itemDto.PrecoUnitarioInformado = itemDto.PrecoUnitario;
                            AcumularImpostos(itemDto, item);
                        }
                    }

                    // The merged line goes through the same post-processing as a new line. That
                    // covers entry recalculation, default PIS and COFINS, the coupon fiscal
                    // operation, CST inversion, the finality 4 override, the stock check and
                    // retained ST.
                    if(movimentacao is IMovimentacaoEntrada && dtoAtualizado.CalculadoPeloSistema)
                        itemDto = await CriarItemMovimentacao(itemDto, usuarioIdentity);

                    if (itemDto.Pis.Is<PISCOFINSDtoNull>())
                    {
                        itemDto.Pis = PISCOFINSProjection.ProjectedAsDto(tributacaoFederal.TributacaoPisCofins.PISSaida);
                    }

                    if (itemDto.Cofins.Is<PISCOFINSDtoNull>())
                    {
                        itemDto.Cofins = PISCOFINSProjection.ProjectedAsDto(tributacaoFederal.TributacaoPisCofins.COFINSSaida);
                    }

                    if (movimentacao is CupomFiscal ||
                        movimentacao is NotaFiscalConsumidorEletronica ||
                        movimentacao is CupomFiscalEletronico)
                    {
                        itemDto.OperacaoFiscal = movimentacao.EmpresaPessoaMesmaUf ? operacaoFiscalInterna : operacaoFiscalExterna;

                        if (!itemDto.OperacaoFiscal.GeraComissao)
                            itemDto.VendedorResponsavel = new PessoaDtoNull();

                        itemDto.BloquearAlteracaoOperacaoFiscal = true;
                    }

                    if (movimentacao is IMovimentacaoEntrada && !dtoAtualizado.CalculadoPeloSistema)
                        InverterCstTributacao(itemDto, item, empresa);

                    if(dtoAtualizado.FinalidadeEmissaoNfe.Codigo == 4 && item is IItemDocumentoAuxiliar)
                        itemDto.OperacaoFiscal = (item as IItemDocumentoAuxiliar).OperacaoFiscal.ProjectedAsDto();

                    if (produtoServicoEmpresa.Is<ProdutoEmpresa>())
                    {
                        VerificarEstoqueItem(movimentacao, itemDto, produtoServicoEmpresa as ProdutoEmpresa);
                    }

                    if (!dtoAtualizado.IsDocumentoAuxiliar && !(movimentacao is IMovimentacaoEntrada))
                    {
                        CalcularIcmsStRetido(itemDto, null, itemDto.Percentual);
                    }
                }

                // A history entry marked "Importado" is added while the source's situation stays
                // the same. The source is then saved with every field changed above.
                movimentacao.AdicionarHistoricoSemAlterarSituacao(FluentFactory<HistoricoFactory>.Init()
                     .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                     .SetarObservacao("Importado")
                     .SetarSituacaoMovimentacao(movimentacao.Situacao)
                     .Criar());

                _movimentacaoRepositoryWrite.Update(movimentacao);
            }

            // Every line is marked CalculadoPeloSistema and recomputed through Morfar and
            // ProjectedAsDto. Numero is copied back so that line numbering survives the round
            // trip.
            var listaNova = new List<ItemDto>();

            foreach (var grp in itensDto)
            {
                grp.CalculadoPeloSistema = true;
                var items1 = ItemProjection.ProjectedAsDto(ItemProjection.Morfar(grp));
                items1.Numero = grp.Numero;
                listaNova.Add(items1);
            }

            dtoAtualizado.Itens = listaNova;

            // The lists built in the loop replace the DTO's references. They already include the
            // origin's entries copied at the start.
            dtoAtualizado.MovimentacoesReferenciadas = movimentacoesReferenciadas;
            dtoAtualizado.DocumentosFiscaisReferenciados = documentoImportar;

            // NFC-e targets get their base fields filled from the configuration by
            // PreencherCamposBaseDto.
            if (dtoAtualizado.Tipo == TipoMovimentacao.NotaFiscalConsumidorEletronica)
            {
                PreencherCamposBaseDto(configuracoes, dtoAtualizado);
            }

            // A single cash payment becomes due today.
            if (dtoAtualizado.PagamentosRecebimentos.Count() == 1 && dtoAtualizado.PagamentosRecebimentos.FirstOrDefault().AVista)
                dtoAtualizado.PagamentosRecebimentos.FirstOrDefault().DataVencimento = DateTime.Today;

            // The DTO keeps a freight mode in two cases: a line carries freight, or no auxiliary
            // source uses mode 9. If every auxiliary source uses mode 9, or there are none, the
            // mode becomes 1. Otherwise it becomes the first non-9 mode found. For example,
            // sources with modes 9 and 0 and no freight fall to the else branch.
            if (dtoAtualizado.Itens.Sum(y => y.Frete) > 0 || !listaMovimentacoes.OfType<DocumentoAuxiliar>().Any(x => x.ModalidadeFrete.Codigo.Equals(9)))
            {
                if (listaMovimentacoes.OfType<DocumentoAuxiliar>().All(x => x.ModalidadeFrete.Codigo.Equals(9)))
                {
                    dtoAtualizado.ModalidadeFrete.Codigo = 1;
                    dtoAtualizado.ModalidadeFrete.Descricao =
                        ((CodigoDescricao)new PorContaDestinatarioRemetente()).Descricao;
                }
                else
                {
                    dtoAtualizado.ModalidadeFrete.Codigo =
                        listaMovimentacoes.OfType<DocumentoAuxiliar>().Where(x => x.ModalidadeFrete.Codigo != 9)
                            .FirstOrDefault()
                            .ModalidadeFrete.Codigo;
                    dtoAtualizado.ModalidadeFrete.Descricao =
                        listaMovimentacoes.OfType<DocumentoAuxiliar>().Where(x => x.ModalidadeFrete.Codigo != 9)
                            .FirstOrDefault()
                            .ModalidadeFrete.Descricao;
                }
            }
            else
            {
                // In this branch no line carries freight and at least one auxiliary source uses
                // mode 9. The DTO is set to no freight, and any carrier is dropped.
                dtoAtualizado.ModalidadeFrete.Codigo = 9;
                dtoAtualizado.ModalidadeFrete.Descricao =
                    ((CodigoDescricao)new SemFrete()).Descricao;

                if (dtoAtualizado.Transportadora.Is<PessoaDto>())
                    dtoAtualizado.Transportadora = new PessoaDtoNull();
            }

            return dtoAtualizado;
        }
    }
}
