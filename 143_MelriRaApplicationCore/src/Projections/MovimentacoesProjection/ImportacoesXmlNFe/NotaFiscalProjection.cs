/*
 * Turns a parsed NF-e purchase document into a NotaFiscalCompra movement, combining the XML's
 * identification, totals, transport and additional-info groups with data from the import record,
 * the configuration and the supplier and PIS/COFINS relations. Items are mapped first and decide
 * whether anything is built at all. The rest is fed into a MovimentacaoFactory fluent chain, whose
 * payment part comes from PagarReceberProjection.Morfar over the Cobr group. Credit and debit note
 * types are resolved through the two lookup helpers, with fixed defaults when the XML carries a
 * value outside the enums.
 */
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesDadosFornecedorEntrada;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using System;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class NotaFiscalProjection
    {
        /// <summary>
        /// Returns null instead of throwing in three cases: no NFe, no InfNFe, or an item mapping
        /// that yields nothing, so callers must check the result. Everything else is set in one
        /// pass, and the movement is only built by the final Criar call.
        /// </summary>
        public static NotaFiscalCompra Morfar(this NFe notaFiscalEletronica, ImportacaoXmlNFe importacaoXmlNFe, Configuracao configuracao, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada, System.Collections.Generic.IEnumerable<RelacaoDadosFornecedorEntrada> relacoesDadosFornecedorEntrada)
        {
            if (notaFiscalEletronica.IsNull()) return null;
            var infNFe = notaFiscalEletronica.InfNFe;
            if (infNFe.IsNull()) return null;
            var itens = infNFe.Det.MorfarCollection(importacaoXmlNFe, relacaoPisCofinsEntrada, configuracao, relacoesDadosFornecedorEntrada);
            // Items are mapped before the header, so an XML whose Det group produces no items is
            // rejected without building the rest of the movement.
            if (!itens.Any()) return null;
            // Only a mod of 55 selects model 4; any other mod, for example 65, falls to model 1,
            // and that number goes to ModeloDocumentoFiscalFactory.
            var modelo = infNFe.Ide.mod.ToInt() == 55 ? 4 : 1;
            // Several values are defaulted inside the chain. A missing ICMSTot gives a freight
            // value of 0, and a missing Transp gives modFrete 9 and null volumes. Serie 1 is
            // padded to "001". The entry/exit time comes from the XML only when the
            // configuration's Boleano flag is true, otherwise it is the current time. When InfAdic
            // is absent, the ?. chain yields null rather than an empty string for both
            // observations. Credit and debit types default to Parcial and Fatura when the code is
            // not an enum member.
            var movimentacao = FluentFactory<MovimentacaoFactory>.Init()
                                                                 .SetarTipo(MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalCompra)
                                                                 .SetarNumero(infNFe.Ide.nNF)
                                                                 .SetarDataHoraEmissao(importacaoXmlNFe.DataHoraEmissao)
                                                                 .SetarModalidadeFrete(FluentFactory<ModalidadeFreteFactory>.Init().SetarValor(infNFe.Total.ICMSTot?.vFrete ?? default(decimal)).Criar(infNFe.Transp?.modFrete ?? 9))
                                                                 .SetarModelo(FluentFactory<ModeloDocumentoFiscalFactory>.Init().Criar(modelo))
                                                                 .SetarSerie(infNFe.Ide.serie.ToString().PreencherComCaractereEsquerda(3, '0'))
                                                                 .SetarDataHoraEntradaSaida(((Boleano)configuracao.Entrada.UtilizarDataEntradaSaidaDoXml).Valor ? importacaoXmlNFe.DataHoraEntradaSaida : DateTime.Now)
                                                                 .SetarChaveAcesso(infNFe.Id.ApenasNumeros())
                                                                 .SetarFinalidadeEmissaoNfe(FluentFactory<MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe.FinalidadeEmissaoNFeFactory>.Init().Criar(infNFe.Ide.finNFe))
                                                                 .SetarOrientacaoDanfe(FluentFactory<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe.OrientacaoDanfeFactory>.Init().Criar(infNFe.Ide.tpImp))
                                                                 .SetarIndicadorOperacaoConsumidorFinal(FluentFactory<IndicadorOperacaoConsumidorFinalFactory>.Init().Criar(infNFe.Ide.indFinal))
                                                                 .SetarIndicadorPresencaComprador(FluentFactory<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor.IndicadorPresencaCompradorFactory>.Init().Criar(infNFe.Ide.indPres))
                                                                 .SetarIeSubstitutoTributario(infNFe.Emit.IEST)
                                                                 .SetarObservacaoInteresseFisco(infNFe.InfAdic?.infAdFisco.ToStringEmptyWhenNull().Trim())
                                                                 .SetarObservacao(infNFe.InfAdic?.infCpl.ToStringEmptyWhenNull().Trim())
                                                                 .SetarPessoa(importacaoXmlNFe.Fornecedor.MorfarPessoaHistorico())
                                                                 .AdicionarVolumes(infNFe.Transp?.Vol.MorfarCollection())
                                                                 .AdicionarItens(itens)
                                                                 .SetarTotalOutrasDespesas(infNFe.Total.ICMSTot.vOutro)
                                                                 .SetarTotalSeguro(infNFe.Total.ICMSTot.vSeg)
                                                                 .SetarPagamentoRecebimento(infNFe.Cobr.Morfar(importacaoXmlNFe, infNFe.Total))
                                                                 .SetarEmpresa(importacaoXmlNFe.Empresa.MorfarPessoaHistorico())
                                                                 .SetarNomeUsuario(importacaoXmlNFe.NomeUsuario)
                                                                 .SetarNaturezaOperacao(new Compra())
                                                                 .SetarImportandoXml(true)
                                                                 .SetarTipoNotaCredito(ObterTipoNotaCreditoPorValor(infNFe.Ide.tpNFCredito.ToInt()) ?? TipoNotaCredito.Parcial)
                                                                 .SetarTipoNotaDebito(ObterTipoNotaDebitoPorValor(infNFe.Ide.tpNFDebito.ToInt()) ?? TipoNotaDebito.Fatura);
            // The as cast yields null, not an exception, if the factory builds a movement of
            // another type.
            return movimentacao.Criar() as NotaFiscalCompra;
        }

        /// <summary>
        /// Enum.IsDefined matches only declared member values, so an unknown code returns null and
        /// lets the caller pick its own default instead of holding an undeclared value in the enum.
        /// </summary>
        public static TipoNotaCredito? ObterTipoNotaCreditoPorValor(int valor)
        {
            if (Enum.IsDefined(typeof(TipoNotaCredito), valor))
            {
                return (TipoNotaCredito)valor;
            }
            return null;
        }

        /// <summary>
        /// Same rule as the credit lookup, applied to TipoNotaDebito.
        /// </summary>
        public static TipoNotaDebito? ObterTipoNotaDebitoPorValor(int valor)
        {
            if (Enum.IsDefined(typeof(TipoNotaDebito), valor))
            {
                return (TipoNotaDebito)valor;
            }
            return null;
        }
    }
}
