/*
 * A line item of a service invoice that adds two things to its base class: a net total that takes
 * withheld taxes off the gross amount, and a factory that builds an item from a service-order
 * item. Criar works out the decimal places for quantity and unit price, can append the item's
 * object data to the typed observation, and then passes every field to the constructor.
 * TotalLiquido is recomputed on every read from Total, Frete, Seguro and the current PIS, COFINS
 * and ISS objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

public class ItemNotaFiscalServico : ItemDocumentoFiscalSaidaServico
{
    /// <summary>
    /// Forwards every argument unchanged to the base constructor and adds no state of its own;
    /// permiteDesconto is true unless a caller says otherwise.
    /// </summary>
    [DebuggerStepThrough]
    public ItemNotaFiscalServico(decimal quantidade, int decimaisQuantidade, decimal precoUnitario,
        int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional,
        decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, decimal frete, decimal seguro,
        DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico,
        ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, PessoasHistorico.PessoaHistorico empresa,
        PessoasHistorico.PessoaHistorico destinatario, bool cancelado, string observacaoDigitada,
        PessoasHistorico.PessoaHistorico tecnico, TabelaPreco tabelaPreco, int codigoIbgeMunicipioOcorrencia,
        int codigoIbgeMunicipioIncidencia, OperacaoFiscal operacaoFiscal, IISS iss,
        CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS pis, CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS cofins,
        IEnumerable<Autorizacao> autorizacoes, ICondicaoEspecial condicaoEspecial, decimal limiteDesconto,
        string numeroPedidoCompra, string numeroItemPedidoCompra, string codigoTributacaoMunicipio,
        ObjectId departamentoReferencia, string descritivoConcatenado,
        IPercentualReformaTributaria percentualReformaTributaria,
        bool vendaOrgaoGovernamental, decimal percentualReducaoAliquota,
        CadastrosAgg.Segmentacoes.Segmentacao segmentacao,
        bool permiteDesconto = true) :
        base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado,
            descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro,
            dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, empresa,
            destinatario, cancelado, observacaoDigitada, tecnico, tabelaPreco, codigoIbgeMunicipioOcorrencia,
            codigoIbgeMunicipioIncidencia, operacaoFiscal, iss, pis, cofins, autorizacoes, condicaoEspecial,
            limiteDesconto, numeroPedidoCompra, numeroItemPedidoCompra, codigoTributacaoMunicipio,
            departamentoReferencia, descritivoConcatenado, percentualReformaTributaria, vendaOrgaoGovernamental,
            percentualReducaoAliquota, segmentacao, permiteDesconto)
    {
    }

    /// <summary>
    /// Starts from Total plus freight and insurance and subtracts each withholding in turn.
    /// Example: Total 1000, PIS 6.5, COFINS 30, INSS 0, CSLL 10 and IRRF 15 both flagged, CPP 8,
    /// ISS 50 with a threshold of 500 gives 1000 - 6.5 - 30 - 0 - 10 - 15 - 0 - 50 = 888.5.
    /// </summary>
    public override decimal TotalLiquido
    {
        [DebuggerStepThrough]
        get
        {
            var totalLiquido = Total + Frete + Seguro;
            // If PIS does not expose the abatement flag, the ?? true makes the value count by
            // default; if it exposes no Valor, zero is subtracted.
            var valorDescontarPis = (HelperObject.To<CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas.IAbaterValorPisCofins>(PIS)?.AbaterValorPisCofinsDoTotalLiquido ?? true)
                ? (HelperObject.To<CadastrosAgg.TributacoesFederal.IPI.IValor>(PIS)?.Valor ?? decimal.Zero)
                : decimal.Zero;
            // Same rule as PIS, applied to COFINS.
            var valorDescontarCofins = (HelperObject.To<CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas.IAbaterValorPisCofins>(COFINS)?.AbaterValorPisCofinsDoTotalLiquido ?? true)
                ? (HelperObject.To<CadastrosAgg.TributacoesFederal.IPI.IValor>(COFINS)?.Valor ?? decimal.Zero)
                : decimal.Zero;
            // CSLL and IRRF come off only when the ISS object's own flags ask for it, while INSS
            // is always subtracted.
            var valorCsll = ISS.AbaterValorCsllDoTotalLiquido ? ISS.ValorCsll : decimal.Zero;
            var valorIrrf = ISS.AbaterValorIrrfDoTotalLiquido ? ISS.ValorIrrf : decimal.Zero;
            // CPP counts only when strictly above 10, so a value of exactly 10 subtracts nothing.
            var valorCpp = ISS.ValorCpp > 10 ? ISS.ValorCpp : decimal.Zero;
            // Null when ISS is not an IISSRetido, and then no ISS is withheld.
            var valorIniciarRetencaoIss = HelperObject.To<IISSRetido>(ISS)?.ValorIniciarRetencaoIss;
            // The threshold is compared with Total alone, without freight or insurance, and must
            // be strictly exceeded.
            var valorIss = valorIniciarRetencaoIss.HasValue && Total > valorIniciarRetencaoIss.Value
                ? (HelperObject.To<IISSRetido>(ISS)?.ValorIss ?? decimal.Zero)
                : decimal.Zero;
            return totalLiquido - valorDescontarPis - valorDescontarCofins - ISS.ValorInss - valorCsll - valorIrrf - valorCpp - valorIss;
        }
    }

    [DebuggerStepThrough]
    public static ItemNotaFiscalServico Criar(IItemDocumentoAuxiliarOrdemServico item, bool dadosObjetoNaObservacao)
    {
        // Joins the typed observation, the object description and its serial or plate, separated
        // by single spaces.
        const string modeWithDataObject = "{0} {1} {2}";
        int casasDecimaisQuantidade;
        int casasDecimaisPrecoUnitario;
        if (item is ItemDigitado)
        {
            // Typed items count decimals from the invariant text, so a scale is kept: 1.250 gives
            // "1.250" and 3 places, while a whole 5 falls back to 3.
            var quantidade = item.Quantidade.ToString(CultureInfo.InvariantCulture);
            casasDecimaisQuantidade = quantidade.Contains(".") ? quantidade.Split(new[] { '.' })[1].Length : 3;
        }
        else
        {
            // Other items already carry their decimal places, read from them as Item.
            casasDecimaisQuantidade = HelperObject.To<Item>(item).DecimaisQuantidade;
        }

        if (item is ItemDigitado)
        {
            var precoUnitario = item.PrecoUnitario.ToString(CultureInfo.InvariantCulture);
            // Same counting for price, with 2 as the fallback; 12.5 gives 1 place, which is raised
            // to 2 below.
            casasDecimaisPrecoUnitario = precoUnitario.Contains(".") ? precoUnitario.Split(new[] { '.' })[1].Length : 2;
        }
        else
        {
            casasDecimaisPrecoUnitario = HelperObject.To<Item>(item).DecimaisPrecoUnitario;
        }

        var observacaoDigitada = item.ObservacaoDigitada;
        // The object text is added only when the caller asks for it and the item has an object.
        if (dadosObjetoNaObservacao && HelperObject.IsNotNull(item.Objeto))
        {
            var objeto = item.Objeto.Objeto;
            // Serial text is preferred; plate text is used when the object is not an ObjetoSerial
            // or its serial text is null, and if neither applies, string.Format leaves that slot
            // empty.
            observacaoDigitada = string.Format(modeWithDataObject, item.ObservacaoDigitada, objeto.Descricao,
                HelperObject.To<ObjetoSerial>(objeto)?.SerialToText ?? HelperObject.To<ObjetoVeiculo>(objeto)?.PlacaToText);
        }

        // Price decimals below 2 become 2. The explicit casts throw InvalidCastException if a
        // property holds another type. The government-sale flag is always false and the rate
        // reduction 0.
        return new ItemNotaFiscalServico(
            item.Quantidade,
            casasDecimaisQuantidade,
            item.PrecoUnitario,
            casasDecimaisPrecoUnitario <= 1 ? 2 : casasDecimaisPrecoUnitario,
            item.DescontoDigitado,
            item.DescontoProporcional,
            item.OutrasDespesasDigitado,
            item.OutrasDespesasProporcional,
            item.Frete,
            item.Seguro,
            item.DataHora,
            item.Observacao,
            (ProdutoServicoHistorico)item.ProdutoServico,
            item.ProdutoServicoEmpresaReferencia,
            (NCMNBS)item.NCMNBS,
            (PessoasHistorico.PessoaHistorico)item.Empresa,
            (PessoasHistorico.PessoaHistorico)item.Destinatario,
            item.Cancelado,
            HelperString.ToStringEmptyWhenNull(observacaoDigitada),
            (PessoasHistorico.PessoaHistorico)item.Tecnico,
            (TabelaPreco)item.TabelaPreco,
            item.CodigoIbgeMunicipioOcorrencia,
            item.CodigoIbgeMunicipioIncidencia,
            (OperacaoFiscal)item.OperacaoFiscal,
            (IISS)item.ISS,
            (CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS)item.PIS,
            (CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS)item.COFINS,
            item.Autorizacoes,
            (ICondicaoEspecial)item.CondicaoEspecial,
            item.LimiteDesconto,
            item.NumeroPedidoCompra,
            item.NumeroItemPedidoCompra,
            item.CodigoTributacaoMunicipio,
            item.DepartamentoReferencia,
            item.DescritivoConcatenado,
            (IPercentualReformaTributaria)item.PercentualReformaTributaria,
            false,
            0,
            (CadastrosAgg.Segmentacoes.Segmentacao)item.Segmentacao,
            true);
    }

    /// <summary>
    /// Does nothing of its own, so every property keeps what the base class's parameterless
    /// constructor leaves.
    /// </summary>
    [DebuggerStepThrough]
    public ItemNotaFiscalServico()
    {
    }
}
