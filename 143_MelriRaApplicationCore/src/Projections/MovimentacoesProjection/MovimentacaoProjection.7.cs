using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
  public static partial class MovimentacaoProjection
  {
    public static MovimentacaoGestaoEmpresarialDto ProjectedAsGestaoEmpresarialDto(Movimentacao movimentacao)
    {
      // A null source yields a null DTO rather than an empty one, so callers must check the
      // result.
      if (movimentacao == null)
        return (MovimentacaoGestaoEmpresarialDto) null;
      // VariacaoFinanceira is derived from the direction of the movement: an entrada maps to
      // "PAGAR", anything else to "RECEBER". CategoriaFinanceira and CentroCusto are projected
      // only when present and otherwise stay null. Observacoes depends on two configuration lists
      // taken from the DadosConfiguracoesServiceApp singleton at the moment of projection.
      MovimentacaoGestaoEmpresarialDto movimentacaoDto = new MovimentacaoGestaoEmpresarialDto()
      {
        Id = movimentacao.Id.ToString(),
        DataHoraMovimentacao = movimentacao.Data,
        VariacaoFinanceira = movimentacao.TipoMovimentacao.Entrada ? "PAGAR" : "RECEBER",
        TotalMovimentacao = movimentacao.TotalR,
        TotalProdutos = movimentacao.TotalProdutos,
        TotalServicos = movimentacao.TotalServicos,
        TotalDescontos = movimentacao.TotalDescontos,
        TotalOutrasDespesas = movimentacao.TotalOutrasDespesas,
        EntidadeCliente = PessoaProjection.ProjectedAsViewDto(movimentacao.Cliente),
        EntidadeFornecedor = PessoaProjection.ProjectedAsViewDto(movimentacao.Fornecedor),
        EntidadeFornecedorComissionado = PessoaProjection.ProjectedAsViewDto(movimentacao.FornecedorComissionado),
        EntidadeOrigem = EntidadeOrigemProjection.ProjectedAsViewDto(movimentacao.EntidadeOrigem),
        EntidadeOrigemRtv = EntidadeOrigemProjection.ProjectedAsViewDto(movimentacao.EntidadeOrigemRtv),
        EntidadeDestino = EntidadeOrigemProjection.ProjectedAsViewDto(movimentacao.EntidadeDestino),
        EntidadeDestinoRtv = EntidadeOrigemProjection.ProjectedAsViewDto(movimentacao.EntidadeDestinoRtv),
        OperacaoComercial = OperacaoComercialProjection.ProjectedAsViewDto(movimentacao.OperacaoComercial),
        StatusMovimentacao = movimentacao.StatusMovimentacao.StatusMovimentacao.ToString(),
        TipoMovimentacaoToText = movimentacao.TipoMovimentacao?.Descricao ?? string.Empty,
        DataHoraCadastro = movimentacao.DataCadastro,
        Observacao = movimentacao.GetObservacao(),
        OrdemCompra = movimentacao.OrdemCompra,
        CategoriaFinanceira = movimentacao.CategoriaFinanceira != null ? CategoriaFinanceiraProjection.ProjectedAsViewDto(movimentacao.CategoriaFinanceira) : (ViewDto<CategoriaFinanceiraViewDto>) null,
        CentroCusto = movimentacao.CentroCusto != null ? CentroCustoProjection.ProjectedAsViewDto(movimentacao.CentroCusto) : (ViewDto<CentroCustoViewDto>) null,
        Observacoes = movimentacao.ObterListaObservacoesFichaDigital(DadosConfiguracoesServiceApp.Instance.GetConfiguracoesFichaInspecaoOrigens(), DadosConfiguracoesServiceApp.Instance.GetConfiguracoesItensImagemInspecao())
      };
      // The access key is copied only for electronic fiscal coupons; other types leave ChaveAcesso
      // unset.
      HelperObject.ToDo<CupomFiscalEletronico>((object) movimentacao, cfe => movimentacaoDto.ChaveAcesso = cfe.ChaveAcesso.ToStringEmptyWhenNull());
      // For delivery documents, DataHoraEntradaSaida is taken from the departure time. A
      // NotaFiscal match afterwards replaces it with its own entry/exit time.
      HelperObject.ToDo<DocumentoAuxiliarVendaDelivery>((object) movimentacao, documentoAuxiliarVenda => movimentacaoDto.DataHoraEntradaSaida = documentoAuxiliarVenda.DataHoraSaida);
      // For a NotaFiscal, additional data, the entry/exit time and a vehicle label are copied.
      HelperObject.ToDo<NotaFiscal>((object) movimentacao, notaFiscal =>
      {
        movimentacaoDto.DadosAdicionais = notaFiscal.DadosAdicionais.ToStringEmptyWhenNull();
        movimentacaoDto.DataHoraEntradaSaida = notaFiscal.DataHoraEntradaSaida;
        string placa = notaFiscal.Veiculo?.Placa;
        // The vehicle label is empty when there is no vehicle or the plate is null or empty.
        // Otherwise it is plate, dash, state abbreviation; for example, plate ABC1D23 in state SP
        // gives "ABC1D23 - SP".
        movimentacaoDto.VeiculoToText = placa == null || HelperString.IsNullOrEmpty(placa) ? string.Empty : string.Format("{0} - {1}", (object) notaFiscal.Veiculo.Placa, (object) notaFiscal.Veiculo.Uf.Sigla);
      });
      // Manual notes always get a NaturezaOperacaoDescricao, even when they carry no natureza of
      // their own.
      HelperObject.ToDo<NotaFiscalManual>((object) movimentacao, notaManual =>
      {
        string str;
        // With no natureza on the note, the description falls back to the entry in the static
        // NaturezasOperacao.Dados list whose Codigo is 23.
        if (!HelperObject.IsNotNull((object) notaManual.NaturezaOperacao))
          str = Enumerable.FirstOrDefault<INaturezaOperacao>((IEnumerable<INaturezaOperacao>) NaturezasOperacao.Dados, x => x.Codigo == 23L).Descricao.ToStringEmptyWhenNull();
        else
          str = notaManual.NaturezaOperacao?.Descricao.ToStringEmptyWhenNull() ?? string.Empty;
        movimentacaoDto.NaturezaOperacaoDescricao = str;
      });
      // If the object is also a NotaFiscal, this runs after the NotaFiscalManual lambda and its
      // description is the one kept. A null natureza becomes an empty string.
      HelperObject.ToDo<NotaFiscal>((object) movimentacao, notaFiscal => movimentacaoDto.NaturezaOperacaoDescricao = notaFiscal.NaturezaOperacao?.Descricao.ToStringEmptyWhenNull() ?? string.Empty);
      // The vendor and technician names are empty strings when no vendor or technician is
      // assigned, never null.
      HelperObject.ToDo<IMovimentacaoVendedor>((object) movimentacao, movimentacaoVendedor => movimentacaoDto.VendedorResponsavel = movimentacaoVendedor.Vendedor?.Nome.ToStringEmptyWhenNull() ?? string.Empty);
      HelperObject.ToDo<IMovimentacaoTecnico>((object) movimentacao, movimentacaoTecnico => movimentacaoDto.TecnicoResponsavel = movimentacaoTecnico.Tecnico?.Nome.ToStringEmptyWhenNull() ?? string.Empty);
      HelperObject.ToDo<PreVenda>((object) movimentacao, preVenda => movimentacaoDto.Observacao = preVenda.Observacao.ToStringEmptyWhenNull());
      // DocumentoAuxiliar supplies the freight, insurance and tax totals, and it overrides
      // Observacao set earlier, including the PreVenda value.
      HelperObject.ToDo<DocumentoAuxiliar>((object) movimentacao, documentoAuxiliar =>
      {
        movimentacaoDto.TotalFrete = documentoAuxiliar.TotalFrete;
        movimentacaoDto.TotalSeguro = documentoAuxiliar.TotalSeguro;
        movimentacaoDto.TotalIpi = documentoAuxiliar.TotalIpi;
        movimentacaoDto.TotalBaseCalculoSubstituicaoTributaria = documentoAuxiliar.TotalBaseCalculoSubstituicaoTributaria;
        movimentacaoDto.TotalSubstituicaoTributaria = documentoAuxiliar.TotalSubstituicaoTributaria;
        movimentacaoDto.TotalIss = documentoAuxiliar.TotalIss;
        movimentacaoDto.Observacao = documentoAuxiliar.Observacao.ToStringEmptyWhenNull();
      });
      // The change amount is computed by the payment interface itself, through ObterValorTroco.
      HelperObject.ToDo<IMovimentacaoPagamento>((object) movimentacao, x => movimentacaoDto.Troco = x.ObterValorTroco());
      HelperObject.ToDo<IMovimentacaoPedidoMobile>((object) movimentacao, x => movimentacaoDto.IsVendaMobile = x.IsVendaMobile);
      // For service-order documents, the attached objects are projected, along with the status
      // description. A missing status or status description gives an empty string.
      HelperObject.ToDo<DocumentoAuxiliarVendaOrdemServico>((object) movimentacao, documentoAuxiliarVendaOrdemServico =>
      {
        movimentacaoDto.Objetos = ObjetoMovimentacaoProjection.ProjectedAsGestaoEmpresarialCollectionDto(documentoAuxiliarVendaOrdemServico.Objetos);
        movimentacaoDto.TipoStatusDocumentoAuxiliarOrdemServicoDescricao = documentoAuxiliarVendaOrdemServico.StatusDocumentoAuxiliarOrdemServico?.Status?.Descricao.ToStringEmptyWhenNull() ?? string.Empty;
      });
      // The installment list and a text summary of the payment form both come from the same
      // PagamentoRecebimento aggregate.
      HelperObject.ToDo<IMovimentacaoPagamentoRecebimento>((object) movimentacao, movimentacaoPagamentoRecebimento =>
      {
        movimentacaoDto.PagamentosRecebimentos = MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos.PagamentoRecebimentoProjection.ProjectedAsGestaoEmpresarialCollectionDto(movimentacaoPagamentoRecebimento.PagamentoRecebimento.Parcelas);
        movimentacaoDto.ResumoFormaPagamentoToText = movimentacaoPagamentoRecebimento.PagamentoRecebimento.ObterDescricaoFormaPagamento();
      });
      // RegistroVenda runs late, so its observation and freight replace the values set from
      // DocumentoAuxiliar. Its observation is assigned without empty-string conversion.
      HelperObject.ToDo<RegistroVenda>((object) movimentacao, registroVenda =>
      {
        movimentacaoDto.Observacao = registroVenda.Observacao;
        movimentacaoDto.TotalFrete = registroVenda.Frete;
      });
      // Only NFC-e documents carry the financial item reference. For other types it stays at the
      // DTO default.
      HelperObject.ToDo<NotaFiscalConsumidorEletronica>((object) movimentacao, nfce => movimentacaoDto.MovimentacaoItemFinanceiro = nfce.MovimentacaoItemFinanceiro);
      return movimentacaoDto;
    }

    /// <summary>
    /// Builds the report DTO in the same two-phase way: common fields first, then type-specific
    /// lambdas that refine or overwrite them. Total and TotalBruto both start from TotalR, and
    /// VariacaoFinanceira, category, cost center, client, supplier and operation are null-safe.
    /// Order matters here because later lambdas read values that earlier ones set.
    /// </summary>
    public static MovimentacaoRelatorioBaseDto ProjectedAsRelatorioBase(Movimentacao movimentacao)
    {
      // Null input returns null, matching ProjectedAsGestaoEmpresarialDto.
      if (movimentacao == null)
        return (MovimentacaoRelatorioBaseDto) null;
      MovimentacaoRelatorioBaseDto movimentacaoRelatorioBaseDto = new MovimentacaoRelatorioBaseDto()
      {
        Id = movimentacao.Id.ToString(),
        DataHoraMovimentacao = movimentacao.Data,
        Total = movimentacao.TotalR,
        TotalBruto = movimentacao.TotalR,
        TotalProdutos = movimentacao.TotalProdutos,
        TotalServicos = movimentacao.TotalServicos,
        TotalDesconto = movimentacao.TotalDescontos,
        TotalOutrasDespesas = movimentacao.TotalOutrasDespesas,
        VariacaoFinanceira = movimentacao.TipoMovimentacao?.EntradaSaida,
        CategoriaFinanceira = movimentacao.CategoriaFinanceira?.Descricao,
        CentroCusto = movimentacao.CentroCusto?.Descricao,
        Cliente = movimentacao.Cliente?.Nome,
        Fornecedor = movimentacao.Fornecedor?.Nome,
        InformacaoEntidadeOrigem = movimentacao.EntidadeOrigem?.ToString() ?? string.Empty,
        InformacaoEntidadeOrigemRtv = movimentacao.EntidadeOrigemRtv?.ToString() ?? string.Empty,
        InformacaoEntidadeDestino = movimentacao.EntidadeDestino?.ToString() ?? string.Empty,
        InformacaoEntidadeDestinoRtv = movimentacao.EntidadeDestinoRtv?.ToString() ?? string.Empty,
        OperacaoComercial = movimentacao.OperacaoComercial?.Descricao,
        StatusDocumento = movimentacao.StatusMovimentacao.StatusMovimentacao.ToString(),
        DataHoraCadastro = movimentacao.DataCadastro,
        DataHoraSaida = movimentacao.DataEfetivacao,
        Observacao = movimentacao.GetObservacao(),
        OrdemCompra = movimentacao.OrdemCompra,
        NotaFiscalChaveAcesso = movimentacao.GetNotasFiscaisChavesAcesso()
      };
      // For fiscal coupons, TotalBruto becomes the subtotal before adjustments and Total becomes
      // the coupon's own total. So a coupon with SubTotalR 100 and TotalR 90 reports 100 gross and
      // 90 net.
      HelperObject.ToDo<CupomFiscal>((object) movimentacao, cupomFiscal =>
      {
        movimentacaoRelatorioBaseDto.TotalBruto = cupomFiscal.SubTotalR;
        movimentacaoRelatorioBaseDto.Total = cupomFiscal.TotalR;
        movimentacaoRelatorioBaseDto.NumeroFabricacao = cupomFiscal.NumeroFabricacao.ToStringEmptyWhenNull();
      });
      // Payment data: the cash and term totals, the payment form text, the payment species text,
      // and a per-species value listing.
      HelperObject.ToDo<IMovimentacaoPagamentoRecebimento>((object) movimentacao, m =>
      {
        movimentacaoRelatorioBaseDto.TotalAVista = m.PagamentoRecebimento.TotalAVista;
        movimentacaoRelatorioBaseDto.TotalAPrazo = m.PagamentoRecebimento.TotalAPrazo;
        movimentacaoRelatorioBaseDto.FormaPagamento = m.PagamentoRecebimento.ObterDescricaoFormaPagamento();
        movimentacaoRelatorioBaseDto.EspeciesPagamentoToText = m.PagamentoRecebimento.ObterDescricaoEspeciePagamento();
        // The per-species listing receives TotalBruto as already set. This lambda must therefore
        // run after the CupomFiscal one, so that coupons pass their subtotal instead of TotalR.
        movimentacaoRelatorioBaseDto.ListaFormaDePagamentoValor = m.PagamentoRecebimento.ObterDescricaoEspeciePagamentoValor(movimentacaoRelatorioBaseDto.TotalBruto, movimentacao);
      });
      // For purchase orders, FormaPagamento is replaced by the order's own payment form
      // description, and may be null when that form is absent.
      HelperObject.ToDo<PedidoCompra>((object) movimentacao, x => movimentacaoRelatorioBaseDto.FormaPagamento = x.FormaPagamento?.Descricao.ToStringEmptyWhenNull());
      HelperObject.ToDo<RegistroVenda>((object) movimentacao, registroVenda =>
      {
        // Sales records re-read their totals through the Movimentacao type, which selects the
        // members declared on that base class.
        movimentacaoRelatorioBaseDto.TotalProdutos = ((Movimentacao) registroVenda).TotalProdutos;
        movimentacaoRelatorioBaseDto.TotalServicos = ((Movimentacao) registroVenda).TotalServicos;
        movimentacaoRelatorioBaseDto.TotalDesconto = ((Movimentacao) registroVenda).TotalDescontos;
        movimentacaoRelatorioBaseDto.TotalOutrasDespesas = ((Movimentacao) registroVenda).TotalOutrasDespesas;
      });
      // For fiscal documents: model, series, product and service totals, freight, insurance and
      // the tax totals with their calculation bases. Members declared on DocumentoAuxiliar are
      // read through an explicit cast to that type.
      HelperObject.ToDo<DocumentoFiscal>((object) movimentacao, documentoFiscal =>
      {
        movimentacaoRelatorioBaseDto.Modelo = documentoFiscal.Modelo.Modelo;
        movimentacaoRelatorioBaseDto.Serie = documentoFiscal.Serie;
        movimentacaoRelatorioBaseDto.TotalProdutos = ((Movimentacao) documentoFiscal).TotalProdutos;
        movimentacaoRelatorioBaseDto.TotalServicos = ((Movimentacao) documentoFiscal).TotalServicos;
        movimentacaoRelatorioBaseDto.TotalDesconto = ((Movimentacao) documentoFiscal).TotalDescontos;
        movimentacaoRelatorioBaseDto.TotalOutrasDespesas = ((Movimentacao) documentoFiscal).TotalOutrasDespesas;
        movimentacaoRelatorioBaseDto.TotalFrete = ((DocumentoAuxiliar) documentoFiscal).TotalFrete;
        movimentacaoRelatorioBaseDto.TotalSeguro = ((DocumentoAuxiliar) documentoFiscal).TotalSeguro;
        movimentacaoRelatorioBaseDto.TotalAproximadoDosImpostos = documentoFiscal.TotalAproximadoImpostos;
        movimentacaoRelatorioBaseDto.TotalPis = documentoFiscal.TotalPis;
        movimentacaoRelatorioBaseDto.TotalCofins = documentoFiscal.TotalCofins;
        movimentacaoRelatorioBaseDto.TotalIss = ((DocumentoAuxiliar) documentoFiscal).TotalIss;
        movimentacaoRelatorioBaseDto.TotalBaseCalculoIss = documentoFiscal.TotalBaseCalculoIss;
        movimentacaoRelatorioBaseDto.TotalIcms = ((DocumentoAuxiliar) documentoFiscal).TotalIcms;
        movimentacaoRelatorioBaseDto.TotalBaseCalculoIcms = documentoFiscal.TotalBaseCalculoIcms;
        movimentacaoRelatorioBaseDto.TotalIpi = ((DocumentoAuxiliar) documentoFiscal).TotalIpi;
        movimentacaoRelatorioBaseDto.TotalSubstituicaoTributaria = ((DocumentoAuxiliar) documentoFiscal).TotalSubstituicaoTributaria;
        movimentacaoRelatorioBaseDto.TotalBaseCalculoSubstituicaoTributaria = ((DocumentoAuxiliar) documentoFiscal).TotalBaseCalculoSubstituicaoTributaria;
        // DataHoraEntradaSaida comes from ObterDataEfetivacao(), while DataHoraSaida was set
        // earlier from the DataEfetivacao property. The two may differ.
        movimentacaoRelatorioBaseDto.DataHoraEntradaSaida = documentoFiscal.ObterDataEfetivacao();
      });
      // Electronic fiscal documents add the access key, import tax, destination-state ICMS and the
      // destination poverty-fund total.
      HelperObject.ToDo<DocumentoFiscalEletronico>((object) movimentacao, documentoFiscalEletronico =>
      {
        movimentacaoRelatorioBaseDto.ChaveAcesso = documentoFiscalEletronico.ChaveAcesso.ToStringEmptyWhenNull();
        movimentacaoRelatorioBaseDto.TotalImpostoImportacao = documentoFiscalEletronico.TotalImpostoImportacao;
        movimentacaoRelatorioBaseDto.TotalIcmsUfDestinatario = documentoFiscalEletronico.TotalIcmsUfDestinatario;
        movimentacaoRelatorioBaseDto.TotalFundoCombatePobrezaUfDestinatario = documentoFiscalEletronico.TotalFundoCombatePobrezaUfDestinatario;
      });
      // FinalidadeEmissaoNfe is read through the CodigoDescricao type to reach its description
      // text.
      HelperObject.ToDo<NotaFiscal>((object) movimentacao, notaFiscal =>
      {
        movimentacaoRelatorioBaseDto.Finalidade = ((CodigoDescricao) notaFiscal.FinalidadeEmissaoNfe).Descricao;
        movimentacaoRelatorioBaseDto.NaturezaOperacao = notaFiscal.NaturezaOperacao.Descricao;
      });
      // Purchase and service notes set ChaveAcesso after the DocumentoFiscalEletronico lambda, so
      // their key is the one kept when both match.
      HelperObject.ToDo<NotaFiscalCompra>((object) movimentacao, notaFiscalCompra => movimentacaoRelatorioBaseDto.ChaveAcesso = notaFiscalCompra.ChaveAcesso.ToStringEmptyWhenNull());
      HelperObject.ToDo<NotaFiscalServico>((object) movimentacao, notaFiscalServico => movimentacaoRelatorioBaseDto.ChaveAcesso = notaFiscalServico.ChaveAcesso.ToStringEmptyWhenNull());
      // Convenio fields are filled only when the convenio is a JuridicaHistorico with convenio
      // data. The name has non-printable characters removed, and a null name becomes an empty
      // string.
      HelperObject.ToDo<IMovimentacaoConvenio>((object) movimentacao, notaFiscalEletronica =>
      {
        PessoaHistorico convenio = notaFiscalEletronica.Convenio;
        movimentacaoRelatorioBaseDto.Convenio = (convenio != null ? HelperString.RemoverCaracteresNaoImprimiveis(convenio.Nome.ToStringEmptyWhenNull()) : (string) null) ?? string.Empty;
        PessoaHistorico convenioDesconto = notaFiscalEletronica.Convenio;
        // With no convenio, or no convenio data on it, the discount is 0.
        movimentacaoRelatorioBaseDto.DescontoConvenio = (convenioDesconto != null ? HelperObject.To<JuridicaHistorico>((object) convenioDesconto)?.Convenio?.Desconto : new decimal?()) ?? 0M;
        PessoaHistorico convenioTipoDesconto = notaFiscalEletronica.Convenio;
        // The discount type falls back to the enum's default (zero) value under the same
        // conditions.
        movimentacaoRelatorioBaseDto.TipoDescontoConvenio = (convenioTipoDesconto != null ? HelperObject.To<JuridicaHistorico>((object) convenioTipoDesconto)?.Convenio?.TipoDesconto : new TipoDescontoConvenio?()) ?? default(TipoDescontoConvenio);
      });
      // Only forecast documents carry DataHoraPrevisao.
      HelperObject.ToDo<DocumentoAuxiliarPrevisao>((object) movimentacao, documentoAuxiliarPrevisao => movimentacaoRelatorioBaseDto.DataHoraPrevisao = documentoAuxiliarPrevisao.DataHoraPrevisao);
      // The commission percentage applies only when the vendor is a FisicaHistorico with vendor
      // data. In every other case, including no vendor, it is 0.
      HelperObject.ToDo<IMovimentacaoVendedor>((object) movimentacao, movimentacaoVendedor =>
      {
        PessoaHistorico pessoaVendedor = movimentacaoVendedor.Vendedor;
        VendedorHistorico vendedor = (pessoaVendedor != null ? HelperObject.To<FisicaHistorico>((object) pessoaVendedor) : (FisicaHistorico) null)?.Vendedor;
        // PercentualComissao is read through the ColaboradorHistorico type.
        movimentacaoRelatorioBaseDto.PercentualComissao = vendedor != null ? ((ColaboradorHistorico) vendedor).PercentualComissao : 0M;
      });
      // This replaces the Observacao from GetObservacao() for auxiliary documents and assigns the
      // raw value, which is not converted to an empty string.
      HelperObject.ToDo<DocumentoAuxiliar>((object) movimentacao, documentoAuxiliar => movimentacaoRelatorioBaseDto.Observacao = documentoAuxiliar.Observacao);
      // Referenced movimentacoes are projected for any type that implements the efetivacao
      // interface.
      HelperObject.ToDo<IMovimentacaoEfetivacao>((object) movimentacao, x => movimentacaoRelatorioBaseDto.MovimentacoesReferenciadas = MovimentacaoReferenciadaProjection.ProjectedAsMovimentacaoReferenciadaRelatorioCollectionDto(x.MovimentacoesReferenciadas));
      // Select is deferred, so these DTOs are built each time the sequence is enumerated, from the
      // collection as it is then. A null collection leaves the property null.
      HelperObject.ToDo<IDocumentoFiscalEletronico>((object) movimentacao, x => movimentacaoRelatorioBaseDto.DocumentosFiscaisReferenciados = x.DocumentosFiscaisReferenciados?.Select(y => new DocumentoReferenciadoRelatorioDto()
      {
        InformacaoRelatorioToText = y.InformacaoRelatorioToText
      }));
      return movimentacaoRelatorioBaseDto;
    }

    /// <summary>
    /// Projects a single item for reports. Totals come from the *R members, and the product codes
    /// come from a lookup in the cadastral cache.
    /// </summary>
    public static ItemRelatorioBaseDto ProjectedAsItemRelatorioBase(IItem item)
    {
      // Null item returns null.
      if (item == null)
        return (ItemRelatorioBaseDto) null;
      ItemRelatorioBaseDto dto = new ItemRelatorioBaseDto()
      {
        Id = item.Id.ToString(),
        DataHoraMovimentacao = item.Data,
        Descricao = item.Descricao,
        Quantidade = item.QuantidadeEstoque,
        Preco = item.PrecoR,
        TotalTabela = item.TotalTabelaR,
        Total = item.TotalR,
        ValorDesconto = item.ValorDescontoR,
        ValorOutrasDespesas = item.ValorOutrasDespesasR,
        Percentual = item.Percentual,
        TipoMovimentacao = item.Movimentacao?.TipoMovimentacao?.Descricao,
        TipoItem = item.TipoItem?.Descricao
      };
      // The lookup runs only when the item references a ProdutoServicoEmpresa and the static cache
      // is loaded. If the reference, the cache, a matching Id or its ProdutoServico is missing,
      // the barcode, code, application and observation stay unset.
      if ((object) item.ProdutoServicoEmpresaReferencia != null && DadosCadastrais.ProdutosServicosEmpresa != null)
      {
        // Linear search of the cached list, comparing each entry's Id with the item's reference.
        ProdutoServicoEmpresa produtoServicoEmpresa = ((IEnumerable<ProdutoServicoEmpresa>) DadosCadastrais.ProdutosServicosEmpresa).FirstOrDefault<ProdutoServicoEmpresa>(p => ((EntityBase) p).Id.Equals(item.ProdutoServicoEmpresaReferencia));
        if (produtoServicoEmpresa != null)
        {
          ProdutoServico produtoServico = produtoServicoEmpresa.ProdutoServico;
          if (produtoServico != null)
          {
            // Missing barcode or custom code becomes an empty string, so the report never prints
            // null.
            dto.CodBarras = produtoServico.CodigoBarras ?? string.Empty;
            dto.CodProduto = produtoServico.CodigoPersonalizado ?? string.Empty;
            dto.Aplicacao = produtoServico.Aplicacao.ToStringEmptyWhenNull();
            dto.Observacao = produtoServico.Observacao.ToStringEmptyWhenNull();
          }
        }
      }
      // Coupon items report both the net total (TotalR) and the gross subtotal (SubTotalR).
      HelperObject.ToDo<IItemCupomFiscal>((object) item, x =>
      {
        dto.TotalLiquido = x.TotalR;
        dto.TotalBruto = x.SubTotalR;
      });
      // The CFOP code comes from the item's fiscal operation.
      HelperObject.ToDo<IItemDocumentoAuxiliar>((object) item, x => dto.Cfop = x.OperacaoFiscal.Cfop.Codigo);
      HelperObject.ToDo<IItemDocumentoAuxiliarProduto>((object) item, i =>
      {
        // PercentualIcms is set only when the item's Percentual is an IPercentualTributado, and it
        // is read through the IPercentualIcms type.
        HelperObject.ToDo<IPercentualTributado>((object) i.Percentual, p => dto.PercentualIcms = ((IPercentualIcms) p).PercentualIcms);
        // Stock information is built from the product's stock movement, read through IItemProduto,
        // and is never null.
        dto.InformacaoEstoque = i.ObterInformacaoAdicionaisProduto(((IItemProduto) i).EstoqueMovimentacao).ToStringEmptyWhenNull();
      });
      return dto;
    }
  }
}
