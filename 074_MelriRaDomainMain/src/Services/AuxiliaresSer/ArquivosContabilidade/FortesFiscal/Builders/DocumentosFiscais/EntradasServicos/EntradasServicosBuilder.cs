/*
 * Turns incoming service fiscal documents into Esi records for the Fortes Fiscal accounting file.
 * A caller fills the shared instance with documents, payments and parameters through the chained
 * Com methods, then calls Build. Build filters the documents and maps each kept one to an Esi,
 * whose item, invoice, other-value and process child records come from their own builders. Each
 * mapped document with a person also registers that person's reference with ParticipanteBuilder,
 * so participants can be written for the same file.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.EntradasServicos
{
    public class EntradasServicosBuilder
    {
        /// <summary>
        /// Single shared instance: values set by earlier callers stay until overwritten, so every
        /// property should be set again before each Build.
        /// </summary>
        private static EntradasServicosBuilder _instance;

        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { get; protected set; }
        public virtual IEnumerable<ParcelaPagamento> Pagamentos { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        private EntradasServicosBuilder()
        {
        }

        public static EntradasServicosBuilder GetInstance()
        {
            // Created on the first call; later calls return the same object.
            return _instance ?? (_instance = new EntradasServicosBuilder());
        }

        /// <summary>
        /// Stores the sequence reference as given; it is enumerated only when Build runs.
        /// </summary>
        public virtual EntradasServicosBuilder ComDocumentosFiscais(IEnumerable<DocumentoFiscal> documentoFiscal)
        {
            DocumentosFiscais = documentoFiscal;
            return this;
        }

        /// <summary>
        /// Payments play no part in the filter; Build passes them to FaturasNotasServicoBuilder
        /// together with each document.
        /// </summary>
        public virtual EntradasServicosBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;
            return this;
        }
        
        /// <summary>
        /// Parametros supplies the company municipality IBGE code and the Fortes establishment
        /// code, and is also handed to the item builder.
        /// </summary>
        public virtual EntradasServicosBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual IEnumerable<Esi> Build()
        {
            // A document is kept only if it implements IMovimentacaoEntrada, its model passes both
            // Is checks, and every item is a service item. A document with no items passes the
            // item check, because All is true on empty input. DocumentosFiscais must be set, since
            // a null source throws here.
            return DocumentosFiscais.Where(documentoFiscal => documentoFiscal is IMovimentacaoEntrada &&
                documentoFiscal.Modelo.Is<NotaFiscalPrestacaoServico>() &&
                documentoFiscal.Modelo.Is<NotaFiscalServicos>() &&
                documentoFiscal.Itens.All(x => x is IItemDocumentoFiscalServico))
                .Select(a =>
                {
                    // This registration runs while the query is materialized at the end, once for
                    // each kept document that has a person.
                    if (a.Pessoa.IsNotNull())
                        ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(a.Pessoa.PessoaReferencia.ToString());

                    // Fields with no source are fixed: NF true, continuous form false, service and
                    // accounting code null, non-cumulative PIS/COFINS base zero. The participant
                    // falls back to 0 when there is no person, and the electronic key is read only
                    // when the conversion to DocumentoFiscalEletronico yields an object.
                    return Esi.Criar()
                        .ComMunicipioEmpresa(Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge)
                        .ComModelo(a.Modelo.Descricao)
                        .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                        .ComParticipante(a.Pessoa?.PessoaReferencia.Increment ?? 0)
                        .ComDataEmissao(a.DataHoraEmissao)
                        .ComNf(true)
                        .ComFormularioContinuo(false)
                        .ComNumero(a.NumeroDeItens)
                        .ComValorBruto(a.TotalBruto)
                        .ComDataRetencao(a.ObterDataEfetivacao())
                        .ComServico(null)
                        .ComCofinsRetidoFonte(a.CofinsServicosRetidoNaFonte)
                        .ComPisRetidoFonte(a.PisServicosRetidoNaFonte)
                        .ComCslRetidoFonte(a.TotalCslRetido)
                        .ComIrrfRetidoFonte(a.IrrfServicosRetidoNaFonte)
                        .ComInssRetidoFonte(a.InssRetido)
                        .ComSerie(a.Serie)
                        .ComFatura(a.ObterTipoFaturaFortesFiscal())
                        .ComObservacao(a.Observacao)
                        .ComChaveEletronica(a.To<DocumentoFiscalEletronico>()?.ChaveAcesso)
                        .ComBaseCalculoCofinsPisNaoCumulativo(decimal.Zero)
                        .ComValorDescontos(a.TotalDescontos)
                        .ComValorDeducoes(a.TotalDeducoesServicos)
                        .ComValorTotal(a.Total)
                        .ComCodigoContabil(null)
                        .ComIes(ItensEntradasServicosBuilder.GetInstance().ComParametros(Parametros).ComItens(a.Itens.OfType<IItemDocumentoFiscalServico>()).Build())
                        .ComFes(FaturasNotasServicoBuilder.GetInstance().ComDocumentoFiscal(a).ComPagamentos(Pagamentos).Build())
                        .ComOve(OutrosValoresDocumentoBuilder.GetInstance().Build())
                        .ComPes(ProcessosReferenciadosBuilder.GetInstance().Build());
                }).ToListEmptyWhenNull();
        }
    }
}
