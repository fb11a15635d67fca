/*
 * Turns purchase invoices of fiscal model "28" that are not cancelled into Cgc records for the
 * Fortes Fiscal export, each with a nested Fgc invoice, Tgc installments and Bgc settlements. One
 * shared instance is configured through ComParametros, ComDocumentosFiscais and ComPagamentos, and
 * all three must be set before Build. Build reads DocumentosFiscais, ConstroiCgc reads Parametros,
 * and ConstroiTgc filters Pagamentos. While building, it registers each document's person with
 * ParticipanteBuilder and its additional data with InformacaoComplementarBuilder, and stores the
 * key that the latter returns in the record.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisGasCanalizado;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;
using Cgc = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisGasCanalizado.Cgc;
using Tgc = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisGasCanalizado.Tgc;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais
{
    public class NotasFiscaisGasCanalizadoBuilder
    {
        /// <summary>
        /// Process-wide instance, so values set by the Com methods stay in place between calls
        /// until the next configuration replaces them.
        /// </summary>
        private static NotasFiscaisGasCanalizadoBuilder _instance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private NotasFiscaisGasCanalizadoBuilder()
        {
        }

        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { get; protected set; }
        public virtual IEnumerable<ParcelaPagamento> Pagamentos { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NotasFiscaisGasCanalizadoBuilder GetInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call.
            return _instance ?? (_instance = new NotasFiscaisGasCanalizadoBuilder());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual NotasFiscaisGasCanalizadoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual NotasFiscaisGasCanalizadoBuilder ComDocumentosFiscais(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            DocumentosFiscais = documentosFiscais;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual NotasFiscaisGasCanalizadoBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Cgc> Build()
        {
            // The model and cancellation checks run before the type filter, so every document, of
            // any type, needs a non-null Modelo. Only NotaFiscalCompra instances that pass both
            // checks are mapped.
            return DocumentosFiscais
                .Where(doc => doc.Modelo.Modelo.Equals("28") && doc.Situacao is Cancelado == false)
                .OfType<NotaFiscalCompra>()
                .Select(a => ConstroiCgc(a))
                .ToListEmptyWhenNull();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Cgc ConstroiCgc(NotaFiscalCompra a)
        {
            // Only the first item feeds consumption, consumption value, CFOP and PIS, and any
            // further items are ignored. Since itemDocAux is dereferenced without a check below,
            // each invoice is expected to have at least one item.
            var itemDocAux = a.Itens.FirstOrDefault() as IItemDocumentoAuxiliar;
            var pessoa = a.Pessoa;

            var emitente = Parametros.ObterEmpresa() as Emitente;

            // The participant is registered only when a person exists, and in that case the record
            // carries the person's reference increment as the sender/recipient code. Without a
            // person the code is 0.
            if (HelperObject.IsNotNull(pessoa))
                ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(pessoa.PessoaReferencia.ToString());

            var key = InformacaoComplementarBuilder.GetInstance().AdicionarInformacaoComplementar(a.DadosAdicionais);

            // When the first item is not a product item, item, percentual and both classifications
            // stay null. The ICMS rate, exempt value, CST B and CSOSN then all fall back to 0.
            var item = itemDocAux as IItemDocumentoFiscalProduto;
            var percentual = item != null ? ((IItemDocumentoAuxiliarProduto)item).Percentual : null;
            var percentualTributado = item != null ? HelperObject.To<IPercentualTributado>(percentual) : null;
            // HelperObject.To classifies the same percentual as taxed or non-taxed. The taxed one
            // supplies the ICMS rate, and the non-taxed one makes the exempt value equal to the
            // item's Total.
            var percentualNaoTributado = item != null ? HelperObject.To<IPercentualNaoTributado>(percentual) : null;

            // CST B and CSOSN both receive the same SituacaoTributaria code. Simples Nacional is
            // true whenever the emitter's regime code differs from the normal-regime code. For
            // example, a taxed product item fills the ICMS rate from the percentual and sets
            // exempt to 0.
            var cgc = Cgc.Criar()
                .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                .ComSerie(a.Serie)
                .ComSubserie(a.SubSerie)
                .ComNumero(a.Numero)
                .ComDataEmissao(a.DataHoraEmissao)
                .ComDataEntrada(a.DataHoraEntradaSaida)
                .ComRemetenteDestinatario(pessoa == null ? 0 : pessoa.PessoaReferencia.Increment)
                .ComDataVencimento(a.Pagamento.ObterDataVencimento())
                .ComConsumo(itemDocAux.Quantidade)
                .ComValorConsumo(itemDocAux.TotalBruto)
                .ComValorTotal(a.Total)
                .ComCfop((itemDocAux.OperacaoFiscal.Cfop as CFOP).Codigo)
                .ComBaseCalculoIcms(a.TotalBaseCalculoIcms)
                .ComAliquotaIcms(percentualTributado != null ? ((IPercentualIcms)percentualTributado).PercentualIcms : 0)
                .ComIcms(a.TotalIcms)
                .ComIsentas(percentualNaoTributado != null ? itemDocAux.Total : 0)
                .ComObservacao(a.Observacao)
                .ComCstb(item != null ? ((IPercentual)percentual).SituacaoTributaria.Codigo : 0)
                .ComUfColeta((a.Empresa.EnderecoPrincipal as EnderecoHistorico).ObterSiglaUf())
                .ComMunicipioColeta((a.Empresa.EnderecoPrincipal as EnderecoHistorico).Municipio.CodigoIbge)
                .ComCodigoInformacaoComplementar(key)
                .ComCstCofinsPis(((IPISCOFINS)itemDocAux.PIS).CstPISCOFINS.Codigo)
                .ComCsosn(item != null ? ((IPercentual)percentual).SituacaoTributaria.Codigo : 0)
                .ComFatura(a.ObterTipoFaturaFortesFiscal())
                .ComSimplesNacional(((emitente.RegimeTributario).Codigo != RegimeNormal.CodigoRegimeTributario))
                .ComIndustria(emitente.Sistema.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.Sistema.Industria)
                .ComFgc(ConstroiFgc(a));

            return cgc;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Fgc ConstroiFgc(NotaFiscalCompra a)
        {
            // The invoice number and total double as the invoice identifier and value.
            // Installments come from casting Pagamento to PagamentoRecebimento<ParcelaPagamento>,
            // and each installment is mapped through ConstroiTgc.
            return Fgc.Criar()
                .ComNumeroFatura(a.Numero)
                .ComValorFatura(a.Total)
                .ComTgc(((PagamentoRecebimento<ParcelaPagamento>)a.Pagamento).Parcelas.Select(parcela => ConstroiTgc(parcela)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Tgc ConstroiTgc(Parcela a)
        {
            // Settlements are the payments whose Id equals the installment's Id. No match yields
            // an empty sequence, and several matches each yield a Bgc. The due date is read
            // through a cast to ParcelaPersistencia.
            return Tgc.Criar()
                .ComTitulo(a.ObterTituloFortes())
                .ComDataVencimento(((ParcelaPersistencia)a).Vencimento)
                .ComValorTitulo(a.Valor)
                .ComBgc(Pagamentos.Where(x => x.Id.Equals(a.Id)).Select(pagamento => ConstroiBgc(pagamento)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bgc ConstroiBgc(ParcelaPagamento a)
        {
            // Copies the payment's settlement date, settled amount, surcharge, discount and total
            // one to one into the Bgc record.
            return Bgc.Criar()
                .ComDataBaixa(a.DataQuitacao)
                .ComValorBaixa(a.ValorQuitacao)
                .ComValorJuros(a.Acrescimo)
                .ComValorDesconto(a.Desconto)
                .ComValorTotal(a.ValorTotal);
        }
    }
}
