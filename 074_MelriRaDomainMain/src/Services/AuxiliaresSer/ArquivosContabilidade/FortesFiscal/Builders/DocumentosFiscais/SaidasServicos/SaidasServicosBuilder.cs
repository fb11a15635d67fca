/*
 * Turns the service invoices among a set of fiscal documents into Dss records for the Fortes
 * Fiscal accounting export. A single shared builder instance is configured through the fluent Com
 * methods, and Build then reads that configuration. Parameters, documents and receipts should
 * therefore all be set before each Build call. Settings left over from an earlier caller stay in
 * place until they are replaced. For each invoice, Build fills the header, registers the customer
 * with ParticipanteBuilder, and hands the items and installments to their own builders.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.SaidasServicos
{
    public class SaidasServicosBuilder
    {
        /// <summary>
        /// Holds the one instance that every caller of GetInstance shares, along with its
        /// configured properties.
        /// </summary>
        private static SaidasServicosBuilder _instance;

        /// <summary>
        /// Supplies the company's IBGE municipality code and the Fortes establishment code for
        /// every record.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { get; protected set; }
        /// <summary>
        /// Passed unchanged to FaturasNotasServicoSaidaBuilder, which builds each invoice's
        /// installment data from it.
        /// </summary>
        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }

        /// <summary>
        /// The constructor is private, so GetInstance is the only way to get a builder.
        /// </summary>
        private SaidasServicosBuilder()
        {
        }

        public static SaidasServicosBuilder GetInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call.
            return _instance ?? (_instance = new SaidasServicosBuilder());
        }

        public virtual SaidasServicosBuilder ComDocumentosFiscais(IEnumerable<DocumentoFiscal> documentoFiscal)
        {
            DocumentosFiscais = documentoFiscal;
            return this;
        }

        public virtual SaidasServicosBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual SaidasServicosBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;
            return this;
        }

        /// <summary>
        /// Produces one Dss per NotaFiscalServico and ignores every other kind of document.
        /// </summary>
        public virtual IEnumerable<Dss> Build()
        {
            return DocumentosFiscais.OfType<NotaFiscalServico>().Select(a =>
            {
                // Sets the start and end numbers to the same value, because each record covers a
                // single document. For example, invoice 1234 gives the range 1234–1234.
                var dss = Dss.Criar()
                    .ComModelo(a.Modelo.Descricao)
                    .ComMunicipioEmpresa(Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge)
                    .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                    .ComDataEmissao(a.DataHoraEmissao)
                    .ComFormularioContinuo(false)
                    .ComNumeroInicial(a.Numero.ToString())
                    .ComNumeroFinal(a.Numero.ToString())
                    .ComCancelado(a.Situacao.Is<Cancelado>())
                    .ComAmidf(null as string)
                    .ComObservacao(a.Observacao)
                    .ComValorPagoSus(false)
                    .ComCodigoContabil(null as string);

                // Sets the electronic key and the service date according to the document's type.
                // An empty access key is passed as null.
                a.ToDo<NotaFiscalServico>(nfs => dss = dss.ComChaveEletronica(nfs.ChaveAcesso.IsEmptyUseNull()).ComDataPrestacao(nfs.DataHoraExecucao));
                a.ToDo<NotaFiscalEletronicaSaida>(nfe => dss = dss.ComChaveEletronica(nfe.ChaveAcesso.IsEmptyUseNull()).ComDataPrestacao(nfe.DataHoraEntradaSaida));

                // A cancelled document keeps only its header fields. It gets no amounts, no items
                // and no installments, and its customer is not registered as a participant.
                if (a.Situacao.Is<Cancelado>())
                    return dss;

                // Adds the customer's reference to the shared participant list, so the customer
                // also appears among the exported participants.
                if (a.Pessoa.IsNotNull())
                    ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(a.Pessoa.PessoaReferencia.ToString());

                // When there is no customer, the service taker becomes 0. ISS counts as withheld
                // only when the withheld amount is greater than zero.
                dss = dss
                    .ComValorBruto(a.TotalServicos)
                    .ComTomadorServico(a.Pessoa?.PessoaReferencia.Increment ?? 0)
                    .ComIssRetido(a.IssRetido > 0)
                    .ComServico(null as string)
                    .ComReceitaTributavelCofins(a.BaseCalculoCofinsServicos)
                    .ComReceitaTributavelPis(a.BaseCalculoPisServicos)
                    .ComReceitaTributavelCsl1(a.TotalCsll)
                    .ComReceitaTributavelCsl2(0)
                    .ComReceitaTributavelIrpj1(0)
                    .ComReceitaTributavelIrpj2(0)
                    .ComReceitaTributavelIrpj3(0)
                    .ComReceitaTributavelIrpj4(0)
                    .ComCofinsRetidoFonte(a.CofinsServicosRetidoNaFonte)
                    .ComPisRetidoFonte(a.PisServicosRetidoNaFonte)
                    .ComCslRetidoFonte(a.TotalCslRetido)
                    .ComIrpjRetidoFonte(0)
                    .ComInssRetidoFonte(a.InssRetido)
                    .ComIrrfRetidoFonte(a.IrrfServicosRetidoNaFonte)
                    .ComFatura(a.ObterTipoFaturaFortesFiscal())
                    .ComSerie(a.Serie)
                    .ComValorDescontos(a.TotalDescontos)
                    .ComValorDeducoes(a.TotalDeducoesServicos)
                    .ComValorTotal(a.TotalLiquidoServicos)
                    .ComIts(ItensSaidasServicosBuilder.GetInstance().ComParametros(Parametros).ComItens(a.Itens.OfType<IItemDocumentoFiscalServico>()).Build())
                    .ComFds(FaturasNotasServicoSaidaBuilder.GetInstance().ComDocumentoFiscal(a).ComRecebimentos(Recebimentos).Build())
                    .ComPss(null as IEnumerable<Pss>)
                    .ComBnf(null as IEnumerable<Bnf>)
                    .ComOvd(null as IEnumerable<Ovd>);

                return dss;
            }).ToListEmptyWhenNull();
        }
    }
}
