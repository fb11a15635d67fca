/*
 * Builds the list of Movimentacao objects from five kinds of fiscal documents: purchase notes,
 * NF-e entries, NF-e exits, NFC-e and CF-e. ProcessarMovimentacao walks them in that order and
 * finds the counterpart person in pessoas, plus the transporter where one applies. It checks each
 * document against its cancellation list and appends one Movimentacao per document. A single
 * counter is passed by ref to every Movimentacao constructor across all loops. A document that
 * throws is logged through ErrorInfo and skipped, so the remaining documents are still processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Objects.Pessoas;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
    public class MovimentacaoLista
    {
        public MovimentacaoLista()
        {
            Movimentacoes = new List<Movimentacao>();
        }

        /// <summary>
        /// Movimentacoes is not cleared here, and numero starts at 0 on every call, so a second
        /// call appends to the entries already present.
        /// </summary>
        public void ProcessarMovimentacao(IEnumerable<NFe> notasDeCompra, IEnumerable<NFe> nfesEntradas, IEnumerable<NFe> nfesSaidas, IEnumerable<NFe> nfces, IEnumerable<CFe> cfes, IEnumerable<Pessoa> pessoas, IEnumerable<ProdutoServico> produtosServicos, IEnumerable<ItemRelacaoProdutoFornecedor> relacaoProdutosFornecedor, IEnumerable<RelacaoCfop> relacoesCfop, IEnumerable<PagarReceber> pagamentosRecebimentos, IEnumerable<string> nfesEntradasCanceladas, IEnumerable<string> nfesSaidasCanceladas, IEnumerable<string> nfcesCanceladas, IEnumerable<string> cfesCancelados)
        {
            // Shared by ref with each Movimentacao constructor, so any change one constructor
            // makes is seen by the next, in loop order.
            var numero = 0;

            foreach (var notaCompra in notasDeCompra)
            {
                try
                {
                    // A person with a CPF is matched by CPF, otherwise by CNPJ. The first match
                    // wins, and no match gives null. Purchase notes are matched on the emitter.
                    var emitenteNota = 
                        pessoas.FirstOrDefault(p => (p.Cpf.IsNotNullOrEmpty() ? p.Cpf == notaCompra.InfNFe.Emit.CPF : p.Cnpj == notaCompra.InfNFe.Emit.CNPJ));
                        
                    // Purchase notes are the only documents given the product-supplier relation
                    // and the CFOP relations, and they are never flagged as canceled.
                    var movimentacao = new Movimentacao(ref numero, notaCompra.InfNFe, emitenteNota, null, TipoMovimentacao.Compra, TipoOrigemMovimento.NfEntrada, produtosServicos, pagamentosRecebimentos, relacaoProdutosFornecedor, relacoesCfop, false);

                    Movimentacoes.Add(movimentacao);
                }
                catch (Exception ex)
                {
                    ErrorInfo.AdicionarLog("Movimentacao", ex.Message, notaCompra);
                }
            }

            foreach (var nfeEntrada in nfesEntradas)
            {
                try
                {
                    // Entry notes match the person against the recipient group (Dest).
                    var remetenteNota =
                        pessoas.FirstOrDefault(p => (p.Cpf.IsNotNullOrEmpty() ? p.Cpf == nfeEntrada.InfNFe.Dest.CPF : p.Cnpj == nfeEntrada.InfNFe.Dest.CNPJ));

                    // Transp and transporta may be null, in which case the CPF or CNPJ is compared
                    // against null.
                    var transportadora =
                        pessoas.FirstOrDefault(
                            p => (p.Cpf.IsNotNullOrEmpty() ? p.Cpf == nfeEntrada.InfNFe.Transp?.transporta?.CPF : p.Cnpj == nfeEntrada.InfNFe.Transp?.transporta?.CNPJ));

                    // The cancellation check takes the 44 characters of Id after its first three
                    // and compares them with each list entry by exact string equality. An Id
                    // shorter than 47 characters makes Substring throw, and the catch logs that
                    // document.
                    var movimentacao = new Movimentacao(ref numero, nfeEntrada.InfNFe, remetenteNota, transportadora, TipoMovimentacao.Entrada, TipoOrigemMovimento.NfEntrada, produtosServicos, pagamentosRecebimentos, Enumerable.Empty<ItemRelacaoProdutoFornecedor>(), Enumerable.Empty<RelacaoCfop>(), nfesEntradasCanceladas.Any(c => c == nfeEntrada.InfNFe.Id.Substring(3, 44)));

                    Movimentacoes.Add(movimentacao);
                }
                catch (Exception ex)
                {
                    ErrorInfo.AdicionarLog("Movimentacao", ex.Message, nfeEntrada);
                }
            }

            foreach (var nfeSaida in nfesSaidas)
            {
                try
                {
                    var destinatarioNota =
                        pessoas.FirstOrDefault(p => (p.Cpf.IsNotNullOrEmpty() ? p.Cpf == nfeSaida.InfNFe.Dest.CPF : p.Cnpj == nfeSaida.InfNFe.Dest.CNPJ));

                    var transportadora =
                        pessoas.FirstOrDefault(
                            p => (p.Cpf.IsNotNullOrEmpty() ? p.Cpf == nfeSaida.InfNFe.Transp?.transporta?.CPF : p.Cnpj == nfeSaida.InfNFe.Transp?.transporta?.CNPJ));

                    var movimentacao = new Movimentacao(ref numero, nfeSaida.InfNFe, destinatarioNota, transportadora, TipoMovimentacao.Saida, TipoOrigemMovimento.NfSaida, produtosServicos, pagamentosRecebimentos, Enumerable.Empty<ItemRelacaoProdutoFornecedor>(), Enumerable.Empty<RelacaoCfop>(), nfesSaidasCanceladas.Any(c => c == nfeSaida.InfNFe.Id.Substring(3, 44)));

                    Movimentacoes.Add(movimentacao);
                }
                catch (Exception ex)
                {
                    ErrorInfo.AdicionarLog("Movimentacao", ex.Message, nfeSaida);
                }
            }

            // NFC-e gets type SaidaConsumidor but the same origin, NfSaida, as NF-e exits.
            foreach (var nfce in nfces)
            {
                try
                {
                    // The null-conditional on InfNFe and Dest only protects this lookup. The later
                    // accesses to nfce.InfNFe throw if it is null, and the catch then logs that
                    // document.
                    var destinatarioNota =
                        pessoas.FirstOrDefault(p => (p.Cpf.IsNotNullOrEmpty() ? p.Cpf == nfce.InfNFe?.Dest?.CPF : p.Cnpj == nfce.InfNFe?.Dest?.CNPJ));

                    var transportadora =
                        pessoas.FirstOrDefault(
                            p => (p.Cpf.IsNotNullOrEmpty() ? p.Cpf == nfce.InfNFe.Transp?.transporta?.CPF : p.Cnpj == nfce.InfNFe.Transp?.transporta?.CNPJ));

                    var movimentacao = new Movimentacao(ref numero, nfce.InfNFe, destinatarioNota, transportadora, TipoMovimentacao.SaidaConsumidor, TipoOrigemMovimento.NfSaida, produtosServicos, pagamentosRecebimentos, Enumerable.Empty<ItemRelacaoProdutoFornecedor>(), Enumerable.Empty<RelacaoCfop>(), nfcesCanceladas.Any(c => c == nfce.InfNFe.Id.Substring(3, 44)));

                    Movimentacoes.Add(movimentacao);
                }
                catch (Exception ex)
                {
                    ErrorInfo.AdicionarLog("Movimentacao", ex.Message, nfce);
                }
            }

            foreach (var cfe in cfes)
            {
                try
                {
                    var destinatarioCfe =
                        pessoas.FirstOrDefault(p => (p.Cpf.IsNotNullOrEmpty() ? p.Cpf == cfe.InfCFe.Dest.CPF : p.Cnpj == cfe.InfCFe.Dest.CNPJ));

                    // CF-e uses a shorter constructor that takes no transporter, type, origin or
                    // relation lists.
                    var movimentacao = new Movimentacao(ref numero, cfe.InfCFe, destinatarioCfe, produtosServicos, pagamentosRecebimentos, cfesCancelados.Any(c => c == cfe.InfCFe.Id.Substring(3, 44)));

                    Movimentacoes.Add(movimentacao);
                }
                catch (Exception ex)
                {
                    ErrorInfo.AdicionarLog("Movimentacao", ex.Message, cfe);
                }
            }
        }

        /// <summary>
        /// Filled only by ProcessarMovimentacao. Failed documents leave no entry, so the count can
        /// be smaller than the number of inputs.
        /// </summary>
        public IList<Movimentacao> Movimentacoes { get; }
    }
}
