/*
 * Defines three concrete referenced movements that pass their values unchanged to the
 * MovimentacaoReferenciada constructor. They differ only in the interfaces they implement and
 * their constant PodeGerarDfr answer: false for DocumentoAuxiliarVendaReferenciado and true for
 * both NotaFiscalEletronica classes.
 */
using System;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    /// <summary>
    /// Implements three interfaces, including IMovimentacaoSaidaReferenciada, which it shares with
    /// NotaFiscalEletronicaSaidaReferenciada.
    /// </summary>
    public class DocumentoAuxiliarVendaReferenciado : MovimentacaoReferenciada, IDocumentoAuxiliarReferenciadoFaturado, IMovimentacaoSaidaReferenciada, IDocumentoAuxiliarReferenciadoIfood
    {
        /// <summary>
        /// Leaves all properties at their defaults; the factory calls the constructor with
        /// parameters instead.
        /// </summary>
        public DocumentoAuxiliarVendaReferenciado()
        {
        }

        public DocumentoAuxiliarVendaReferenciado(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa, string bairroPessoa, ObjectId movimentacaoReferencia, decimal total, string tipoMovimentacao)
            : base(numero, dataHoraEmissao, nomePessoa, municipioPessoa, bairroPessoa, movimentacaoReferencia, total, tipoMovimentacao)
        {
        }

        /// <summary>
        /// Fixed at false, unlike the two NotaFiscalEletronica classes below.
        /// </summary>
        public override bool PodeGerarDfr
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Implements IMovimentacaoEntradaReferenciada, the only one of the three classes marked as an
    /// entry.
    /// </summary>
    public class NotaFiscalEletronicaEntradaReferenciada : MovimentacaoReferenciada, IMovimentacaoEntradaReferenciada
    {
        public NotaFiscalEletronicaEntradaReferenciada()
        {
        }

        public NotaFiscalEletronicaEntradaReferenciada(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa, string bairroPessoa, ObjectId movimentacaoReferencia, decimal total, string tipoMovimentacao)
            : base(numero, dataHoraEmissao, nomePessoa, municipioPessoa, bairroPessoa, movimentacaoReferencia, total, tipoMovimentacao)
        {
        }

        /// <summary>
        /// Constant true, the same as the Saida class, so both the entry and the exit
        /// NotaFiscalEletronica answer yes.
        /// </summary>
        public override bool PodeGerarDfr
        {
            get { return true; }
        }
    }

    public class NotaFiscalEletronicaSaidaReferenciada : MovimentacaoReferenciada, IMovimentacaoSaidaReferenciada
    {
        public NotaFiscalEletronicaSaidaReferenciada()
        {
        }

        public NotaFiscalEletronicaSaidaReferenciada(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa, string bairroPessoa, ObjectId movimentacaoReferencia, decimal total, string tipoMovimentacao)
            : base(numero, dataHoraEmissao, nomePessoa, municipioPessoa, bairroPessoa, movimentacaoReferencia, total, tipoMovimentacao)
        {
        }

        public override bool PodeGerarDfr
        {
            get { return true; }
        }
    }
}
