/*
 * Turns five lists of fiscal documents into one flat list of payable and receivable entries, one
 * entry per installment or payment group. Purchase notes and incoming NF-e become Pagar entries;
 * outgoing NF-e, NFC-e and CF-e become Receber entries. For each document the matching Pessoa is
 * looked up. Each installment is then paired with a file record that has the same number, model,
 * type and 1-based position. A single id counter runs through all five loops, so ids are
 * sequential across the whole call.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Objects.Pessoas;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.A01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.WA01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.A01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceDfe.Objects.PagamentosRecebimentos
{
    public class PagamentoRecebimentoLista
    {
        /// <summary>
        /// Construtor <see cref="PagamentoRecebimentoLista"/> class
        /// </summary>
        public PagamentoRecebimentoLista()
        {
            // The list is created once here and the property has no setter, so each call to
            // ProcessarPagamentoRecebimento appends to the same list.
            this.PagamentosRecebimentos = new List<PagarReceber>();
        }

        /// <summary>
        /// Processar a lista de pagamentos e recebimentos.
        /// </summary>
        /// <param name="notasDeCompra">Lista de notas de fiscais eletrônicas de compra.</param>
        /// <param name="nfesEntrada">Lista de notas de fiscais eletrônicas de entrada.</param>
        /// <param name="nfesSaida">Lista de notas de fiscais eletrônicas de saída.</param>
        /// <param name="nfces">Lista de notas de fiscais de consumidor eletrôncio.</param>
        /// <param name="cfes">Lista de cupons fiscal eletrôncio.</param>
        /// <param name="pessoas">Lista de pessoas.</param>
        /// <param name="pagamentosRecebimentosArquivo">Lista de pagamentos e recebimentos do arquivo.</param>
        public void ProcessarPagamentoRecebimento(IEnumerable<InfNFe> notasDeCompra, IEnumerable<InfNFe> nfesEntrada, IEnumerable<InfNFe> nfesSaida, IEnumerable<InfNFe> nfces, 
            IEnumerable<InfCFe> cfes, IEnumerable<Pessoa> pessoas, IEnumerable<PagarReceberArquivo> pagamentosRecebimentosArquivo)
        {
            // Each PagarReceber constructor increments this counter before reading it, so the
            // first entry gets id 1. Passing it by ref keeps the count going across all loops,
            // e.g. two purchase installments take ids 1 and 2, and the next document starts at 3.
            int id = 0;
            foreach (var notaDeCompra in notasDeCompra)
            {
                // Purchase notes are matched to the issuer's CNPJ. The other loops match the
                // recipient by CPF or CNPJ.
                var pessoa = pessoas.FirstOrDefault(p => p.Cnpj == notaDeCompra.Emit.CNPJ);

                // A document with no matching person or no billing group adds no entries.
                if (pessoa != null && notaDeCompra.Cobr != null)
                {
                    // The position restarts for each document. It is incremented before use, so
                    // three duplicates get positions 1, 2 and 3, which is the scale compared with
                    // PagarReceberArquivo.Ordem.
                    int ordemAtual = 0;
                    foreach (var cblp in notaDeCompra.Cobr.dup)
                    {
                        ordemAtual++;
                        // The plain issue date dEmi is used when it is later than
                        // DateTime.MinValue; otherwise the date-time field dhEmi is used. The file
                        // lookup uses FirstOrDefault, so it yields null when no record matches.
                        var pagarReceber = new PagarReceber(ref id, notaDeCompra.Ide.nNF.ToString(), notaDeCompra.Ide.mod, notaDeCompra.Ide.serie, notaDeCompra.Ide.dEmi > DateTime.MinValue ? notaDeCompra.Ide.dEmi : notaDeCompra.Ide.dhEmi, TipoPagamentoRecebimento.Pagar, pessoa.Id, cblp,
                            pagamentosRecebimentosArquivo.FirstOrDefault(p => p.Numero == notaDeCompra.Ide.nNF.ToString() && p.Modelo == notaDeCompra.Ide.mod && p.Tipo == TipoPagamentoRecebimento.Pagar && p.Ordem == ordemAtual));
                        this.PagamentosRecebimentos.Add(pagarReceber);   
                    }
                }
            }

            foreach (var nfeEntrada in nfesEntrada)
            {
                // For incoming notes the counterpart is the recipient, matched by either CPF or
                // CNPJ.
                var pessoa = pessoas.FirstOrDefault(p => p.Cpf == nfeEntrada.Dest.CPF || p.Cnpj == nfeEntrada.Dest.CNPJ);

                if (pessoa != null && nfeEntrada.Cobr != null)
                {
                    int ordemAtual = 0;
                    foreach (var cblp in nfeEntrada.Cobr.dup)
                    {
                        ordemAtual++;
                        var pagarReceber = new PagarReceber(ref id, nfeEntrada.Ide.nNF.ToString(), nfeEntrada.Ide.mod, nfeEntrada.Ide.serie, nfeEntrada.Ide.dEmi > DateTime.MinValue ? nfeEntrada.Ide.dEmi : nfeEntrada.Ide.dhEmi, TipoPagamentoRecebimento.Pagar, pessoa.Id, cblp,
                            pagamentosRecebimentosArquivo.FirstOrDefault(p => p.Numero == nfeEntrada.Ide.nNF.ToString() && p.Modelo == nfeEntrada.Ide.mod && p.Tipo == TipoPagamentoRecebimento.Pagar && p.Ordem == ordemAtual));
                        this.PagamentosRecebimentos.Add(pagarReceber);
                    }
                }
            }

            foreach (var nfeSaida in nfesSaida)
            {
                // Same matching as incoming notes, but the entries are created as Receber.
                var pessoa = pessoas.FirstOrDefault(p => p.Cpf == nfeSaida.Dest.CPF || p.Cnpj == nfeSaida.Dest.CNPJ);

                if (pessoa != null && nfeSaida.Cobr != null)
                {
                    int ordemAtual = 0;
                    foreach (var cblp in nfeSaida.Cobr.dup)
                    {
                        ordemAtual++;
                        var pagarReceber = new PagarReceber(ref id, nfeSaida.Ide.nNF.ToString(), nfeSaida.Ide.mod, nfeSaida.Ide.serie, nfeSaida.Ide.dEmi > DateTime.MinValue ? nfeSaida.Ide.dEmi : nfeSaida.Ide.dhEmi, TipoPagamentoRecebimento.Receber, pessoa.Id, cblp,
                            pagamentosRecebimentosArquivo.FirstOrDefault(p => p.Numero == nfeSaida.Ide.nNF.ToString() && p.Modelo == nfeSaida.Ide.mod && p.Tipo == TipoPagamentoRecebimento.Receber && p.Ordem == ordemAtual));
                        this.PagamentosRecebimentos.Add(pagarReceber);
                    }
                }
            }

            foreach (var nfce in nfces)
            {
                Pessoa pessoa = null;
                // NFC-e may have no recipient group, so the person lookup only runs when one
                // exists.
                if (nfce.Dest.IsNotNull())
                {
                    pessoa = pessoas.FirstOrDefault(p => p.Cpf == nfce.Dest.CPF || p.Cnpj == nfce.Dest.CNPJ);
                }

                int ordemAtual = 0;
                // Unlike NF-e, every NFC-e produces entries even without a person: one per Pag
                // group, not per duplicate.
                foreach (var cblp in nfce.Pag)
                {
                    ordemAtual++;
                    // No date is passed; this constructor takes the issue and due dates from the
                    // file record. A missing person is stored as id 0.
                    var pagarReceber = new PagarReceber(ref id, nfce.Ide.nNF.ToString(), nfce.Ide.mod, nfce.Ide.serie, TipoPagamentoRecebimento.Receber, pessoa?.Id ?? 0, cblp,
                        pagamentosRecebimentosArquivo.FirstOrDefault(p => p.Numero == nfce.Ide.nNF.ToString() && p.Modelo == nfce.Ide.mod && p.Tipo == TipoPagamentoRecebimento.Receber && p.Ordem == ordemAtual));
                    this.PagamentosRecebimentos.Add(pagarReceber);
                }
            }

            foreach (var cfe in cfes)
            {
                Pessoa pessoa = null;
                if (cfe.Dest.IsNotNull())
                {
                    pessoa = pessoas.FirstOrDefault(p => p.Cpf == cfe.Dest.CPF || p.Cnpj == cfe.Dest.CNPJ);
                }

                int ordemAtual = 0;
                // CF-e payments come from Pgto.MP. The document number is nCFe, and no series is
                // passed to the constructor.
                foreach (var mp in cfe.Pgto.MP)
                {
                    ordemAtual++;
                    // As with NFC-e, an absent recipient gives person id 0, and dates come from
                    // the matched file record.
                    var pagarReceber = new PagarReceber(ref id, cfe.Ide.nCFe.ToString(), cfe.Ide.mod, TipoPagamentoRecebimento.Receber, pessoa?.Id ?? 0, mp,
                        pagamentosRecebimentosArquivo.FirstOrDefault(p => p.Numero == cfe.Ide.nCFe.ToString() && p.Modelo == cfe.Ide.mod && p.Tipo == TipoPagamentoRecebimento.Receber && p.Ordem == ordemAtual));
                    this.PagamentosRecebimentos.Add(pagarReceber);
                }
            }
        }

        /// <summary>
        /// Gets and sets Pagamentos Recebimentos
        /// </summary>
        public IList<PagarReceber> PagamentosRecebimentos { get; }
    }
}
