/*
 * Builds payment and receipt rows (PagarReceberArquivo) from the DF-e documents in XmlDfeContext
 * and moves rows to and from a spreadsheet through ExcelContext. The parameterless
 * ObterRelacaoPagamentoRecebimento reads every document set and feeds it to three converters. NF-e
 * rows come from billing installments, NFC-e rows from payment groups and CF-e rows from payment
 * means. Each converter numbers one document's rows with Ordem from 1 and marks a row cancelled
 * when the document's key is in the given cancelled list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Services.Interfaces;
using TalriBex.Xml.Framework.Context;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.A01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;

namespace TalriBex.ServiceDfe.Services
{
    public class PagamentoRecebimentoArquivoService : IPagamentoRecebimentoArquivoService
    {
        private readonly XmlDfeContext _xmlDfeContext;
        private readonly ExcelContext _excelContext;

        public PagamentoRecebimentoArquivoService(XmlDfeContext xmlDfeContext, ExcelContext excelContext)
        {
            _xmlDfeContext = xmlDfeContext;
            _excelContext = excelContext;
        }

        /// <summary>
        /// Emits one row per dup of each note, with Tipo chosen by the caller so purchases and
        /// sales share this code; notes without a Cobr group produce no rows.
        /// </summary>
        public IEnumerable<PagarReceberArquivo> ObterRelacaoPagamentoRecebimentoNfes(
            IEnumerable<NFe> nfes, TipoPagamentoRecebimento tipoPagamentoRecebimento,
            IEnumerable<string> canceladas)
        {
            var pagamentosRecebimentosArquivos = new List<PagarReceberArquivo>();
            
            foreach (var infNfe in nfes.Select(n => n.InfNFe))
            {
                if (infNfe.Cobr.IsNull()) continue;

                // Ordem restarts for each note, so a note with three dup entries numbers its rows
                // 1, 2 and 3.
                var ordem = 0;
                
                foreach (var dup in infNfe.Cobr.dup)
                {
                    var notaFiscal = infNfe.Ide;
                    ordem++;

                    // Cancelado takes the 44 characters of Id that follow the first three and
                    // looks them up in the cancelled list; an Id shorter than 47 characters makes
                    // Substring throw ArgumentOutOfRangeException.
                    pagamentosRecebimentosArquivos.Add(new PagarReceberArquivo
                    {
                        Numero = notaFiscal.nNF.ToString(),
                        Tipo = tipoPagamentoRecebimento,
                        DataEmissao = notaFiscal.dhEmi,
                        DataVencimento = dup.dVenc,
                        Ordem = ordem,
                        Modelo = notaFiscal.mod,
                        Valor = dup.vDup,
                        Cancelado = canceladas.Contains(infNfe.Id.Substring(3, 44))
                    });
                }
            }
            return pagamentosRecebimentosArquivos;
        }

        public IEnumerable<PagarReceberArquivo> ObterRelacaoPagamentoRecebimentoNfces(IEnumerable<NFe> nfces, IEnumerable<string> canceladas)
        {
            var pagamentosRecebimentosArquivos = new List<PagarReceberArquivo>();

            foreach (var infNfce in nfces.Select(n => n.InfNFe))
            {
                var ordem = 0;
                // Set one month before emission so that the AddMonths(1) in the loop brings it
                // back. Because dataVencimento is never reassigned, all payment groups of a note
                // get the same due date. The round trip can move the day: 31 March becomes 28
                // February (29 in a leap year), then 28 March.
                var dataVencimento = infNfce.Ide.dhEmi.AddMonths(-1);
                
                foreach (var pag in infNfce.Pag)
                {
                    var notafiscal = infNfce.Ide;

                    ordem++;

                    var vencimento = dataVencimento.AddMonths(1);

                    // Each pag becomes one receipt whose value is the sum of its detPag amounts,
                    // so detPag of 30.00 and 20.00 give Valor 50.00.
                    pagamentosRecebimentosArquivos.Add(new PagarReceberArquivo
                    {
                        Numero = notafiscal.nNF.ToString(),
                        Tipo = TipoPagamentoRecebimento.Recebimento,
                        DataEmissao = notafiscal.dhEmi,
                        DataVencimento = vencimento,
                        Ordem = ordem,
                        Modelo = notafiscal.mod,
                        Valor = pag.detPag.Sum(det => det.vPag),
                        Cancelado = canceladas.Contains(infNfce.Id.Substring(3, 44))
                    });
                }
            }
            return pagamentosRecebimentosArquivos;
        }

        public IEnumerable<PagarReceberArquivo> ObterRelacaoPagamentoRecebimentoCfes(IEnumerable<CFe> cfes, IEnumerable<string> canceladas)
        {
            var pagamentosRecebimentosArquivos = new List<PagarReceberArquivo>();

            foreach (var infCFe in cfes.Select(n => n.InfCFe))
            {
                var ordem = 0;
                // CF-e follow the NFC-e pattern: one receipt per MP entry, Valor from vMP, Numero
                // from nCFe, and a due date from the same minus-one, plus-one month round trip on
                // dEmi.
                var dataVencimento = infCFe.Ide.dEmi.AddMonths(-1);

                foreach (var pag in infCFe.Pgto.MP)
                {
                    var notafiscal = infCFe.Ide;

                    ordem++;

                    var vencimento = dataVencimento.AddMonths(1);

                    pagamentosRecebimentosArquivos.Add(new PagarReceberArquivo
                    {
                        Numero = infCFe.Ide.nCFe.ToString(),
                        Tipo = TipoPagamentoRecebimento.Recebimento,
                        DataEmissao = notafiscal.dEmi,
                        DataVencimento = vencimento,
                        Ordem = ordem,
                        Modelo = notafiscal.mod,
                        Valor = pag.vMP,
                        Cancelado = canceladas.Contains(infCFe.Id.Substring(3, 44))
                    });
                }
            }
            return pagamentosRecebimentosArquivos;
        }

        public async Task<IEnumerable<PagarReceberArquivo>> ObterRelacaoPagamentoRecebimento()
        {
            var notasDeCompra = _xmlDfeContext.ObterNotasDeCompra();
            var nfes = _xmlDfeContext.ObterNfes(true, false);
            var nfesCanceladas = _xmlDfeContext.ObterNfesCanceladas(true, false);
            var nfesSaida = _xmlDfeContext.ObterNfes(false, true);
            var nfesCanceladasSaida = _xmlDfeContext.ObterNfesCanceladas(false, true);            
            var nfces = _xmlDfeContext.ObterNfces();
            var nfcesCanceladas = _xmlDfeContext.ObterNfcesCanceladas();            
            var cfes = _xmlDfeContext.ObterCfes();
            var cfesCancelados = _xmlDfeContext.ObterCfesCancelados();

            var pagamentosRecebimentos = new List<PagarReceberArquivo>();

            // Purchase notes get an empty cancelled list, so their rows always have Cancelado
            // false.
            var relacoesNfesCompra =
                ObterRelacaoPagamentoRecebimentoNfes(notasDeCompra, TipoPagamentoRecebimento.Pagamento, Enumerable.Empty<string>());

            if (relacoesNfesCompra.Any())
                pagamentosRecebimentos.AddRange(relacoesNfesCompra);

            // Rows are appended in a fixed order: purchase notes, incoming NF-e as Pagamento,
            // outgoing NF-e as Recebimento, then NFC-e and CF-e. Each NF-e set is paired with the
            // cancelled list read with the same flags.
            var relacoesNfes = ObterRelacaoPagamentoRecebimentoNfes(nfes, TipoPagamentoRecebimento.Pagamento, nfesCanceladas);

            if (relacoesNfes.Any())
                pagamentosRecebimentos.AddRange(relacoesNfes);

            var relacoesNfesSaida = ObterRelacaoPagamentoRecebimentoNfes(nfesSaida, TipoPagamentoRecebimento.Recebimento, nfesCanceladasSaida);

            if (relacoesNfesSaida.Any())
                pagamentosRecebimentos.AddRange(relacoesNfesSaida);

            var relacoesNfces = ObterRelacaoPagamentoRecebimentoNfces(nfces, nfcesCanceladas);

            if (relacoesNfces.Any())
                pagamentosRecebimentos.AddRange(relacoesNfces);

            var relacoesCfes = ObterRelacaoPagamentoRecebimentoCfes(cfes, cfesCancelados);

            if (relacoesCfes.Any())
                pagamentosRecebimentos.AddRange(relacoesCfes);

            return await Task.FromResult(pagamentosRecebimentos);
        }

        public async Task<IEnumerable<PagarReceberArquivo>> ObterRelacaoPagamentoRecebimento(string diretorioArquivo)
        {
            // Reads rows from the spreadsheet at diretorioArquivo; no XmlDfeContext document is
            // used.
            return await Task.FromResult(_excelContext.Obter<PagarReceberArquivo>(diretorioArquivo));
        }

        public async Task ExportarRelacaoPagamentoRecebimento(string diretorio, IEnumerable<PagarReceberArquivo> relacoes)
        {
            // Exportar runs on a thread-pool thread through Task.Run; the awaited task finishes
            // when it returns, and rethrows any exception it raises.
            await Task.Run(() => _excelContext.Exportar(diretorio, relacoes));
        }
    }
}
