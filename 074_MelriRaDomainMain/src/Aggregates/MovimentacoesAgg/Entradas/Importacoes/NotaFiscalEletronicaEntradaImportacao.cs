/*
 * Models an incoming electronic invoice for imported goods on top of NotaFiscalEletronicaEntrada,
 * passing every constructor argument to the base. After the base constructor runs, the constructor
 * rejects item sets in which no item carries a declaration. It then appends a calculation note
 * with the summed item value. Read-only properties derive the destination indicator, the ICMS
 * total, and the shipping UF and place from the items and their declarations.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.IndicadoresLocalOperacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresLocalDestinoOperacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using System.Collections;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MoreLinq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes
{
    public class NotaFiscalEletronicaEntradaImportacao: NotaFiscalEletronicaEntrada
    {
        #region Construtores e Destrutores

        public NotaFiscalEletronicaEntradaImportacao()
        {
        }

        public NotaFiscalEletronicaEntradaImportacao(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItemDocumentoFiscalProdutoImportacao> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, bool utilizouCashback, decimal valorCashbackUtilizado, string serie, Pagamento pagamento, DateTime dataHoraEntradaSaida, string dadosAdicionais, PessoaHistorico transportadora, Veiculo veiculo, IEnumerable<Volume> volumes, OrientacaoDanfe orientacaoDanfe, string ieSubstitutoTributario, IEnumerable<string> listaCpfCnpjAutorizacaoObterXmlDaNfe, FinalidadeEmissaoNFe finalidadeEmissaoNfe, IEnumerable<IDocumentoFiscalReferenciado> documentosFiscaisReferenciados, string observacaoDocumentoImportado, string observacaoInteresseFisco, IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas, ObjectId sequenciaMovimentacaoReferencia, string md5, IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal, INaturezaOperacao naturezaOperacao, IntermediadorTransacao intermediadorTransacao, bool gerarRegistroAjusteEInformacaoValores, IndicadorPresencaComprador indicadorPresencaComprador, IEnumerable<Autorizacao> autorizacoes, decimal totalCustoAdicional, DadosAgropecuarios dadosAgropecuarios, TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito, DateTime dataPrevisaoEntrega, decimal troco, IEnumerable<ItemPagamento> itensPagamentos, IndicadorLocalOperacao indicadorLocalOperacao, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = default(ObjectId))
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, modalidadeFrete, totalSeguro, observacao, utilizouCashback, valorCashbackUtilizado, serie, pagamento, dataHoraEntradaSaida, dadosAdicionais, transportadora, veiculo, volumes, orientacaoDanfe, ieSubstitutoTributario, listaCpfCnpjAutorizacaoObterXmlDaNfe, finalidadeEmissaoNfe, documentosFiscaisReferenciados, naturezaOperacao, observacaoDocumentoImportado, observacaoInteresseFisco, movimentacoesReferenciadas, sequenciaMovimentacaoReferencia, md5, indicadorOperacaoConsumidorFinal, intermediadorTransacao, indicadorPresencaComprador, autorizacoes, gerarRegistroAjusteEInformacaoValores, totalCustoAdicional, dadosAgropecuarios, tipoNotaCredito, tipoNotaDebito, dataPrevisaoEntrega, troco, itensPagamentos, indicadorLocalOperacao, ativo, versao, id)
        {
            // The check passes when at least one item has a declaration, not every item. A null
            // itens becomes an empty list, so null or empty input fails the check, and so does a
            // list whose items all lack declarations.
            AssertionConcern.AssertArgumentTrue(itens.ToListEmptyWhenNull().Any(x => x.Declaracoes.Any()), string.Format(Messages.exception_Invalido, "Itens", GetType().Name));
            // Runs after validation and after the base constructor, so it reads the items through
            // the inherited Itens property.
            CalcularIi();
        }

        private void CalcularIi()
        {
            // Sums Valor over every item that implements the import item interface, cancelled ones
            // included. Items of other types are skipped, and no matching items gives 0.
            var totalIi = Itens.OfType<IItemDocumentoFiscalProdutoImportacao>().Sum(x => x.Valor);
            // Formats the total as currency with two decimals in the current culture. For item
            // values 10 and 5.5 the note reads "Total II: " followed by 15.50 in that format.
            AdicionarObservacaoCalculo($"Total II: {totalIi:c2}");
        }
        #endregion

        #region Propriedades Públicas

        /// <summary>
        /// Every read returns a new OperacaoExterior instance, whatever the base type would report.
        /// </summary>
        public override IndicadorLocalDestinoOperacao IndicadorLocalDestinoOperacao => new OperacaoExterior();

        /// <summary>
        /// Skips cancelled items, keeps those whose Percentual implements IPercentualTributado and
        /// sums its Valor. Items with other percentual types add nothing, and with none left the
        /// result is 0.
        /// </summary>
        public virtual decimal ValorIcmsImportacao => Itens.Where(x => !x.Cancelado).OfType<IItemDocumentoFiscalProduto>().Select(x => x.Percentual).OfType<IPercentualTributado>().Sum(x => x.Valor);

        /// <summary>
        /// Uses the first declaration found, walking items in order and skipping those without
        /// declarations. Instances built through the full constructor have at least one, since it
        /// rejects item sets lacking any.
        /// </summary>
        public virtual string UFEmbarque => Itens.OfType<IItemDocumentoFiscalProdutoImportacao>().SelectMany(x => x.Declaracoes).FirstOrDefault().UF.Sigla;

        /// <summary>
        /// Reads the same first declaration as UFEmbarque, so both values always come from one
        /// declaration.
        /// </summary>
        public virtual string LocalEmbarque => Itens.OfType<IItemDocumentoFiscalProdutoImportacao>().SelectMany(x => x.Declaracoes).FirstOrDefault().LocalDesembaraco;

        #endregion
    }
}
