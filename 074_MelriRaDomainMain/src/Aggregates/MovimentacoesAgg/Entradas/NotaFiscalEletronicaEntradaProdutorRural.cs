/*
 * Models an incoming electronic invoice issued for a rural producer. It differs from its base
 * entry invoice only by one rule checked at construction. The full constructor forwards every
 * argument to NotaFiscalEletronicaEntrada. Once the base has populated
 * DocumentosFiscaisReferenciados, it checks that this list contains at least one
 * NotaFiscalProdutorRuralReferenciada. The parameterless constructor runs no check at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.IndicadoresLocalOperacao;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas
{
    /// <summary>
    /// Declares no members of its own, so every field and behaviour comes from
    /// NotaFiscalEletronicaEntrada.
    /// </summary>
    public class NotaFiscalEletronicaEntradaProdutorRural : NotaFiscalEletronicaEntrada
    {
        /// <summary>
        /// Arguments reach the base constructor in a different order than they are declared here.
        /// For example, naturezaOperacao is passed right after documentosFiscaisReferenciados. A
        /// new parameter must therefore be placed according to the base signature, not by its
        /// position in this list. ativo defaults to true when omitted.
        /// </summary>
        public NotaFiscalEletronicaEntradaProdutorRural(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItemDocumentoFiscal> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, bool utilizouCashback, decimal valorCashbackUtilizado, string serie, IPagamentoRecebimento pagamento, DateTime dataHoraEntradaSaida, string dadosAdicionais, PessoaHistorico transportadora, Veiculo veiculo, IEnumerable<Volume> volumes, OrientacaoDanfe orientacaoDanfe, string ieSubstitutoTributario, IEnumerable<string> listaCpfCnpjAutorizacaoObterXmlDaNfe, FinalidadeEmissaoNFe finalidadeEmissaoNfe, IEnumerable<IDocumentoFiscalReferenciado> documentosFiscaisReferenciados, string observacaoDocumentoImportado, string observacaoInteresseFisco, IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas, ObjectId sequenciaMovimentacaoReferencia, string md5, IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal, INaturezaOperacao naturezaOperacao, IntermediadorTransacao intermediadorTransacao, IndicadorPresencaComprador indicadorPresencaComprador, IEnumerable<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes.Autorizacao> autorizacoes, bool gerarRegistroAjusteEInformacaoValores, decimal totalCustoAdicional, DadosAgropecuarios dadosAgropecuarios,TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito, DateTime dataPrevisaoEntrega, decimal troco, IEnumerable<ItemPagamento> itensPagamentos, IndicadorLocalOperacao indicadorLocalOperacao, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, modalidadeFrete, totalSeguro, observacao, utilizouCashback, valorCashbackUtilizado, serie, pagamento, dataHoraEntradaSaida, dadosAdicionais, transportadora, veiculo, volumes, orientacaoDanfe, ieSubstitutoTributario, listaCpfCnpjAutorizacaoObterXmlDaNfe, finalidadeEmissaoNfe, documentosFiscaisReferenciados, naturezaOperacao, observacaoDocumentoImportado, observacaoInteresseFisco, movimentacoesReferenciadas, sequenciaMovimentacaoReferencia, md5, indicadorOperacaoConsumidorFinal, intermediadorTransacao, indicadorPresencaComprador, autorizacoes, gerarRegistroAjusteEInformacaoValores, totalCustoAdicional, dadosAgropecuarios, tipoNotaCredito, tipoNotaDebito, dataPrevisaoEntrega, troco, itensPagamentos, indicadorLocalOperacao, ativo, versao, id)
        {
            // The double negative reads as "fail unless some referenced document is a
            // NotaFiscalProdutorRuralReferenciada". ToListEmptyWhenNull turns a null list into an
            // empty one, so a null list fails, as does an empty one. A list holding only other
            // kinds of reference also fails. The failure message is Messages.exception_Invalido,
            // formatted with the property name and the runtime type name. The check reads the
            // property after the base constructor has run, so it sees whatever the base stored.
            AssertionConcern.AssertArgumentFalse(!DocumentosFiscaisReferenciados.ToListEmptyWhenNull().Any(x => HelperObject.Is<NotaFiscalProdutorRuralReferenciada>(x)), string.Format(Messages.exception_Invalido, "DocumentosFiscaisReferenciados", GetType().Name));
        }

        /// <summary>
        /// Builds an instance without the referenced-document check. Nothing here sets state, so
        /// the object holds whatever the base parameterless constructor leaves.
        /// </summary>
        public NotaFiscalEletronicaEntradaProdutorRural()
        {
            
        }

    }
}
