using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.NsCMNsBS;
using MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.IsPI;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesMunicipal;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.ProdutosServicosHistorico;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    /// <summary>
    /// Static extension methods only; no state is kept between calls, so every projection and
    /// rebuild depends only on its argument.
    /// </summary>
    public static class ItemProjection
    {
        public static ItemDto ProjectedAsDto(this IItem item)
        {
            // A null item yields the ItemDtoNull null object rather than null; Morfar recognises
            // that type and turns it back into a null item.
            if (item.IsNull()) { return new ItemDtoNull(); }
            // QuantidadeInformada and PrecoUnitarioInformado start as the item's own quantity and
            // price, and IndicadorEscalaRelevante starts as the first entry of
            // IndicadoresEscalaRelevante.Dados. Later blocks replace these for entry items and
            // fiscal products.
            var dto = new ItemDto
            {
                Numero = item.Numero,
                Quantidade = item.Quantidade,
                PrecoUnitario = item.PrecoUnitario,
                DescontoDigitado = item.DescontoDigitado,
                DescontoProporcional = item.DescontoProporcional,
                TotalDesconto = item.TotalDesconto,
                OutrasDespesasProporcional = item.OutrasDespesasProporcional,
                OutrasDespesasDigitado = item.OutrasDespesasDigitado,
                TotalOutrasDespesas = item.TotalOutrasDespesas,
                DataHora = item.DataHora,
                Observacao = item.Observacao.ToStringEmptyWhenNull(),
                ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia.ToString(),
                ProdutoServico = item.ProdutoServico.ProjectedProdutoServicoHistoricoAsDto(),
                QuantidadeInformada = item.Quantidade,
                PrecoUnitarioInformado = item.PrecoUnitario,
                NcmNbs = item.NCMNBS.ProjectedAsDto(),
                UnidadeMedida = item.ProdutoServico.UnidadeMedida.ProjectedAsUnidadeMedidaHistoricoDto(),
                Total = item.Total,
                TotalLiquido = item.TotalLiquido,
                TotalBruto = item.TotalBruto,
                ObservacaoDigitada = item.ObservacaoDigitada.ToStringEmptyWhenNull(),
                NumeroPedidoCompra = item.NumeroPedidoCompra.ToStringEmptyWhenNull(),
                NumeroItemPedidoCompra = item.NumeroItemPedidoCompra.ToStringEmptyWhenNull(),
                Cancelado = item.Cancelado,
                Autorizacoes = item.Autorizacoes.ProjectedAsCollectionDto(),
                CalculadoPeloSistema = item.CalculadoPeloSistema,
                PercentualComissao = item.ProdutoServico.PercentualComissao,
                ValorLimiteDesconto = item.ValorLimiteDesconto,
                IndicadorEscalaRelevante = IndicadoresEscalaRelevante.Dados.FirstOrDefault().ProjectedAsDto(),
                PropriedadesValidas = item.PropriedadesValidas
            };

            item.ToDo<IItemSaidaProduto>(itemProduto =>
            {
                dto.ComponentesRemovidos = itemProduto.ComponentesRemovidos.ProjectedAsCollectionDto();
                dto.DepartamentoReferencia = itemProduto.DepartamentoReferencia.ToStringOrEmpty();
            });
            // Export details are copied only by this block; Morfar passes them to the fiscal
            // builder and not to the auxiliary one.
            item.ToDo<IItemDocumentoFiscalSaidaProdutoExportacao>(exportacao =>
            {
                dto.DetalhesExportacao = exportacao.DetalhesExportacao.ProjectedAsCollectionDto();
            });
            // The fuel tanks of a fuel entry item are carried as a collection and rebuilt in
            // Morfar through Tanques.MorfarCollection.
            item.ToDo<IItemDocumentoFiscalEntradaCombustivel>(combustivel => { dto.Tanques = combustivel.TanquesCombustivel.ProjectedAsCollectionDto(); });
            // Replaces the quantity and unit price copied in the initializer with the values
            // stored in the item's quantity and price conversion. Morfar feeds QuantidadeInformada
            // and PrecoUnitarioInformado to SetarQuantidade and SetarPrecoUnitario, so the rebuilt
            // item receives these values. EstoqueInformado is what Morfar checks to choose the
            // stock source for entries.
            item.ToDo<IItemEntradaProduto>(i =>
            {
                dto.QuantidadeInformada = i.ConversaoQuantidadePreco.QuantidadeInformada;
                dto.PrecoUnitarioInformado = i.ConversaoQuantidadePreco.PrecoUnitarioInformado;
                dto.FatorConversao = i.ConversaoQuantidadePreco.FatorConversao.ProjectedAsDto();
                dto.EstoqueInformado = i.ConversaoQuantidadePreco.EstoqueInformado.ProjectedAsDto();
            });
            // Fiscal document items carry freight and insurance here; auxiliary document items
            // carry them in the IItemDocumentoAuxiliar block below.
            item.ToDo<IItemDocumentoFiscal>(i =>
            {
                dto.Frete = i.Frete;
                dto.Seguro = i.Seguro;
            });
            // Government-sale flag and rate reduction are passed back only to the fiscal builder
            // in Morfar.
            item.ToDo<IItemDocumentoFiscalSaida>(i =>
            {
                dto.VendaOrgaoGovernamental = i.VendaOrgaoGovernamental;
                dto.PercentualReducaoAliquota = i.PercentualReducaoAliquota;
            });
            // Localizacao and VasilhameReferencia come from the product history viewed as
            // ProdutoHistorico. The null-conditional leaves both null when that view gives null,
            // as for service items.
            item.ToDo<ItemDocumentoAuxiliarSaidaProduto>(i =>
            {
                dto.Ipi = i.IPI.ProjectedAsDto();
                dto.Percentual = i.Percentual.ProjectedAsDto();
                dto.VendedorResponsavel = i.Vendedor.ProjectedPessoaHistoricoAsDto();
                dto.TabelaPreco = i.TabelaPreco.ProjectedAsDto();
                dto.Localizacao = i.ProdutoServico.To<ProdutoHistorico>()?.Localizacao.ProjectedAsDto();
                dto.VasilhameReferencia = i.ProdutoServico.To<ProdutoHistorico>()?.VasilhameReferencia.ToStringEmptyWhenNull();
                dto.CanceladoPorDevolucao = i.CanceladoPorDevolucao;
                dto.FatorConversaoSaidaUtilizado = i.FatorConversaoSaidaUtilizado.ProjectedAsDto();
            });
            // Runs after the block above, so for an item matching both, Ipi and Percentual end up
            // taken from this interface. It also adds the DIFAL and presumed-credit formulas whose
            // Codigo Morfar hands to the formula factories.
            item.ToDo<IItemDocumentoAuxiliarProduto>(i =>
            {
                dto.Ipi = i.IPI.ProjectedAsDto();
                dto.Percentual = i.Percentual.ProjectedAsDto();
                dto.CodigoEspecificadorSubstituicaoTributaria = i.CodigoEspecificadorSubstituicaoTributaria.ToStringEmptyWhenNull();
                dto.DescontarValorIcmsDesonerado = i.DescontarValorIcmsDesonerado;
                dto.FormulaDifal = i.FormulaDifal.ProjectedAsDto();
                dto.FormulaCreditoPresumido = i.FormulaCreditoPresumido.ProjectedAsDto();
            });
            // Setor is read from the product history viewed as ServicoHistorico, the same pattern
            // used by the other service blocks below.
            item.ToDo<IItemSaidaServico>(i =>
            {
                dto.Setor = i.ProdutoServico.To<ServicoHistorico>().Setor.ProjectedAsSetorDto();
                dto.TecnicoResponsavel = i.Tecnico.ProjectedPessoaHistoricoAsDto();
                dto.DepartamentoReferencia = i.DepartamentoReferencia.ToStringOrEmpty();
            });
            // Order-service items add the price table, the linked object and animal, and the two
            // IBGE municipality codes.
            item.ToDo<IItemDocumentoAuxiliarOrdemServico>(i =>
            {
                dto.TabelaPreco = i.TabelaPreco.ProjectedAsDto();
                dto.MovimentacaoObjeto = i.Objeto.ProjectedAsDto();
                dto.MovimentacaoAnimal = i.Animal.ProjectedAsDto();
                dto.CodigoIbgeMunicipioOcorrencia = i.CodigoIbgeMunicipioOcorrencia;
                dto.CodigoIbgeMunicipioIncidencia = i.CodigoIbgeMunicipioIncidencia;
            });
            // Typed service items copy the same fields as the service and order-service blocks
            // together, so items of this class end with one consistent set whichever earlier
            // blocks ran.
            item.ToDo<ItemDocumentoAuxiliarSaidaServicoDigitado>(i =>
            {
                dto.Setor = i.ProdutoServico.To<ServicoHistorico>().Setor.ProjectedAsSetorDto();
                dto.TecnicoResponsavel = i.Tecnico.ProjectedPessoaHistoricoAsDto();
                dto.TabelaPreco = i.TabelaPreco.ProjectedAsDto();
                dto.MovimentacaoObjeto = i.Objeto.ProjectedAsDto();
                dto.MovimentacaoAnimal = i.Animal.ProjectedAsDto();
                dto.CodigoIbgeMunicipioOcorrencia = i.CodigoIbgeMunicipioOcorrencia;
                dto.CodigoIbgeMunicipioIncidencia = i.CodigoIbgeMunicipioIncidencia;
            });
            // Product items linked to an object keep the object and animal too, which the
            // auxiliary builder in Morfar passes through SetarObjeto and SetarAnimal.
            item.ToDo<ItemDocumentoAuxiliarSaidaProdutoObjeto>(i =>
            {
                dto.MovimentacaoObjeto = i.Objeto.ProjectedAsDto();
                dto.MovimentacaoAnimal = i.Animal.ProjectedAsDto();
            });
            // ISS tax data, the municipal taxation code and the concatenated description for
            // auxiliary service items.
            item.ToDo<IItemDocumentoAuxiliarServico>(i =>
            {
                dto.Iss = i.ISS.ProjectedAsDto();
                dto.CodigoTributacaoMunicipio = i.CodigoTributacaoMunicipio.ToStringEmptyWhenNull();
                dto.DescritivoConcatenado = i.DescritivoConcatenado.ToStringEmptyWhenNull();
            });
            item.ToDo<IItemDocumentoFiscalServico>(i =>
            {
                dto.Setor = i.ProdutoServico.To<ServicoHistorico>().Setor.ProjectedAsSetorDto();
                dto.CodigoIbgeMunicipioOcorrencia = i.CodigoIbgeMunicipioOcorrencia;
                dto.CodigoIbgeMunicipioIncidencia = i.CodigoIbgeMunicipioIncidencia;
            });
            // Fiscal service output items set technician, price table and both municipality codes,
            // overwriting values from the generic fiscal service block above.
            item.ToDo<ItemDocumentoFiscalSaidaServico>(i =>
            {
                dto.TecnicoResponsavel = i.Tecnico.ProjectedPessoaHistoricoAsDto();
                dto.TabelaPreco = i.TabelaPreco.ProjectedAsDto();
                dto.CodigoIbgeMunicipioOcorrencia = i.CodigoIbgeMunicipioOcorrencia;
                dto.CodigoIbgeMunicipioIncidencia = i.CodigoIbgeMunicipioIncidencia;
            });
            // The largest fiscal product block. It replaces the default IndicadorEscalaRelevante
            // set in the initializer with the item's own value. It reads location and container
            // from the product history the same null-tolerant way as the auxiliary sale block. It
            // copies the tax-benefit codes, presumed-credit data and referenced DFe key that
            // Morfar passes back.
            item.ToDo<IItemDocumentoFiscalProduto>(i =>
            {
                dto.BloquearAlteracaoOperacaoFiscal = i.BloquearAlteracaoOperacaoFiscal;
                dto.Percentual = i.Percentual.ProjectedAsDto();
                dto.Ipi = i.IPI.ProjectedAsDto();
                dto.Localizacao = i.ProdutoServico.To<ProdutoHistorico>()?.Localizacao.ProjectedAsDto();
                dto.VasilhameReferencia = i.ProdutoServico.To<ProdutoHistorico>()?.VasilhameReferencia.ToStringEmptyWhenNull();
                dto.IndicadorEscalaRelevante = i.IndicadorEscalaRelevante.ProjectedAsDto();
                dto.CnpjFabricante = i.CnpjFabricante.ToStringEmptyWhenNull();
                dto.CodigoBeneficioFiscalUf = i.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull();
                dto.CodigoBeneficioFiscalCreditoPresumido = i.CodigoBeneficioFiscalCreditoPresumido.ToStringEmptyWhenNull();
                dto.PercentualCreditoPresumido = i.PercentualCreditoPresumido;
                dto.ChaveAcessoDfeReferenciado = i.ChaveAcessoDfeReferenciado.ToStringEmptyWhenNull();
                dto.NumeroItemDfeReferenciado = i.NumeroItemDfeReferenciado;
                dto.ValorCreditoPresumido = i.ValorCreditoPresumido;
                dto.NumeroControleFichaConteudoImportacao = i.NumeroControleFichaConteudoImportacao.ToStringEmptyWhenNull();
            });
            // Auxiliary items supply freight and insurance here, together with the fiscal
            // operation, PIS, COFINS, tax-reform percentage and segmentation. Morfar reads
            // OperacaoFiscal.Id from the DTO to build the ICMS, tax-reform and ISS data, so this
            // field matters for the rebuild.
            item.ToDo<IItemDocumentoAuxiliar>(i =>
            {
                dto.Frete = i.Frete;
                dto.Seguro = i.Seguro;
                dto.OperacaoFiscal = i.OperacaoFiscal.ProjectedAsDto();
                dto.Pis = i.PIS.ProjectedAsDto();
                dto.Cofins = i.COFINS.ProjectedAsDto();
                dto.PercentualReformaTributaria = i.PercentualReformaTributaria.ProjectedAsDto();
                dto.Segmentacao = i.Segmentacao.ProjectedAsDto();
            });
            // Special condition and discount limit for auxiliary output items.
            item.ToDo<IItemDocumentoAuxiliarSaida>(i =>
            {
                dto.CondicaoEspecial = i.CondicaoEspecial.ProjectedAsDto();
                dto.LimiteDesconto = i.LimiteDesconto;
            });
            // Import values are mapped to DTO names with an Importacao suffix, for example the
            // interface's Valor becomes ValorImportacao.
            item.ToDo<IItemDocumentoFiscalProdutoImportacao>(i =>
            {
                dto.ValorBaseCalculoImportacao = i.ValorBaseCalculo;
                dto.ValorDespesaAduaneira = i.ValorDespesaAduaneira;
                dto.ValorImportacao = i.Valor;
                dto.ValorIof = i.ValorIOF;
                dto.DeclaracoesImportacao = i.Declaracoes.ProjectedAsCollectionDto();
            });
            // Same four fields as the fiscal service block above, for the typed variant of fiscal
            // service items.
            item.ToDo<ItemDocumentoFiscalSaidaServicoDigitado>(i =>
            {
                dto.TecnicoResponsavel = i.Tecnico.ProjectedPessoaHistoricoAsDto();
                dto.TabelaPreco = i.TabelaPreco.ProjectedAsDto();
                dto.CodigoIbgeMunicipioOcorrencia = i.CodigoIbgeMunicipioOcorrencia;
                dto.CodigoIbgeMunicipioIncidencia = i.CodigoIbgeMunicipioIncidencia;
            });
            item.ToDo<ItemDocumentoFiscalSaidaServico>(i =>
            {
                dto.TecnicoResponsavel = i.Tecnico.ProjectedPessoaHistoricoAsDto();
                dto.TabelaPreco = i.TabelaPreco.ProjectedAsDto();
                dto.CodigoIbgeMunicipioOcorrencia = i.CodigoIbgeMunicipioOcorrencia;
                dto.CodigoIbgeMunicipioIncidencia = i.CodigoIbgeMunicipioIncidencia;
            });
            // Suframa product sales carry the salesperson and price table.
            item.ToDo<ItemDocumentoFiscalSaidaProdutoSuframa>(i =>
            {
                dto.VendedorResponsavel = i.Vendedor.ProjectedPessoaHistoricoAsDto();
                dto.TabelaPreco = i.TabelaPreco.ProjectedAsDto();
            });
            // ItemMesaContaReferencia is written as empty when it holds its default value. Morfar
            // turns an empty string back into null with IsEmptyUseNull before it hands it to the
            // builder.
            item.ToDo<ItemDocumentoFiscalSaidaProduto>(i =>
            {
                dto.VendedorResponsavel = i.Vendedor.ProjectedPessoaHistoricoAsDto();
                dto.TabelaPreco = i.TabelaPreco.ProjectedAsDto();
                dto.IdPromocaoScanntech = i.IdPromocaoScanntech.ToStringEmptyWhenNull();
                dto.ItemMesaContaReferencia = i.ItemMesaContaReferencia.ToStringEmptyWhenDefault();
                dto.FatorConversaoSaidaUtilizado = i.FatorConversaoSaidaUtilizado.ProjectedAsDto();
            });
            // Typed fiscal product sales keep the salesperson, price table and import control
            // number.
            item.ToDo<ItemDocumentoFiscalSaidaProdutoDigitado>(i =>
            {
                dto.VendedorResponsavel = i.Vendedor.ProjectedPessoaHistoricoAsDto();
                dto.TabelaPreco = i.TabelaPreco.ProjectedAsDto();
                dto.NumeroControleFichaConteudoImportacao = i.NumeroControleFichaConteudoImportacao.ToStringEmptyWhenNull();
            });
            // Fiscal product entries keep the salesperson, which Morfar passes back through
            // SetarVendedor.
            item.ToDo<ItemDocumentoFiscalEntradaProduto>(i =>
            {
                dto.VendedorResponsavel = i.Vendedor.ProjectedPessoaHistoricoAsDto();
            });
            item.ToDo<ItemDocumentoFiscalEntradaProdutoDigitado>(i =>
            {
                dto.VendedorResponsavel = i.Vendedor.ProjectedPessoaHistoricoAsDto();
            });

            // Stock movement and per-unit and total weights for any product item; Morfar rebuilds
            // stock from Estoque and passes the unit weights back.
            item.ToDo<IItemProduto>(x =>
            {
                dto.Estoque = x.EstoqueMovimentacao.ProjectedAsDto();
                dto.PesoBruto = x.PesoBruto;
                dto.PesoLiquido = x.PesoLiquido;
                dto.TotalPesoLiquido = x.TotalPesoLiquido;
                dto.TotalPesoBruto = x.TotalPesoBruto;
            });

            // Fuel output items record the supply they came from, passed back through
            // SetarAbastecimentoReferencia.
            item.ToDo<IItemSaidaCombustivel>(x =>
            {
                dto.AbastecimentoReferencia = x.AbastecimentoReferencia.ToStringEmptyWhenNull();
            });
            // The null-conditional reads fall back to zero or empty when the typed item is null,
            // so the nozzle, pump, tank and meter fields always receive a value.
            item.ToDo<IItemDocumentoFiscalSaidaCombustivel>(x =>
            {
                dto.NumeroBico = x?.NumeroBico ?? 0;
                dto.NumeroBomba = x?.NumeroBomba ?? 0;
                dto.NumeroTanque = x?.NumeroTanque ?? string.Empty;
                dto.EncerranteInicial = x?.EncerranteInicial ?? decimal.Zero;
                dto.EncerranteFinal = x?.EncerranteFinal ?? decimal.Zero;
                dto.ValorAbastecimento = x?.ValorAbastecimento ?? decimal.Zero;
            });
            // ECF rate for fiscal coupon items; the two report projections below copy it the same
            // way.
            item.ToDo<ItemDocumentoFiscalSaidaProdutoCupomFiscal>(x => { dto.AliquotaEcf = x.AliquotaEcf; });

            // Decimal places for unit price and quantity, which Morfar passes back to
            // SetarDecimaisPrecoUnitario and SetarDecimaisQuantidade.
            item.ToDo<Item>(x =>
            {
                dto.CasasDecimaisValorUnitario = x.DecimaisPrecoUnitario;
                dto.CasasDecimaisQuantidade = x.DecimaisQuantidade;
            });

            // Copies the movement context: company, recipient, presence and final-consumer
            // indicators, operation nature and movement type. Morfar reads all of these to decide
            // the interstate ICMS flags and to restore the context on the rebuilt item, so a DTO
            // without them cannot feed Morfar's indicator checks.
            item.ToDo<ItemBase>(x =>
            {
                dto.PessoaMovimentacao = x.Destinatario.ProjectedPessoaHistoricoAsDto();
                dto.EmpresaMovimentacao = x.Empresa.ProjectedPessoaHistoricoAsDto();
                dto.IndicadorPresencaCompradorMovimentacao = x.IndicadorPresencaComprador.ProjectedAsDto();
                dto.IndicadorOperacaoMovimentacao = x.IndicadorOperacaoConsumidorFinal.ProjectedAsDto();
                dto.NaturezaOperacaoMovimentacao = x.NaturezaOperacao.ProjectedAsDto();
                dto.TipoMovimentacao = x.TipoMovimentacao;
            });

            // ST and PIS/COFINS ST amounts that count toward cost or total on fiscal entries,
            // passed back through the fiscal builder.
            item.ToDo<IItemDocumentoFiscalEntradaProdutoCustoAdicional>(x =>
            {
                dto.ValorStIncidirCusto = x.ValorStIncidirCusto;
                dto.ValorPisCofinsStIncidirTotal = x.ValorPisCofinsStIncidirTotal;
            });

            return dto;
        }

        /// <summary>
        /// Projects every item with ProjectedAsDto and materializes the result into a list.
        /// </summary>
        public static IEnumerable<ItemDto> ProjectedAsCollectionDto(
            this IEnumerable<IItem> itens)
        {
            // A null sequence becomes an empty list here, so a null input returns an empty result
            // instead of throwing.
            var itensList = itens.ToListEmptyWhenNull();
            // The cast makes both branches of the conditional the same type. The empty branch
            // returns an IEnumerable of ItemDtoNull, which converts to IEnumerable of ItemDto
            // because ItemDtoNull is an ItemDto.
            return itensList.Any() ? (IEnumerable<ItemDto>)itensList.Select(x => x.ProjectedAsDto()).ToList() : Enumerable.Empty<ItemDtoNull>();
        }

        /// <summary>
        /// Builds a flat management report row with codes, descriptions, totals and tax sub-DTOs,
        /// and names as plain strings in place of person DTOs.
        /// </summary>
        public static ItemGestaoEmpresarialDto ProjectedAsGestaoEmpresarialDto(
       this IItem item)
        {
            // Unlike ProjectedAsDto, a null item gives a plain empty ItemGestaoEmpresarialDto, not
            // a null-object subtype.
            if (item.IsNull()) { return new ItemGestaoEmpresarialDto(); }
            // The barcode is read only when the product history can be viewed as ProdutoHistorico;
            // otherwise the coalesce leaves an empty string.
            var dto = new ItemGestaoEmpresarialDto
            {
                Numero = item.Numero,
                Cancelado = item.Cancelado,
                ProdutoServicoCodigoInterno = item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                ProdutoServicoCodigoBarras = item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras.ToStringEmptyWhenNull() ?? string.Empty,
                ProdutoServicoDescricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                ProdutoServicoTipo = item.ProdutoServico.Tipo,
                ProdutoServicoUnidade = item.ProdutoServico.UnidadeMedida.Sigla.ToStringEmptyWhenNull(),
                NcmNbs = item.NCMNBS.Codigo.ToStringEmptyWhenNull(),
                Quantidade = item.Quantidade,
                PrecoUnitario = item.PrecoUnitario,
                TotalDesconto = item.TotalDesconto,
                TotalOutrasDespesas = item.TotalOutrasDespesas,
                TotalBruto = item.TotalBruto,
                TotalLiquido = item.TotalLiquido,
                Total = item.Total,
                NumeroPedidoCompra = item.NumeroPedidoCompra.ToStringEmptyWhenNull(),
                NumeroItemPedidoCompra = item.NumeroItemPedidoCompra.ToStringEmptyWhenNull(),
                Autorizacoes = item.Autorizacoes.ProjectedAsCollectionDto()
            };

            // Only the salesperson's name is kept; a missing salesperson gives an empty string.
            item.ToDo<IItemSaidaProduto>(i =>
            {
                dto.Ipi = i.IPI.ProjectedAsDto();
                dto.Percentual = i.Percentual.ProjectedAsDto();
                dto.VendedorResponsavel = i.Vendedor?.Nome.ToStringEmptyWhenNull() ?? string.Empty;
            });
            item.ToDo<ItemDocumentoFiscalSaidaProdutoCupomFiscal>(x => { dto.AliquotaEcf = x.AliquotaEcf; });
            // Cfop falls back to 0 when the fiscal operation or its CFOP is missing. A missing
            // tax-reform percentage becomes PercentualReformaTributariaDtoNull, so the row never
            // holds null there.
            item.ToDo<IItemDocumentoAuxiliar>(i =>
            {
                dto.Cfop = i.OperacaoFiscal?.Cfop?.Codigo ?? 0;
                dto.Pis = i.PIS.ProjectedAsDto();
                dto.Cofins = i.COFINS.ProjectedAsDto();
                dto.Frete = i.Frete;
                dto.Seguro = i.Seguro;
                dto.PercentualReformaTributaria = i.PercentualReformaTributaria?.ProjectedAsDto() ??
                                                new PercentualReformaTributariaDtoNull();
            });
            // ISS data for auxiliary service items.
            item.ToDo<IItemDocumentoAuxiliarServico>(i =>
            {
                dto.Iss = i.ISS.ProjectedAsDto();
            });
            // Import values, renamed as in ProjectedAsDto.
            item.ToDo<IItemDocumentoFiscalProdutoImportacao>(i =>
            {
                dto.ValorBaseCalculoImportacao = i.ValorBaseCalculo;
                dto.ValorDespesaAduaneira = i.ValorDespesaAduaneira;
                dto.ValorIof = i.ValorIOF;
                dto.ValorImportacao = i.Valor;
            });
            // Only the description of the conversion factor is kept, or an empty string when there
            // is no factor.
            item.ToDo<IItemEntradaProduto>(i =>
            {
                dto.FatorConversaoDescricao = i.ConversaoQuantidadePreco.FatorConversao?.Descricao.ToStringEmptyWhenNull() ?? string.Empty;
            });
            // Freight and insurance for fiscal items; for auxiliary items they are set in the
            // IItemDocumentoAuxiliar block above.
            item.ToDo<IItemDocumentoFiscal>(i =>
            {
                dto.Frete = i.Frete;
                dto.Seguro = i.Seguro;
            });
            // For an item matching both, these Ipi and Percentual replace the ones from the
            // IItemSaidaProduto block above, because this block runs later.
            item.ToDo<IItemDocumentoAuxiliarProduto>(i =>
            {
                dto.Ipi = i.IPI.ProjectedAsDto();
                dto.Percentual = i.Percentual.ProjectedAsDto();
                dto.CodigoEspecificadorSubstituicaoTributaria = i.CodigoEspecificadorSubstituicaoTributaria.ToStringEmptyWhenNull() ?? string.Empty;
            });
            // Only the state tax-benefit code of fiscal products goes into the row.
            item.ToDo<IItemDocumentoFiscalProduto>(i =>
            {
                dto.CodigoBeneficioFiscalUf = i.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull();
            });
            // Technician name for service outputs, empty when there is none.
            item.ToDo<IItemSaidaServico>(i =>
            {
                dto.TecnicoResponsavel = i.Tecnico?.Nome.ToStringEmptyWhenNull() ?? string.Empty;
            });
            // Entry items record the salesperson name as well, with the same empty-string fallback
            // as for outputs.
            item.ToDo<ItemDocumentoFiscalEntradaProduto>(i =>
            {
                dto.VendedorResponsavel = i.Vendedor?.Nome.ToStringEmptyWhenNull() ?? string.Empty;
            });
            item.ToDo<ItemDocumentoFiscalEntradaProdutoDigitado>(i =>
            {
                dto.VendedorResponsavel = i.Vendedor?.Nome.ToStringEmptyWhenNull() ?? string.Empty;
            });

            return dto;
        }

        /// <summary>
        /// Same shape as ProjectedAsCollectionDto: null or empty input gives an empty sequence,
        /// otherwise a materialized list of report rows.
        /// </summary>
        public static IEnumerable<ItemGestaoEmpresarialDto> ProjectedAsGestaoEmpresarialCollectionDto(
           this IEnumerable<IItem> itens)
        {
            var itensList = itens.ToListEmptyWhenNull();
            return itensList.Any() ? itensList.Select(x => x.ProjectedAsGestaoEmpresarialDto()).ToList() : Enumerable.Empty<ItemGestaoEmpresarialDto>();
        }

        /// <summary>
        /// Produces the movement-history rows. The emptiness check runs on a list built from itens,
        /// and the projection then enumerates itens itself.
        /// </summary>
        public static IEnumerable<HistoricoMovimentacaoItemDto> ProjectedAsHistoricoMovimentacaoItemCollectionDto(
          this IEnumerable<IItem> itens)
        {
            if (itens.ToListEmptyWhenNull().Any())
            {
                IEnumerable<HistoricoMovimentacaoItemDto> dtos = itens.Select(item => item.ProjectedAsHistoricoMovimentacaoItemDto()).ToList();
                return dtos;
            }

            // Null or empty input returns an empty sequence rather than null.
            return Enumerable.Empty<HistoricoMovimentacaoItemDto>();
        }

        /// <summary>
        /// Flattens an item into one history row: taxes are split into separate code, base, rate
        /// and value columns instead of nested DTOs.
        /// </summary>
        private static HistoricoMovimentacaoItemDto ProjectedAsHistoricoMovimentacaoItemDto(this IItem item)
        {
            // Cancelado becomes the text "Sim" or "Não". The product type becomes its description
            // through RetornarDescricao, and barcodes are filled only for product histories.
            var dto = new HistoricoMovimentacaoItemDto
            {
                Numero = item.Numero,
                Cancelado = item.Cancelado ? "Sim" : "Não",
                CodigoInterno = item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                CodigoBarras = item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras.ToStringEmptyWhenNull() ?? string.Empty,
                CodigoBarrasTributavel = item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarrasTributavel.ToStringEmptyWhenNull() ?? string.Empty,
                Descricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                TipoProdutoServico = item.ProdutoServico.Tipo.RetornarDescricao(),
                UnidadeMedida = item.ProdutoServico.UnidadeMedida.Sigla.ToStringEmptyWhenNull(),
                NcmNbs = item.NCMNBS.Codigo.ToStringEmptyWhenNull(),
                Quantidade = item.Quantidade,
                PrecoUnitario = item.PrecoUnitario,
                TotalDesconto = item.TotalDesconto,
                TotalOutrasDespesas = item.TotalOutrasDespesas,
                TotalBruto = item.TotalBruto,
                Total = item.Total,
                NumeroPedidoCompra = item.NumeroPedidoCompra.ToStringEmptyWhenNull(),
                NumeroItemPedidoCompra = item.NumeroItemPedidoCompra.ToStringEmptyWhenNull()
            };

            // Unlike the management projection, the CFOP is read here without fallbacks. PIS and
            // COFINS are first projected to PISCOFINSDto and then split into CST code, base
            // percentage, rate, base value and amount.
            item.ToDo<IItemDocumentoAuxiliar>(itemDocumentoAuxiliar =>
            {
                dto.Cfop = itemDocumentoAuxiliar.OperacaoFiscal.Cfop.Codigo;
                dto.Frete = itemDocumentoAuxiliar.Frete;
                dto.Seguro = itemDocumentoAuxiliar.Seguro;
                PISCOFINSDto pis = itemDocumentoAuxiliar.PIS.ProjectedAsDto();
                dto.CstPis = pis.CstPISCOFINS.Codigo;
                dto.PercentualBaseCalculoPis = pis.PercentualBaseCalculo;
                dto.PercentualPis = pis.Percentual;
                dto.ValorBaseCalculoPis = pis.ValorBaseCalculo;
                dto.ValorPis = pis.Valor;

                PISCOFINSDto cofins = itemDocumentoAuxiliar.COFINS.ProjectedAsDto();
                dto.CstCofins = cofins.CstPISCOFINS.Codigo;
                dto.PercentualBaseCalculoCofins = cofins.PercentualBaseCalculo;
                dto.PercentualCofins = cofins.Percentual;
                dto.ValorBaseCalculoCofins = cofins.ValorBaseCalculo;
                dto.ValorCofins = cofins.Valor;
            });
            // Conversion factor description for entries, with each step null-tolerant and an empty
            // string when anything is missing.
            item.ToDo<IItemEntradaProduto>(itemEntrada => { dto.FatorConversao = itemEntrada.ConversaoQuantidadePreco?.FatorConversao?.Descricao.ToStringEmptyWhenNull() ?? string.Empty; });
            item.ToDo<ItemDocumentoFiscalSaidaProdutoCupomFiscal>(x => { dto.AliquotaEcf = x.AliquotaEcf; });
            // IPI is split into CST, base percentage, rate, base and value. The ICMS percentage
            // DTO supplies origin and CST as text through ToText, plus every ICMS, ST, MVA,
            // deferral, Simples Nacional, poverty-fund and exempted-ICMS rate and value.
            item.ToDo<IItemDocumentoAuxiliarProduto>(itemProduto =>
            {
                IPIDto ipi = itemProduto.IPI.ProjectedAsDto();
                dto.CstIPI = ipi.CstIPI.Codigo;
                dto.PercentualBaseCalculoIPI = ipi.PercentualBaseCalculo;
                dto.PercentualIPI = ipi.Percentual;
                dto.ValorBaseCalculoIPI = ipi.ValorBaseCalculo;
                dto.ValorIPI = ipi.Valor;

                PercentualDto percentual = itemProduto.Percentual.ProjectedAsDto();
                dto.OrigemCSTIcms = percentual.ToText;
                dto.PercentualBaseCalculoIcms = percentual.PercentualBaseCalculo;
                dto.PercentualReducaoBaseCalculoIcms = percentual.PercentualReducaoBaseCalculo;
                dto.PercentualReducaoBaseCalculoIcmsSt = percentual.PercentualReducaoBaseCalculoSt;
                dto.PercentualBaseCalculoIcmsSt = percentual.PercentualBaseCalculoSt;
                dto.PercentualIcms = percentual.Percentual;
                dto.PercentualMva = percentual.PercentualMva;
                dto.PercentualInterno = percentual.PercentualInterno;
                dto.PercentualDiferimento = percentual.PercentualDiferimento;
                dto.PercentualSimplesNacional = percentual.PercentualSimplesNacional;
                dto.PercentualFundoCombatePobreza = percentual.PercentualFundoCombatePobreza;
                dto.ValorBaseCalculoIcms = percentual.ValorBaseCalculo;
                dto.ValorIcms = percentual.Valor;
                dto.ValorBaseCalculoIcmsSt = percentual.ValorBaseCalculoSt;
                dto.ValorSt = percentual.ValorSt;
                dto.ValorCreditoSimplesNacional = percentual.ValorCreditoSimplesNacional;
                dto.ValorIcmsDesonerado = percentual.ValorICMSDesonerado;
            });
            // ISS is split the same way, with the IRRF rate and value and the flag that deducts
            // IRRF from the net total.
            item.ToDo<IItemDocumentoAuxiliarServico>(itemServico =>
            {
                ISSDto iss = itemServico.ISS.ProjectedAsDto();
                dto.CstIss = iss.CstIss.Codigo;
                dto.PercentualIss = iss.Percentual;
                dto.PercentualBaseCalculoIss = iss.PercentualBaseCalculo;
                dto.ValorBaseCalculoIss = iss.ValorBaseCalculo;
                dto.ValorIss = iss.Valor;
                dto.PercentualIrrf = iss.PercentualIrrf;
                dto.ValorIrrf = iss.ValorIrrf;
                dto.AbaterValorIrrfDoTotalLiquido = iss.AbaterValorIrrfDoTotalLiquido;
            });
            // Import values, renamed as in the other projections.
            item.ToDo<IItemDocumentoFiscalProdutoImportacao>(i =>
            {
                dto.ValorBaseCalculoImportacao = i.ValorBaseCalculo;
                dto.ValorDespesaAduaneira = i.ValorDespesaAduaneira;
                dto.ValorIof = i.ValorIOF;
                dto.ValorImportacao = i.Valor;
            });
            // Salesperson and technician names pass through RemoverCaracteresNaoImprimiveis, and a
            // missing person or name becomes an empty string.
            item.ToDo<IItemSaidaProduto>(itemSaidaProduto => { dto.Vendedor = itemSaidaProduto.Vendedor?.Nome?.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis() ?? string.Empty; });
            item.ToDo<IItemSaidaServico>(itemSaidaServico => { dto.Tecnico = itemSaidaServico.Tecnico?.Nome?.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis() ?? string.Empty; });

            return dto;
        }

        /// <summary>
        /// Rebuilds the item as an ordinary movement item, not as part of a credit or debit note.
        /// </summary>
        public static IItem Morfar(this ItemDto itemDto)
        {
            return Morfar(itemDto, false);
        }

        /// <summary>
        /// Rebuilds a domain item from an ItemDto in four stages. It works out the interstate ICMS
        /// flags from the movement context. It builds the tax objects as system-calculated or
        /// typed, according to CalculadoPeloSistema. It fills the auxiliary or fiscal builder
        /// according to IsDocumentoAuxiliar. Finally it restores the movement context on the result
        /// when that result is an ItemBase.
        /// </summary>
        public static IItem Morfar(this ItemDto itemDto, bool notaCreditoDebito)
        {
            // Company and recipient are rebuilt from the person DTOs before the null-object check
            // below, and the ICMS flags read their addresses and classification.
            var empresa = itemDto.EmpresaMovimentacao.MorfarPessoaHistorico();
            var destinatario = itemDto.PessoaMovimentacao.MorfarPessoaHistorico();
            // An ItemDtoNull, which ProjectedAsDto produces for a null item, is turned back into a
            // null item.
            if (itemDto.Is<ItemDtoNull>())
            {
                return null;
            }

            // podeEnviarUfDestinoIcms becomes true only when every nested condition below holds
            // and the company's and recipient's state codes differ.
            var podeEnviarUfDestinoIcms = false;
            // Passes if either the buyer-presence code or the final-consumer operation code
            // differs from 1. Presence 1 with operation 1 skips the whole block and leaves the
            // flag false.
            if (itemDto.IndicadorPresencaCompradorMovimentacao.Codigo != 1 ||
                    itemDto.IndicadorOperacaoMovimentacao.Codigo != 1)
            {
                // Only recipients with classification code 6, 7 or 8 are considered, and only when
                // their main address has a municipality.
                if (destinatario.Classificacao.Codigo == 6 || destinatario.Classificacao.Codigo == 7 || destinatario.Classificacao.Codigo == 8)
                {
                    if (destinatario.EnderecoPrincipal.IsNotNull() && destinatario.EnderecoPrincipal.Municipio.IsNotNull())
                    {
                        // Movement type NFCEi never sets the flag.
                        if (itemDto.TipoMovimentacao != TipoMovimentacao.NFCEi)
                        {
                            // The flag is the inequality of the two state codes, for example a
                            // company in "SP" and a recipient in "MG" gives true, while both in
                            // "SP" gives false.
                            podeEnviarUfDestinoIcms = !empresa.EnderecoPrincipal.Municipio.Uf.Sigla.Equals(destinatario.EnderecoPrincipal.Municipio.Uf.Sigla);
                        }
                    }
                }
            }

            // enviarUfDestinoIcms further requires an output movement, operation code 1 and a
            // recipient whose IE indicator is NaoContribuinte. Because the first flag needed
            // presence or operation to differ from 1, and this one needs operation equal to 1, in
            // practice presence must differ from 1.
            var enviarUfDestinoIcms = podeEnviarUfDestinoIcms &&
                                      itemDto.Saida &&
                                      itemDto.IndicadorOperacaoMovimentacao.Codigo == 1 &&
                                      destinatario
                                          .IndicadorIeDestinatario.Is<NaoContribuinte>();

            // System-calculated items rebuild ICMS through MorfarCalculadoSistema and typed items
            // through MorfarDigitado. Both receive the fiscal operation id and the two interstate
            // flags.
            var percentual = itemDto.CalculadoPeloSistema ?
                             itemDto.Percentual.MorfarCalculadoSistema(itemDto.OperacaoFiscal.Id, podeEnviarUfDestinoIcms, enviarUfDestinoIcms) :
                             itemDto.Percentual.MorfarDigitado(itemDto.OperacaoFiscal.Id, podeEnviarUfDestinoIcms, enviarUfDestinoIcms);

            // The tax-reform percentage follows the same calculated-or-typed choice, keyed only by
            // the fiscal operation id.
            var percentualReformaTributaria = itemDto.CalculadoPeloSistema ?
                                            itemDto.PercentualReformaTributaria.MorfarCalculadoSistema(itemDto.OperacaoFiscal.Id) :
                                            itemDto.PercentualReformaTributaria.MorfarDigitado(itemDto.OperacaoFiscal.Id);

            // IPI, PIS and COFINS follow the same calculated-or-typed choice without extra
            // arguments.
            var ipi = itemDto.CalculadoPeloSistema ? itemDto.Ipi.MorfarCalculadoSistema() : itemDto.Ipi.MorfarDigitado();
            var pis = itemDto.CalculadoPeloSistema ? itemDto.Pis.MorfarCalculadoSistema() : itemDto.Pis.MorfarDigitado();
            var cofins = itemDto.CalculadoPeloSistema ? itemDto.Cofins.MorfarCalculadoSistema() : itemDto.Cofins.MorfarDigitado();

            // For credit or debit notes on entries, any ICMS, IPI, PIS or COFINS that came back
            // null is replaced by a default from TributacaoOutras. Values that were built stay as
            // they are.
            if (notaCreditoDebito && !itemDto.Saida)
            {
                percentual = percentual ?? TributacaoOutras.CriarIcms(itemDto.OperacaoFiscal.Id);
                ipi = ipi ?? TributacaoOutras.CriarIpi(false);
                pis = pis ?? TributacaoOutras.CriarPisCofins(false);
                cofins = cofins ?? TributacaoOutras.CriarPisCofins(false);
            }
            // ISS is built after the defaults, with no credit/debit fallback.
            var iss = itemDto.CalculadoPeloSistema ? itemDto.Iss.MorfarCalculadoSistema(itemDto.OperacaoFiscal.Id) : itemDto.Iss.MorfarDigitado(itemDto.OperacaoFiscal.Id);

            IItem item;
            // IsDocumentoAuxiliar selects the builder; the two branches set different field sets,
            // so a field added to one is not automatically carried by the other.
            if (itemDto.IsDocumentoAuxiliar)
            {
                // Quantity and price come from the informed values that ProjectedAsDto filled. The
                // (string)null argument to TabelaPreco.Morfar picks that overload. PIS and COFINS
                // are passed through MorfarCalculadoSistema here, so the pis and cofins locals,
                // including the credit/debit defaults, are used only by the fiscal builder. For
                // stock, an entry with no informed stock rebuilds Estoque with
                // QuantidadeInformada. An entry with informed stock uses EstoqueInformado with
                // zero. An output always uses Estoque with zero.
                item = ItemDocumentoAuxiliarFactory.Init()
                    .SetarQuantidade(itemDto.QuantidadeInformada)
                    .SetarDecimaisQuantidade(itemDto.CasasDecimaisQuantidade)
                    .SetarPrecoUnitario(itemDto.PrecoUnitarioInformado)
                    .SetarDecimaisPrecoUnitario(itemDto.CasasDecimaisValorUnitario)
                    .SetarDataHora(itemDto.DataHora)
                    .SetarProdutoServico(itemDto.ProdutoServico.MorfarProdutoServicoHistorico(itemDto.UnidadeMedida.Morfar(), itemDto.Setor.Morfar(), itemDto.PercentualComissao, itemDto.Localizacao.Morfar(), itemDto.VasilhameReferencia.ToStringEmptyWhenNull()))
                    .SetarProdutoServicoEmpresaReferencia(itemDto.ProdutoServicoEmpresaReferencia)
                    .SetarNCMNBS(itemDto.NcmNbs.Morfar())
                    .SetarObservacao(itemDto.Observacao)
                    .SetarNumeroPedidoCompra(itemDto.NumeroPedidoCompra)
                    .SetarNumeroItemPedidoCompra(itemDto.NumeroItemPedidoCompra)
                    .SetarEmpresa(empresa)
                    .SetarDestinatario(destinatario)
                    .SetarCalculadoPeloSistema(itemDto.CalculadoPeloSistema)
                    .SetarMovimentoEntrada(!itemDto.Saida)
                    .SetarDescontoDigitado(itemDto.DescontoDigitado)
                    .SetarDescontoProporcional(itemDto.DescontoProporcional)
                    .SetarOutrasDespesasProporcional(itemDto.OutrasDespesasProporcional)
                    .SetarOutrasDespesasDigitado(itemDto.OutrasDespesasDigitado)
                    .SetarTotalLiquido(itemDto.TotalLiquido)
                    .SetarTotal(itemDto.Total)
                    .SetarTotalBruto(itemDto.TotalBruto)
                    .SetarFatorConversao(itemDto.FatorConversao.Morfar())
                    .SetarTabelaPreco(itemDto.TabelaPreco.Morfar((string)null))
                    .SetarVendedor(itemDto.VendedorResponsavel.MorfarPessoaHistorico())
                    .SetarTecnico(itemDto.TecnicoResponsavel.MorfarPessoaHistorico())
                    .SetarPercentual(percentual)
                    .SetarPercentualReformaTributaria(percentualReformaTributaria)
                    .SetarIpi(ipi)
                    .SetarIss(iss)
                    .SetarFrete(itemDto.Frete)
                    .SetarSeguro(itemDto.Seguro)
                    .SetarObjeto(itemDto.MovimentacaoObjeto.Morfar())
                    .SetarAnimal(itemDto.MovimentacaoAnimal.Morfar())
                    .SetarCancelado(itemDto.Cancelado)
                    .SetarOperacaoFiscal(itemDto.OperacaoFiscal.Morfar())
                    .SetarEstoque(!itemDto.Saida ? itemDto.EstoqueInformado.Is<EstoqueDtoNull>() ? itemDto.Estoque.Morfar(itemDto.QuantidadeInformada) : itemDto.EstoqueInformado.Morfar(decimal.Zero) : itemDto.Estoque.Morfar(decimal.Zero))
                    .SetarCodigoIbgeMunicipioOcorrencia(itemDto.CodigoIbgeMunicipioOcorrencia)
                    .SetarCodigoIbgeMunicipioIncidencia(itemDto.CodigoIbgeMunicipioIncidencia)
                    .SetarObservacaoDigitada(itemDto.ObservacaoDigitada)
                    .SetarAutorizacoes(itemDto.Autorizacoes.MorfarCollection())
                    .SetarCodigoEspecificadorSubstituicaoTributaria(itemDto.CodigoEspecificadorSubstituicaoTributaria)
                    .SetarCodigoBeneficioFiscalUf(itemDto.CodigoBeneficioFiscalUf)
                    .SetarCodigoBeneficioFiscalCreditoPresumido(itemDto.CodigoBeneficioFiscalCreditoPresumido)
                    .SetarPercentualCreditoPresumido(itemDto.PercentualCreditoPresumido)
                    .SetarChaveAcessoDfeReferenciado(itemDto.ChaveAcessoDfeReferenciado)
                    .SetarNumeroItemDfeReferenciado(itemDto.NumeroItemDfeReferenciado)
                    .SetarCondicaoEspecial(itemDto.CondicaoEspecial.Morfar())
                    .SetarLimiteDesconto(itemDto.LimiteDesconto)
                    .SetarPis(itemDto.Pis.MorfarCalculadoSistema())
                    .SetarCofins(itemDto.Cofins.MorfarCalculadoSistema())
                    .SetarPesoBruto(itemDto.PesoBruto)
                    .SetarPesoLiquido(itemDto.PesoLiquido)
                    .SetarCodigoTributacaoMunicipio(itemDto.CodigoTributacaoMunicipio)
                    .SetarDescontarValorIcmsDesonerado(itemDto.DescontarValorIcmsDesonerado)
                    .SetarDepartamentoReferencia(itemDto.DepartamentoReferencia.IsEmptyUseNull())
                    .SetarFormulaDifal(FormulaDifalFactory.Init().Criar(itemDto.FormulaDifal.Codigo))
                    .SetarFormulaCreditoPresumido(FormulaCreditoPresumidoFactory.Init().Criar(itemDto.FormulaCreditoPresumido.Codigo))
                    .SetarDescritivoConcatenado(itemDto.DescritivoConcatenado)
                    .SetarCanceladoPorDevolucao(itemDto.CanceladoPorDevolucao)
                    .SetarFatorConversaoSaidaUtilizado(itemDto.FatorConversaoSaidaUtilizado.MorfarFatorUtilizado())
                    .SetarSegmentacao(itemDto.Segmentacao.Morfar())
                    .Criar();
            }
            else
            {
                // The fiscal builder receives the local ICMS, IPI, PIS, COFINS and ISS. It also
                // gets original percentages, always rebuilt as system-calculated, plus import,
                // fuel, export and reference fields. Stock differs from the auxiliary branch: an
                // entry with informed stock passes QuantidadeInformada, not zero. Suframa is true
                // only when the operation nature's base type is IPIIS, and false when that nature
                // is null. The NFC-e, coupon and service-invoice flags come from TipoMovimentacao.
                // A missing scale indicator is looked up with code 0. Empty CNPJ, benefit codes
                // and table-item reference become null.
                item = ItemDocumentoFiscalFactory.Init()
                    .SetarNaturezaOperacao(itemDto.NaturezaOperacaoMovimentacao.Morfar())
                    .SetarQuantidade(itemDto.QuantidadeInformada)
                    .SetarDecimaisQuantidade(itemDto.CasasDecimaisQuantidade)
                    .SetarPrecoUnitario(itemDto.PrecoUnitarioInformado)
                    .SetarDecimaisPrecoUnitario(itemDto.CasasDecimaisValorUnitario)
                    .SetarDataHora(itemDto.DataHora)
                    .SetarProdutoServico(itemDto.ProdutoServico.MorfarProdutoServicoHistorico(itemDto.UnidadeMedida.Morfar(), itemDto.Setor.Morfar(), itemDto.PercentualComissao, itemDto.Localizacao.Morfar(), itemDto.VasilhameReferencia.ToStringEmptyWhenNull()))
                    .SetarProdutoServicoEmpresaReferencia(itemDto.ProdutoServicoEmpresaReferencia)
                    .SetarNCMNBS(itemDto.NcmNbs.Morfar())
                    .SetarObservacao(itemDto.Observacao)
                    .SetarNumeroPedidoCompra(itemDto.NumeroPedidoCompra)
                    .SetarNumeroItemPedidoCompra(itemDto.NumeroItemPedidoCompra)
                    .SetarPis(pis)
                    .SetarCofins(cofins)
                    .SetarPercentual(percentual)
                    .SetarPercentualOriginal(itemDto.PercentualOriginal.MorfarCalculadoSistema(itemDto.OperacaoFiscal.Id, podeEnviarUfDestinoIcms, enviarUfDestinoIcms))
                    .SetarPercentualReformaTributaria(percentualReformaTributaria)
                    .SetarPercentualOriginalReformaTributaria(itemDto.PercentualReformaTributariaOriginal.MorfarCalculadoSistema(itemDto.OperacaoFiscal.Id))
                    .SetarIpi(ipi)
                    .SetarFatorConversao(itemDto.FatorConversao.Morfar())
                    .SetarValorBaseCalculoImportacao(itemDto.ValorBaseCalculoImportacao)
                    .SetarValorDespesaAduaneira(itemDto.ValorDespesaAduaneira)
                    .SetarValorImportacao(itemDto.ValorImportacao)
                    .SetarValorIof(itemDto.ValorIof)
                    .SetarDescontoDigitado(itemDto.DescontoDigitado)
                    .SetarDescontoProporcional(itemDto.DescontoProporcional)
                    .SetarOutrasDespesasProporcional(itemDto.OutrasDespesasProporcional)
                    .SetarOutrasDespesasDigitado(itemDto.OutrasDespesasDigitado)
                    .AdicionarDeclaracoes(DeclaracaoImportacaoProjection.MorfarCollection(itemDto.DeclaracoesImportacao).IsNotNull() ? DeclaracaoImportacaoProjection.MorfarCollection(itemDto.DeclaracoesImportacao).ToArray() : null)
                    .SetarNumeroControleFichaConteudoImportacao(itemDto.NumeroControleFichaConteudoImportacao)
                    .SetarEmpresa(empresa)
                    .SetarDestinatario(destinatario)
                    .SetarCalculadoPeloSistema(itemDto.CalculadoPeloSistema)
                    .SetarMovimentoEntrada(!itemDto.Saida)
                    .SetarTotalLiquido(itemDto.TotalLiquido)
                    .SetarTotalBruto(itemDto.TotalBruto)
                    .SetarFrete(itemDto.Frete)
                    .SetarSeguro(itemDto.Seguro)
                    .SetarIss(iss)
                    .SetarCancelado(itemDto.Cancelado)
                    .SetarSuframa(itemDto.NaturezaOperacaoMovimentacao.Morfar()?.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.IPIIS)
                    .SetarVendedor(itemDto.VendedorResponsavel.MorfarPessoaHistorico())
                    .SetarTecnico(itemDto.TecnicoResponsavel.MorfarPessoaHistorico())
                    .SetarTabelaPreco(itemDto.TabelaPreco.Morfar((string)null))
                    .SetarCodigoIbgeMunicipioOcorrencia(itemDto.CodigoIbgeMunicipioOcorrencia)
                    .SetarCodigoIbgeMunicipioIncidencia(itemDto.CodigoIbgeMunicipioIncidencia)
                    .SetarOperacaoFiscal(itemDto.OperacaoFiscal.Morfar())
                    .SetarEstoque(!itemDto.Saida ? itemDto.EstoqueInformado.Is<EstoqueDtoNull>() ? itemDto.Estoque.Morfar(itemDto.QuantidadeInformada) : itemDto.EstoqueInformado.Morfar(itemDto.QuantidadeInformada) : itemDto.Estoque.Morfar(decimal.Zero))
                    .SetarObservacaoDigitada(itemDto.ObservacaoDigitada)
                    .SetarAutorizacoes(itemDto.Autorizacoes.MorfarCollection())
                    .SetarCodigoEspecificadorSubstituicaoTributaria(itemDto.CodigoEspecificadorSubstituicaoTributaria)
                    .SetarCondicaoEspecial(itemDto.CondicaoEspecial.Morfar())
                    .SetarLimiteDesconto(itemDto.LimiteDesconto)
                    .SetarAbastecimentoReferencia(itemDto.AbastecimentoReferencia)
                    .SetarTanquesCombustivel(itemDto.Tanques.MorfarCollection())
                    .SetarNumeroBico(itemDto.NumeroBico)
                    .SetarNumeroBomba(itemDto.NumeroBomba)
                    .SetarNumeroTanque(itemDto.NumeroTanque)
                    .SetarEncerranteInicial(itemDto.EncerranteInicial)
                    .SetarEncerranteFinal(itemDto.EncerranteFinal)
                    .SetarValorAbastecimetno(itemDto.ValorAbastecimento)
                    .SetarDetalhesExportacao(itemDto.DetalhesExportacao.MorfarCollection())
                    .SetarIsNfce(itemDto.TipoMovimentacao == TipoMovimentacao.NFCEi)
                    .SetarIsCupomFiscal(itemDto.TipoMovimentacao == TipoMovimentacao.EMITIR_CUPOM_FISCAL)
                    .SetarIsNotaFiscalServico(itemDto.TipoMovimentacao == TipoMovimentacao.NFSEAUTONOMO)
                    .SetarPesoBruto(itemDto.PesoBruto)
                    .SetarPesoLiquido(itemDto.PesoLiquido)
                    .SetarIndicadorEscalaRelevante(IndicadoresEscalaRelevante.ObterPorCodigo(itemDto.IndicadorEscalaRelevante?.Codigo ?? 0))
                    .SetarCnpjFabricante(itemDto.CnpjFabricante.RemoveCaracteresAlfanumerico().IsEmptyUseNull())
                    .SetarCodigoBeneficioFiscalUf(itemDto.CodigoBeneficioFiscalUf.IsEmptyUseNull())
                    .SetarCodigoBeneficioFiscalCreditoPresumido(itemDto.CodigoBeneficioFiscalCreditoPresumido.IsEmptyUseNull())
                    .SetarPercentualCreditoPresumido(itemDto.PercentualCreditoPresumido)
                    .SetarChaveAcessoDfeReferenciado(itemDto.ChaveAcessoDfeReferenciado)
                    .SetarNumeroItemDfeReferenciado(itemDto.NumeroItemDfeReferenciado)
                    .SetarCodigoTributacaoMunicipio(itemDto.CodigoTributacaoMunicipio)
                    .SetarBloquearAlteracaoOperacaoFiscal(itemDto.BloquearAlteracaoOperacaoFiscal)
                    .SetarDescontarValorIcmsDesonerado(itemDto.DescontarValorIcmsDesonerado)
                    .SetarComponentesRemovidos(itemDto.ComponentesRemovidos.MorfarCollection())
                    .SetarDepartamentoReferencia(itemDto.DepartamentoReferencia)
                    .SetarIdPromocaoScanntech(itemDto.IdPromocaoScanntech)
                    .SetarItemMesaContaReferencia(itemDto.ItemMesaContaReferencia.IsEmptyUseNull())
                    .SetarFormulaDifal(FormulaDifalFactory.Init().Criar(itemDto.FormulaDifal.Codigo))
                    .SetarFormulaCreditoPresumido(FormulaCreditoPresumidoFactory.Init().Criar(itemDto.FormulaCreditoPresumido.Codigo))
                    .SetarDescritivoConcatenado(itemDto.DescritivoConcatenado)
                    .SetarValorStIncidirCusto(itemDto.ValorStIncidirCusto)
                    .SetarValorPisCofinsIncidirTotal(itemDto.ValorPisCofinsStIncidirTotal)
                    .SetarFatorConversaoSaidaUtilizado(itemDto.FatorConversaoSaidaUtilizado.MorfarFatorUtilizado())
                    .SetarVendaOrgaoGovernamental(itemDto.VendaOrgaoGovernamental)
                    .SetarPercentualReducaoAliquota(itemDto.PercentualReducaoAliquota)
                    .SetarSegmentacao(itemDto.Segmentacao.Morfar())
                    .Criar();
            }

            // When the built item is an ItemBase, the final-consumer and buyer-presence indicators
            // are recreated from their codes, and the operation nature and movement type are set
            // on it. This applies in both branches, so the fiscal item gets its operation nature
            // set a second time here.
            item.ToDo<ItemBase>(itemBase =>
            {
                itemBase.SetarIndicadorOperacaoConsumidorFinal(IndicadorOperacaoConsumidorFinalFactory
                    .Init()
                    .Criar(itemDto.IndicadorOperacaoMovimentacao.Codigo));

                itemBase.SetarNaturezaOperacao(itemDto.NaturezaOperacaoMovimentacao.Morfar());

                itemBase.SetarTipoMovimentacao(itemDto.TipoMovimentacao);

                itemBase.SetarIndicadorPresencaComprador(IndicadorPresencaCompradorFactory
                    .Init()
                    .Criar(itemDto.IndicadorPresencaCompradorMovimentacao.Codigo));
            });

            // Returns the built item; a null is returned only for ItemDtoNull input, earlier.
            return item;
        }

        /// <summary>
        /// Rebuilds each DTO as an ordinary movement item, not a credit or debit note.
        /// </summary>
        public static IEnumerable<IItem> MorfarCollection(this IEnumerable<ItemDto> itensDto)
        {
            return MorfarCollection(itensDto, false);
        }

        /// <summary>
        /// A null input gives an empty sequence. The Select is not materialized, so each
        /// enumeration runs Morfar again and creates new item objects, and any ItemDtoNull element
        /// appears as a null item.
        /// </summary>
        public static IEnumerable<IItem> MorfarCollection(this IEnumerable<ItemDto> itensDto, bool notaCreditoDebito)
        {
            return itensDto.ToListEmptyWhenNull().Select(itemDto => itemDto.Morfar(notaCreditoDebito));
        }
    }
}
