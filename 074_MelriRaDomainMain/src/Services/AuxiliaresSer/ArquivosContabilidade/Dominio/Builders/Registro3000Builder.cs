/*
 * Turns a collection of service invoices into accounting-file records of type 3000, one per
 * invoice, each with nested 3010, 3020, 3030, 3300 and 3500 records built from the same invoice.
 * Callers start with Criar, pass the invoices through ComNotasFiscaisServicos and then call
 * CriarRegistro3000. For each invoice the customer is first handed to Registro0010Builder, and
 * then the 3000 record is assembled from invoice, customer and item data. The finished list is
 * attached to the file obtained from ArquivoDominioBuilder.GetInstance().
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro3000Builder
    {
        private Registro3000Builder()
        {
        }
        private Registro3000Builder(IEnumerable<NotaFiscalServico> notasfiscaisservicos)
        {
            NotasFiscaisServicos = notasfiscaisservicos;
        }

        /// <summary>
        /// Returns a new builder carrying the current collection, and the instance on which
        /// ComNotasFiscaisServicos was called keeps the collection too.
        /// </summary>
        protected virtual Registro3000Builder Build()
        {
            return new Registro3000Builder(NotasFiscaisServicos);
        }

        /// <summary>
        /// The returned builder has no collection, so ComNotasFiscaisServicos must run before
        /// CriarRegistro3000, or the foreach over a null sequence throws NullReferenceException.
        /// </summary>
        public static Registro3000Builder Criar()
        {
            return new Registro3000Builder();
        }

        public virtual Registro3000Builder ComNotasFiscaisServicos(IEnumerable<NotaFiscalServico> notasfiscaisservicos)
        {
            NotasFiscaisServicos = notasfiscaisservicos;

            return Build();
        }

        public virtual IEnumerable<NotaFiscalServico> NotasFiscaisServicos { get; protected set; }

        public virtual void CriarRegistro3000()
        {
            var registro3000 = new List<Registro3000>();

            foreach (var _movimentacao in NotasFiscaisServicos)
            {
                // The customer's 0010 record is requested once per invoice with its emission date,
                // so a customer with several invoices is passed several times.
                Registro0010Builder.Criar()
                                   .ComCliente(_movimentacao.Pessoa)
                                   .ComDataMovimentacao(_movimentacao.DataHoraEmissao)
                                   .AdicionarRegistro0010();

                // NumeroDocumento and NumeroDocumentoFinal both receive the invoice number, so
                // each record spans one document, for example invoice 150 gives the range 150 to
                // 150. The customer's UF is null when there is no main address.
                registro3000.Add(Registro3000.Criar().ComCodigoEspecie(null)
                                   .ComInscricaoCliente(_movimentacao.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico())
                                   .ComSiglaUfCliente(_movimentacao.Pessoa.EnderecoPrincipal?.Municipio.Uf.Sigla)
                                   .ComCodigoAcumulador(null)
                                   .ComSerie(_movimentacao.Serie)
                                   .ComNumeroDocumento(_movimentacao.Numero)
                                   .ComSegmento(null)
                                   .ComNumeroDocumentoFinal(_movimentacao.Numero)
                                   .ComDataServico(_movimentacao.DataHoraExecucao)
                                   .ComDataEmissao(_movimentacao.DataHoraEmissao)
                                   .ComValorContabil(_movimentacao.TotalFinanceiro)
                                   .ComObservacao(_movimentacao.Observacao)
                                   .ComCodigoObservacao(null)
                                   .ComFatoGeradorCrf(null)
                                   .ComFatoGeradorCosirf(null)
                                   .ComFatoGeradorIrrf(null)
                                   .ComCodigoMunicipio(_movimentacao.Itens.OfType<IItemDocumentoFiscalServico>().FirstOrDefault()?.CodigoIbgeMunicipioOcorrencia.ToString())
                                   .ComModeloDocumentoFiscal(_movimentacao.Modelo.Modelo)
                                   .ComCodigoFiscalPrestacaoServico(_movimentacao.Itens.OfType<IItemDocumentoFiscalServico>().FirstOrDefault()?.OperacaoFiscal.Cfop.Codigo.ToString())
                                   .ComSubserie(null)
                                   .ComInscricaoEstadualCliente(_movimentacao.Pessoa.To<JuridicaHistorico>()?.Ie)
                                   .ComInscricaoMunicipalCliente(_movimentacao.Pessoa.To<JuridicaHistorico>()?.RegistroMunicipal ?? _movimentacao.Pessoa.To<FisicaHistorico>()?.RegistroMunicipal ?? string.Empty)
                                   .ComChaveAcessoNFSe(_movimentacao.ChaveAcesso)
                                   .ComLancamentoScp(null)
                                   .ComTipoServicoEfdReinf(null)
                                   .ComRegistro3010(Registro3010Builder.Criar().ComNotaFiscal(_movimentacao).CriarRegistro3010())
                                   .ComRegistro3020(Registro3020Builder.Criar().ComNotaFiscal(_movimentacao).CriarRegistro3020())
                                   .ComRegistro3030(Registro3030Builder.Criar().ComNotaFiscal(_movimentacao).CriarRegistro3030())
                                   .ComRegistro3300(Registro3300Builder.Criar().ComNotaFiscal(_movimentacao).CriarRegistro3300())
                                   .ComRegistro3500(Registro3500Builder.Criar().ComNotaFiscal(_movimentacao).CriarRegistro3500()));
            }

            // The records reach the shared file only after the loop ends, so an empty input
            // attaches an empty list and an exception midway attaches nothing.
            ArquivoDominioBuilder.GetInstance()
                                 .GetArquivo()
                                 .ComRegistro3000(registro3000);
        }

    }
}
