/*
 * Holds one payment record (card, digital wallet or PIX) and also serves as its own fluent
 * builder. Callers start with Criar(), chain the Com* methods on that mutable instance, then call
 * Build(). Build looks up the fee and the person history from the card administrator and returns a
 * fresh instance filled through the protected constructor. The read-only properties and the Obter*
 * methods derive labels, a reference and a numeric code from Rede, Debito, IsCarteiraDigital and
 * EndToEndId.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes
{
    public class PagamentoTransacao
    {
        /// <summary>
        /// Has no public property. It is set only by the protected constructor or
        /// ComAdministradoraCartao, and read by Build, ObterPessoa and
        /// ObterAdministradoraCartaoReferencia.
        /// </summary>
        private Pessoa _pessoaAdministradoraCartao;
        private string _nsu;
        private string _codigoAutorizacaoTransacao;
        private string _endToEndId;
        private string _numeroCartao;
        private string _rede;
        private bool _debito;
        private decimal _valor;
        private int _numeroParcelas;
        private bool _isCarteiraDigital;
        private PessoaHistorico _pessoa;
        private Taxa _taxa;
        public virtual string Nsu { get { return _nsu; } protected set { _nsu = value; } }
        public virtual string CodigoAutorizacaoTransacao { get { return _codigoAutorizacaoTransacao; } protected set { _codigoAutorizacaoTransacao = value; } }
        public virtual string EndToEndId { get { return _endToEndId; } protected set { _endToEndId = value; } }
        public virtual string NumeroCartao { get { return _numeroCartao; } protected set { _numeroCartao = value; } }
        public virtual string Rede { get { return _rede; } protected set { _rede = value; } }
        public virtual bool Debito { get { return _debito; } protected set { _debito = value; } }
        public virtual decimal Valor { get { return _valor; } protected set { _valor = value; } }
        public virtual int NumeroParcelas { get { return _numeroParcelas; } protected set { _numeroParcelas = value; } }
        public virtual bool IsCarteiraDigital { get { return _isCarteiraDigital; } protected set { _isCarteiraDigital = value; } }
        public virtual PessoaHistorico Pessoa { get { return _pessoa; } protected set { _pessoa = value; } }
        public virtual Taxa Taxa { get { return _taxa; } protected set { _taxa = value; } }

        /// <summary>
        /// The wallet check comes first, so a wallet payment with Debito true still gets a wallet
        /// label. Example: wallet, Rede "Pix", EndToEndId "abc" gives "PagInst(PIX)Dinâmico"; the
        /// same with an empty EndToEndId gives "PagInst(PIX)Estático".
        /// </summary>
        public virtual string DescricaoDanfe
        {
            get
            {
                if (IsCarteiraDigital)
                {
                    // The null check stops ToLower from throwing. Lowercasing makes "PIX", "Pix"
                    // and "pix" all match.
                    if (Rede != null && Rede.ToLower().Contains("pix"))
                    {
                        if (!EndToEndId.IsNullOrEmpty()) return "PagInst(PIX)Dinâmico";
                        else return "PagInst(PIX)Estático";
                    }

                    return "Carteira digital";
                }
                else if (Debito) return "Cartao de debito";

                else return "Cartao de credito";
            }
        }

        /// <summary>
        /// Only Debito picks the suffix; IsCarteiraDigital is ignored here. Example: Rede "visa"
        /// with Debito false gives the Rede text passed through PrimeiraLetraMaiuscula, followed by
        /// " crédito".
        /// </summary>
        public virtual string DescricaoRelatorio 
        {
            get
            {
                if (!Debito) return $"{Rede.PrimeiraLetraMaiuscula()} crédito";
                else return $"{Rede.PrimeiraLetraMaiuscula()} débito";
            }
        }

        /// <summary>
        /// Used by Criar to make an empty builder. All fields start at their defaults: nulls, false
        /// and zero.
        /// </summary>
        public PagamentoTransacao()
        {
        }
        /// <summary>
        /// Only Build calls this constructor. It copies the builder's resolved values into a
        /// separate instance.
        /// </summary>
        protected PagamentoTransacao(string nsu, string codigoAutorizacaoTransacao, string endToEndId, string numeroCartao, string rede, bool debito, decimal valor, int numeroParcelas, bool isCarteiraDigital,
            Taxa taxa, Pessoa pessoaAdministradoraCartao, PessoaHistorico pessoaHistorico)
        {
            _pessoaAdministradoraCartao = pessoaAdministradoraCartao;
            Nsu = nsu;
            CodigoAutorizacaoTransacao = codigoAutorizacaoTransacao;
            EndToEndId = endToEndId;
            NumeroCartao = numeroCartao;
            Rede = rede;
            Debito = debito;
            Valor = valor;
            NumeroParcelas = numeroParcelas;
            IsCarteiraDigital = isCarteiraDigital;
            Pessoa = pessoaHistorico;
            Taxa = taxa;
        }


        public static PagamentoTransacao Criar()
        {
            return new PagamentoTransacao();
        }


        /// <summary>
        /// Each Com* method changes this instance and returns it so calls can be chained. Nothing
        /// is copied until Build runs.
        /// </summary>
        public virtual PagamentoTransacao ComNsu(string nsu)
        {
            Nsu = nsu;
            return this;
        }
        public virtual PagamentoTransacao ComCodigoAutorizacaoTransacao(string codigoAutorizacaoTransacao)
        {
            CodigoAutorizacaoTransacao = codigoAutorizacaoTransacao;
            return this;
        }
        public virtual PagamentoTransacao ComEndToEndId(string endToEndId)
        {
            EndToEndId = endToEndId;
            return this;
        }
        public virtual PagamentoTransacao ComNumeroCartao(string numeroCartao)
        {
            NumeroCartao = numeroCartao;
            return this;
        }
        public virtual PagamentoTransacao ComRede(string rede)
        {
            Rede = rede;
            return this;
        }
        public virtual PagamentoTransacao ComDebito(bool debito)
        {
            Debito = debito;
            return this;
        }
        public virtual PagamentoTransacao ComValor(decimal valor)
        {
            Valor = valor;
            return this;
        }
        public virtual PagamentoTransacao ComNumeroParcelas(int numeroParcelas)
        {
            NumeroParcelas = numeroParcelas;
            return this;
        }
        public virtual PagamentoTransacao ComIsCarteiraDigital(bool isCarteiraDigital)
        {
            IsCarteiraDigital = isCarteiraDigital;
            return this;
        }

        /// <summary>
        /// Only stores the administrator. Taxa and Pessoa are not derived here; Build does that.
        /// </summary>
        public virtual PagamentoTransacao ComAdministradoraCartao(Pessoa pessoa)
        {
            _pessoaAdministradoraCartao = pessoa;
            return this;
        }
        public virtual PagamentoTransacao ComTaxa(Taxa taxa)
        {
            Taxa = taxa;
            return this;
        }

        public virtual PagamentoTransacao Build()
        {
            Taxa taxa = null;
            _pessoaAdministradoraCartao.ToDo<Juridica>(juridica =>
            {
                // A Taxa set through ComTaxa wins. Otherwise the lookup passes Debito ||
                // IsCarteiraDigital, so a wallet payment is looked up like a debit. Example: Rede
                // "visa", Debito false, wallet true, 1 installment calls ObterTaxa("visa", true,
                // 1).
                taxa = Taxa ?? juridica.AdministradoraCartao.ObterTaxa(Rede,
                    Debito || IsCarteiraDigital,
                    NumeroParcelas);
            });

            // Also written onto this builder before being passed on. With no administrator, the
            // `?.` makes it null.
            Pessoa = _pessoaAdministradoraCartao?.ObterPessoaHistorico();
            // Returns a new object rather than this, so the builder keeps its own state after
            // Build.
            return new PagamentoTransacao(
                Nsu,
                CodigoAutorizacaoTransacao,
                EndToEndId,
                NumeroCartao,
                Rede,
                Debito,
                Valor,
                NumeroParcelas,
                IsCarteiraDigital,
                taxa,
                _pessoaAdministradoraCartao,
                Pessoa);
        }
        /// <summary>
        /// Prefers the card administrator. It falls back to the person passed in only when no
        /// administrator was set.
        /// </summary>
        public virtual Pessoa ObterPessoa(Pessoa pessoaDocumentoFiscal)
        {
            return _pessoaAdministradoraCartao ?? pessoaDocumentoFiscal;
        }

        public virtual string ObterAdministradoraCartaoReferencia()
        {
            // Both a missing administrator and a null result from ToStringOrEmpty come back as
            // string.Empty.
            return _pessoaAdministradoraCartao?.Id.ToStringOrEmpty() ?? string.Empty;
        }

        /// <summary>
        /// Matching uses substrings on the Rede text after spaces are removed and it is lowercased,
        /// and the first match wins. That makes the order of the checks matter. "Hipercard" hits
        /// "hipercard" (7) before the shorter "hiper" (17). "Diners Club" becomes "dinersclub" (5).
        /// "American Express" and "Amex" both give 3. Anything unmatched returns 99. Each branch
        /// normalizes Rede again, so new entries must go in the order that lets longer, more
        /// specific names match before any of their substrings.
        /// </summary>
        public virtual int ObterCodigoTipoBandeiraNfce()
        {
            if (Rede.LimparTodosOsEspacos().ToLower().Contains("visa")) return 1;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("master")) return 2;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("sorocred")) return 4;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("dinersclub")) return 5;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("elo")) return 6;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("hipercard")) return 7;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("aura")) return 8;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("cabal")) return 9;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("alelo")) return 10;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("banescard")) return 11;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("calcard")) return 12;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("credz")) return 13;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("discover")) return 14;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("goodcard")) return 15;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("greencard")) return 16;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("hiper")) return 17;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("jcb")) return 18;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("mais")) return 19;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("maxvan")) return 20;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("policard")) return 21;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("redecompras")) return 22;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("sodexo")) return 23;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("valecard")) return 24;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("verocheque")) return 25;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("vr")) return 26;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("ticket")) return 27;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("american")) return 3;
            else if (Rede.LimparTodosOsEspacos().ToLower().Contains("amex")) return 3;
            else return 99;
        }
    }
}
