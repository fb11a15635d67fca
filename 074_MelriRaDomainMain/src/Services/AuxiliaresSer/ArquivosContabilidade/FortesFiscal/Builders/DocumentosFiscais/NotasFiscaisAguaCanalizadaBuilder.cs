/*
 * Turns purchase invoices of fiscal model "29" into Fortes Fiscal consumption-account records
 * (Cfa). Each record carries an invoice block (Ffa) with one title (Tfa) per installment, and each
 * title holds settlement entries (Bfa) taken from a separate payment list. One shared instance
 * holds the parameters, documents and payments, so ComParametros, ComDocumentosFiscais and
 * ComPagamentos must be called before Build, which dereferences all three. While projecting each
 * invoice, Build also registers the invoice's additional data and person reference with the shared
 * InformacaoComplementarBuilder and ParticipanteBuilder instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisAguaCanalizada;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using Cfa = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisAguaCanalizada.Cfa;
using Ffa = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisAguaCanalizada.Ffa;
using NotaFiscal = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.NotaFiscal;
using Tfa = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisAguaCanalizada.Tfa;
using Bfa = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisAguaCanalizada.Bfa;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais
{
    public class NotasFiscaisAguaCanalizadaBuilder
    {
        /// <summary>
        /// Created lazily by GetInstance and then reused, so values set through one caller's chain
        /// stay in place for the next caller until they are overwritten.
        /// </summary>
        private static NotasFiscaisAguaCanalizadaBuilder _instance;
        /// <summary>
        /// Source documents. Only entries whose model is "29" and that are NotaFiscalCompra reach
        /// the output; all others are dropped without notice.
        /// </summary>
        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { get; protected set; }
        /// <summary>
        /// Searched for each installment in Build(Parcela). Entries whose Id matches no installment
        /// never appear in the output.
        /// </summary>
        public virtual IEnumerable<ParcelaPagamento> Pagamentos { get; protected set; }
        /// <summary>
        /// Supplies the establishment code. Through ObterEmpresa it also supplies the issuing
        /// company, whose tax regime sets the Simples Nacional flag.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        
        /// <summary>
        /// Private so that the only way to obtain a builder is GetInstance, which keeps all callers
        /// on the same state.
        /// </summary>
        private NotasFiscaisAguaCanalizadaBuilder() { }

        #region Factory methods
        public static NotasFiscaisAguaCanalizadaBuilder GetInstance()
        {
            // The first call creates the object. Later calls return that same object with whatever
            // parameters, documents and payments were set before.
            return _instance ?? (_instance = new NotasFiscaisAguaCanalizadaBuilder());
        }
        #endregion

        /// <summary>
        /// Each Com method replaces the stored value and returns the same instance, so the setters
        /// and Build can be chained in one expression.
        /// </summary>
        public virtual NotasFiscaisAguaCanalizadaBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual NotasFiscaisAguaCanalizadaBuilder ComDocumentosFiscais(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            DocumentosFiscais = documentosFiscais;
            return this;
        }

        public virtual NotasFiscaisAguaCanalizadaBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;
            return this;
        }

        /// <summary>
        /// Filters by model first and then by type, and maps each remaining invoice to one Cfa.
        /// Installments come from the invoice's own payment data, while settlements come from
        /// Pagamentos.
        /// </summary>
        public virtual IEnumerable<Cfa> Build()
        {
            // Apenas contas de água canalizada serão exportadas
            return
               DocumentosFiscais.Where(doc => doc.Modelo.Modelo.Equals("29"))
               .OfType<NotaFiscalCompra>()
               .Select(a =>
               {
                   // Empresa que receberá os dados do estabelecimento.
                   var emitente = Parametros.ObterEmpresa() as Emitente;

                   // Every item-level value in the record (quantity, gross value, CFOP, PIS/COFINS
                   // CST) comes from the first item only. Any further items do not change the
                   // output.
                   var itemDocAux = a.Itens.FirstOrDefault() as IItemDocumentoAuxiliar;
                   // Null when the first item is not a product item. The ICMS rate, CSTB and CSOSN
                   // then become 0. Exempt value is the item total only when the percentage
                   // implements IPercentualNaoTributado, otherwise 0.
                   var itemDocFiscalProduto = itemDocAux as IItemDocumentoFiscalProduto;

                   // Gerar informação complementar
                   var strCodigoInformacao = InformacaoComplementarBuilder.GetInstance()
                       .AdicionarInformacaoComplementar(a.DadosAdicionais);

                   // Verificar se pessoa não é nula
                   if (a.Pessoa.IsNotNull())
                   {
                       // Obtém id da pessoa para buscar por participantes
                       var idPessoa = a.Pessoa.PessoaReferencia;

                       // adicionar participante
                       ParticipanteBuilder.GetInstance()
                           .AdicionarParticipanteReferencia(idPessoa.ToString());
                   }

                   // Conta de consumo
                   var cta = Cfa.Criar()
                       .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                       .ComSerie(a.Serie)
                       .ComSubserie(a.SubSerie)
                       .ComNumero(a.Numero)
                       .ComDataEmissao(a.DataHoraEmissao)
                       .ComDataEntrada(a.DataHoraEntradaSaida)
                       .ComRemetente(a.Pessoa != null ? a.Pessoa.PessoaReferencia.Increment : 0)
                       .ComDataVencimento(a.Pagamento.ObterDataVencimento())
                       .ComConsumo(itemDocAux.Quantidade)
                       .ComValorConsumo(itemDocAux.TotalBruto)
                       .ComValorTotal(a.Total)
                       .ComCfop(itemDocAux.OperacaoFiscal.Cfop.Codigo)
                       .ComBaseCalculoIcms(a.TotalBaseCalculoIcms)
                       .ComAliquotaIcms(itemDocFiscalProduto?.Percentual.To<IPercentualTributado>()?.PercentualIcms ?? 0)
                       .ComIcms(a.TotalIcms)
                       .ComIsentas(itemDocFiscalProduto != null && itemDocFiscalProduto.Percentual.To<IPercentualNaoTributado>() != null ? itemDocAux.Total : 0)
                       .ComObservacao(a.Observacao)
                       .ComCstb(itemDocFiscalProduto != null ? itemDocFiscalProduto.Percentual.SituacaoTributaria.Codigo : 0)
                       .ComUfColeta(a.Empresa.EnderecoPrincipal.ObterSiglaUf())
                       .ComMunicipioColeta(a.Empresa.EnderecoPrincipal.Municipio.CodigoIbge)
                       .ComCodigoInformacaoComplementar(strCodigoInformacao)
                       .ComCstCofinsPis(itemDocAux.PIS.CstPISCOFINS.Codigo)
                       .ComCsosn(itemDocFiscalProduto != null ? itemDocFiscalProduto.Percentual.SituacaoTributaria.Codigo : 0)
                       .ComFatura(a.ObterTipoFaturaFortesFiscal())
                       .ComSimplesNacional((emitente.RegimeTributario.Codigo.Equals(RegimeNormal.CodigoRegimeTributario) == false))
                       .ComFfa(Ffa.Criar()
                       .ComNumeroFatura(a.Numero)
                       .ComValorFatura(a.Total)
                       .ComTfa(a.Pagamento.Parcelas.Select<Parcela, Tfa>(Build))
                      );

                   // The Simples Nacional flag is true for any issuer regime code other than
                   // RegimeNormal's. CSTB and CSOSN both receive the same tax situation code.
                   return cta;
               })
               .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Chosen for Select&lt;Parcela, Tfa&gt; by its parameter type. Its settlement list holds
        /// every Pagamentos entry whose Id equals the installment's Id. For example, an installment
        /// with no matching payment yields a title with an empty settlement list.
        /// </summary>
        private Tfa Build(Parcela a)
        {
            var tfa = Tfa.Criar()
                .ComTitulo(a.ObterTituloFortes())
                .ComDataVencimento(a.Vencimento)
                .ComValorTitulo(a.Valor)
                .ComBfa(Pagamentos.Where(
                        x => x.Id.Equals(
                            a.Id)
                    )
                    .Select(Build)
                )
                ;

            return tfa;
        }

        /// <summary>
        /// Picked by Select(Build) inside the installment mapping because the elements are
        /// ParcelaPagamento. It copies the settlement date, paid value, surcharge (as interest),
        /// discount and total into one entry.
        /// </summary>
        private Bfa Build(ParcelaPagamento a)
        {
            var baixa = Bfa.Criar()
                .ComDataBaixa(a.DataQuitacao)
                .ComValorBaixa(a.ValorQuitacao)
                .ComValorJuros(a.Acrescimo)
                .ComValorDesconto(a.Desconto)
                .ComValorTotal(a.ValorTotal);

            return baixa;
        }
    }
}
