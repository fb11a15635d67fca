/*
 * Models a card payment taken on a POS terminal as an IInformacaoTransacao, holding the
 * constructor's values and exposing several of them again under interface-facing aliases: Rede
 * returns Descricao, Nsu returns CodigoPagamentoNsu, ValorTotal returns Valor. The NFC-e card
 * brand code is found by substring matching on that description, and the DANFE and report texts
 * depend on the Debito flag.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class InformacaoTransacaoPos : IInformacaoTransacao
    {
        /// <summary>
        /// Card administrator given to the constructor; no property exposes it, and only
        /// ObterPessoa reads it.
        /// </summary>
        private readonly Pessoa pessoaAdministradoraCartao;

        public InformacaoTransacaoPos(PessoaHistorico pessoa, string descricao,
            bool debito, decimal valor, string codigoAutorizacao, string codigoPagamentoNsu,
            Taxa taxa, Pessoa pessoaAdministradoraCartao)
        {
            this.Pessoa = pessoa;
            this.Descricao = descricao;
            this.Debito = debito;
            this.Valor = valor;
            this.CodigoAutorizacao = codigoAutorizacao;
            this.CodigoPagamentoNsu = codigoPagamentoNsu;
            this.Taxa = taxa;
            this.pessoaAdministradoraCartao = pessoaAdministradoraCartao;
        }

        public virtual PessoaHistorico Pessoa { get; protected set; }
        public virtual string Descricao { get; protected set; }
        public virtual bool Debito { get; protected set; }
        public virtual string Rede => Descricao;
        public virtual string Nsu => CodigoPagamentoNsu;
        public virtual decimal Valor { get; protected set; }
        public virtual decimal ValorTotal => Valor;
        public virtual string CodigoAutorizacao { get; protected set; }
        public virtual string CodigoAutorizacaoTransacao => CodigoAutorizacao;
        /// <summary>
        /// Reads the name from Pessoa, not from the administrator field, so a null Pessoa throws
        /// here.
        /// </summary>
        public virtual string NomeAdministradora => Pessoa.Nome;

        public virtual IEnumerable<string> Impresso => new List<string>() { "Impressao Fiscal POS" };

        public virtual string CodigoPagamentoNsu { get; protected set; }

        public virtual Taxa Taxa { get; protected set; }


        public virtual Pessoa ObterPessoa(Pessoa pessoaDocumentoFiscal)
        {
            // Returns the administrator when one was supplied; when it is null, the fiscal
            // document's person is returned instead.
            return pessoaAdministradoraCartao ?? pessoaDocumentoFiscal;
        }

        /// <summary>
        /// A null Pessoa yields an empty string through the null-conditional and coalescing
        /// operators.
        /// </summary>
        public virtual string AdministradoraReferencia => this.Pessoa?.PessoaReferencia.ToStringEmptyWhenDefault() ?? string.Empty;

        public virtual int ObterCodigoTipoBandeiraNfce()
        {
            // Spaces are removed and the text lowercased so that "Diners Club" becomes
            // "dinersclub" and matches below.
            var rede = HelperString.LimparTodosOsEspacos(Rede).ToLower();

            // The first matching substring wins, so order matters: "Hipercard" hits "hipercard"
            // and gets 7 before the "hiper" test for 17 is reached.
            if (rede.Contains("visa")) return 1;
            if (rede.Contains("master")) return 2;
            if (rede.Contains("sorocred")) return 4;
            if (rede.Contains("dinersclub")) return 5;
            if (rede.Contains("elo")) return 6;
            if (rede.Contains("hipercard")) return 7;
            if (rede.Contains("aura")) return 8;
            if (rede.Contains("cabal")) return 9;
            if (rede.Contains("alelo")) return 10;
            if (rede.Contains("banescard")) return 11;
            if (rede.Contains("calcard")) return 12;
            if (rede.Contains("credz")) return 13;
            if (rede.Contains("discover")) return 14;
            if (rede.Contains("goodcard")) return 15;
            if (rede.Contains("greencard")) return 16;
            if (rede.Contains("hiper")) return 17;
            if (rede.Contains("jcb")) return 18;
            if (rede.Contains("mais")) return 19;
            if (rede.Contains("maxvan")) return 20;
            if (rede.Contains("policard")) return 21;
            if (rede.Contains("redecompras")) return 22;
            if (rede.Contains("sodexo")) return 23;
            if (rede.Contains("valecard")) return 24;
            if (rede.Contains("verocheque")) return 25;
            if (rede.Contains("vr")) return 26;
            if (rede.Contains("ticket")) return 27;
            if (rede.Contains("american")) return 3;
            if (rede.Contains("amex")) return 3;

            // Any description matching none of the names falls through to 99.
            return 99;
        }

        public virtual string DescricaoDanfe => Debito ? "Cartão de débito" : "Cartão de crédito";

        /// <summary>
        /// Appends the kind to Descricao, so "Visa" with Debito false gives "Visa crédito".
        /// </summary>
        public virtual string DescricaoRelatorio => Debito ? $"{Descricao} débito" : $"{Descricao} crédito";

        public virtual string Tipo => "Cartão POS";

        /// <summary>
        /// Leaves every member at its default, so Pessoa is null until set and NomeAdministradora
        /// would throw.
        /// </summary>
        public InformacaoTransacaoPos()
        {
        }
    }
}
