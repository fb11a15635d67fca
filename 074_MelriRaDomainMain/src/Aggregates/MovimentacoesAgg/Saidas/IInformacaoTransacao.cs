/*
 * Describes one payment transaction for reports and printed output: its type and description,
 * amount and total, the payer's PessoaHistorico, a debit flag, the card network, NSU,
 * authorization code and administrator data, the printed lines, a DANFE description and the Taxa
 * applied.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum.Impressoras;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO;


namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public interface IInformacaoTransacao
    {
        String DescricaoRelatorio { get; }
        String Tipo { get; }
        Decimal Valor { get; }
        /// <summary>
        /// Valor and ValorTotal are exposed separately, so readers must choose the one their report
        /// needs.
        /// </summary>
        Decimal ValorTotal { get; }
        PessoaHistorico Pessoa { get; }
        Boolean Debito { get; }
        String AdministradoraReferencia { get; } 
        String Rede { get; } 
        String Nsu { get; } 
        String CodigoAutorizacaoTransacao { get; } 
        String NomeAdministradora { get; } 
        /// <summary>
        /// The printed text comes as a sequence of strings rather than a single block.
        /// </summary>
        IEnumerable<String> Impresso { get; } 
        String DescricaoDanfe { get; }
        Taxa Taxa { get; }
        /// <summary>
        /// Takes the Pessoa on the fiscal document and returns a Pessoa for the transaction.
        /// </summary>
        Pessoa ObterPessoa(Pessoa pessoaDocumentoFiscal);
    }
}
