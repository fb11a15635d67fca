/*
 * Read model of an electronic fiscal document. It covers identification (number, model, series,
 * emission time, and the access key with its parts), the parties and transport, items, referenced
 * documents and payment. It also exposes tax totals for the ICMS, IPI, PIS/COFINS, ISS,
 * poverty-fund, single-phase and IBS/CBS families. Besides its getters it declares a few mutators:
 * adding history entries, generating or setting the access key, and setting the number.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using System;
    using System.Collections.Generic;
    using CadastrosAgg.Pessoas.Veiculos;
    using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.DocumentosFiscaisEletronicos;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.RetornosIntegracoes;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.RetornosIntegracoes.DocumentoFiscalEletronico;
    using FinalidadesEmissaoNFe;
    using Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
    using Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
    using Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
    using Infrastructure.Crosscutting.Model.ModalidadesFrete;
    using Infrastructure.Crosscutting.Model.NaturezasOperacao;
    using Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.DocumentosFiscaisEletronicos.Empresas;
    using Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.DocumentosFiscaisEletronicos.EnderecoEntrega;
    using Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.DocumentosFiscaisEletronicos.Pessoas;
    using Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.DocumentosFiscaisEletronicos.Timers;
    using FinanceirosAgg.PagamentosRecebimentos;
    using Infrastructure.Data.Core.Interfaces;
    using ModelosDocumentoFiscal;
    using PessoasHistorico;
    using DocumentosFiscaisReferenciados;
    using Itens;
    using IndicadoresLocalDestinoOperacao;

    /// <summary>
    /// Combines the consumer-final operation indicator and buyer-presence indicator contracts with
    /// the fiscal document members below.
    /// </summary>
    public interface IDocumentoFiscalEletronico :
        IMovimentacaoIndicadorOperacaoConsumidorFinal,
        IMovimentacaoIndicadorPresencaComprador
    {
        /// <summary>
        /// Nine totals carry the Interno suffix or belong to the single-phase quantity group, and
        /// they are declared apart from the Total-prefixed tax totals further down.
        /// </summary>
        decimal ValorTotalFundoCombatePobrezaInterno { get; }

        decimal ValorTotalFundoCombatePobrezaStInterno { get; }

        decimal ValorTotalFundoCombatePobrezaRetidoInterno { get; }

        decimal ValorTotalMonofasicoProprioInterno { get; }

        decimal ValorTotalMonofasicoRetidoInterno { get; }

        decimal ValorTotalMonofasicoRetidoAnteriormenteInterno { get; }

        decimal ValorTotalQuantidadeTributadaMonofasico { get; }

        decimal ValorTotalQuantidadeTributadaMonofasicoRetidoAnteriormente { get; }

        decimal ValorTotalQuantidadeTributadaMonofasicoRetido { get; }

        /// <summary>
        /// Numero is read-only here; SetarNumero is the only declared member that takes a new
        /// number.
        /// </summary>
        long Numero { get; }

        ModeloDocumentoFiscal Modelo { get; }

        string Serie { get; }

        DateTime DataHoraEmissao { get; }

        INaturezaOperacao NaturezaOperacao { get; }

        FinalidadeEmissaoNFe FinalidadeEmissaoNfe { get; }

        TipoNotaCredito TipoNotaCredito { get; }

        TipoNotaDebito TipoNotaDebito { get; }

        /// <summary>
        /// Empresa uses EmpresaHistorico, while Pessoa and Transportadora both use PessoaHistorico.
        /// </summary>
        EmpresaHistorico Empresa { get; }

        PessoaHistorico Pessoa { get; }

        PessoaHistorico Transportadora { get; }

        ModalidadeFrete ModalidadeFrete { get; }

        Veiculo Veiculo { get; }

        IEnumerable<Volume> Volumes { get; }

        /// <summary>
        /// Situacao and Historico are read-only; the two AdicionarHistorico members below are the
        /// declared ways to append history.
        /// </summary>
        SituacaoMovimentacao Situacao { get; }

        Historico Historico { get; }

        IEnumerable<Historico> Historicos { get; }

        /// <summary>
        /// Pairs with AdicionarHistoricoSemAlterarSituacao, whose name states that it leaves
        /// Situacao as is, so choose between the two by whether the status may change.
        /// </summary>
        void AdicionarHistorico(Historico historico);

        void AdicionarHistoricoSemAlterarSituacao(Historico historico);

        IEnumerable<IDocumentoFiscalReferenciado> DocumentosFiscaisReferenciados { get; }

        IEnumerable<IItem> Itens { get; }

        IPagamentoRecebimento PagamentoRecebimento { get; }

        string IeSubstitutoTributario { get; }

        IndicadorLocalDestinoOperacao IndicadorLocalDestinoOperacao { get; }

        IEnumerable<string> ListaCpfCnpjAutorizacaoObterXmlDaNfe { get; }

        string ObservacaoInteresseFiscoPisCofins { get; }

        /// <summary>
        /// GerarChaveAcesso takes the emission type as an int, whereas SetarChaveAcesso takes a
        /// ready-made key string.
        /// </summary>
        void GerarChaveAcesso(int tipoEmissao);

        void SetarChaveAcesso(string chaveAcesso);

        string Md5 { get; }

        string ChaveAcesso { get; }

        /// <summary>
        /// Exposed separately from ChaveAcesso, so the two may hold different values.
        /// </summary>
        string PrimeiraChaveAcesso { get; }

        /// <summary>
        /// CodigoNotaFiscal and DigitoVerificador are strings exposed next to the access key
        /// members.
        /// </summary>
        string CodigoNotaFiscal { get; }

        string DigitoVerificador { get; }

        /// <summary>
        /// ICMS totals start here, including desonerated, destination-state, sender-state and
        /// tax-substitution figures, followed by the gross, freight, expense, insurance, discount,
        /// import, IPI and product PIS/COFINS totals.
        /// </summary>
        decimal TotalBaseCalculoIcms { get; }

        decimal TotalIcms { get; }

        decimal TotalIcmsDesonerado { get; }

        decimal TotalFundoCombatePobrezaUfDestinatario { get; }

        decimal TotalIcmsUfDestinatario { get; }

        decimal TotalIcmsUfRemetente { get; }

        decimal TotalBaseCalculoSubstituicaoTributaria { get; }

        decimal TotalSubstituicaoTributaria { get; }

        decimal TotalBruto { get; }

        decimal TotalFrete { get; }

        decimal TotalOutrasDespesas { get; }

        decimal TotalSeguro { get; }

        decimal TotalDescontos { get; }

        decimal TotalImpostoImportacao { get; }

        decimal TotalIpi { get; }

        decimal TotalIpiDevolvido { get; }

        decimal TotalPisProdutos { get; }

        decimal TotalCofinsProdutos { get; }

        decimal Total { get; }

        decimal TotalAproximadoImpostos { get; }

        /// <summary>
        /// Service-side totals: the ISS base and value and PIS/COFINS on services, kept separate
        /// from the product PIS/COFINS totals above.
        /// </summary>
        decimal TotalServicos { get; }

        decimal TotalProdutos { get; }

        decimal TotalBaseCalculoIss { get; }

        decimal TotalIss { get; }

        decimal TotalPisServicos { get; }

        decimal TotalCofinsServicos { get; }

        /// <summary>
        /// Each Observacao property holds its own text block, for example those on approximate
        /// taxes, CFOP totals, retained ICMS ST and returned IPI.
        /// </summary>
        string Observacao { get; }

        string ObservacaoInteresseFisco { get; }

        string ObservacaoCalculo { get; }

        string DadosAdicionais { get; }

        string ObservacaoValorImpostoAproximado { get; }

        string ObservacaoDocumentoImportado { get; }

        string ObservacaoTotalCfop { get; }

        string ObservacaoIcmsStRetido { get; }

        string ObservacaoIpiDevolvido { get; }

        /// <summary>
        /// ObjectId reference to a movement sequence, written here with its fully qualified type
        /// name.
        /// </summary>
        MongoDB.Bson.ObjectId SequenciaMovimentacaoReferencia { get; }

        IntermediadorTransacao IntermediadorTransacao { get; }

        IndicadorIntermediador IndicadorIntermediadorTransacao { get; }

        /// <summary>
        /// Returns a Movimentacao rather than void, so the call can be used as an expression.
        /// </summary>
        Movimentacao SetarNumero(long numero);

        /// <summary>
        /// IBS/CBS block: base, deferrals, state and municipal IBS, presumed credits, reversals and
        /// single-phase amounts, each exposed as its own total.
        /// </summary>
        decimal TotalBaseCalculoIbsCbs { get; }

        decimal TotalDiferimentoIbs { get; }

        decimal TotalDiferimentoIbsMunicipio { get; }

        decimal TotalDiferimentoCbs { get; }

        decimal TotalIbsUf { get; }

        decimal TotalIbsMunicipio { get; }

        decimal TotalIbs { get; }

        decimal TotalCbs { get; }

        decimal TotalCreditoPresumidoIbsDescontarTotal { get; }

        decimal TotalCreditoPresumidoIbs { get; }

        decimal TotalCreditoPresumidoCbs { get; }

        decimal TotalIbsEstornado { get; }

        decimal TotalCbsEstornado { get; }

        decimal TotalIbsMonofasico { get; }

        decimal TotalCbsMonofasico { get; }

        decimal TotalIbsMonofasicoSujeitoRetencao { get; }

        decimal TotalCbsMonofasicoSujeitoRetencao { get; }

        decimal TotalIbsMonofasicoRetido { get; }

        decimal TotalCbsMonofasicoRetido { get; }
    }
}
