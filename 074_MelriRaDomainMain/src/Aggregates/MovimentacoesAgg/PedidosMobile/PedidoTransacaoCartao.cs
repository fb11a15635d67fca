/*
 * Holds the card payment data captured for a mobile order and converts it into an
 * InformacaoTransacaoTef. Values are set through chained Com* calls that start from the static
 * Criar(). Each call writes its field on the current instance and returns a new copy built from
 * all fields. Criar(IPessoaRepositoryRead) then picks a card administrator among the active ones
 * and passes every field, plus that administrator and its name, to the TEF builder.
 */
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class PedidoTransacaoCartao
    {
        /// <summary>
        /// Used only by the static Criar(), so a chain starts with defaults: zero amounts and
        /// counts, null strings and false flags.
        /// </summary>
        private PedidoTransacaoCartao()
        {
        }

        /// <summary>
        /// Called only from Build, copying the current value of each of the eleven properties.
        /// </summary>
        private PedidoTransacaoCartao(decimal valor, string nsu, string rede, bool debito, string codigoAutorizacaoTransacao, string numeroCartao, string nomeCliente, int qtdParcelas, string administradoraCartaoReferencia, bool isValeAlimentacao, bool isValeRefeicao)
        {
            Valor = valor;
            Nsu = nsu;
            Rede = rede;
            Debito = debito;
            CodigoAutorizacaoTransacao = codigoAutorizacaoTransacao;
            NumeroCartao = numeroCartao;
            NomeCliente = nomeCliente;
            QtdParcelas = qtdParcelas;
            AdministradoraCartaoReferencia = administradoraCartaoReferencia;
            IsValeAlimentacao = isValeAlimentacao;
            IsValeRefeicao = isValeRefeicao;
        }

        public virtual decimal Valor { get; protected set; }
        public virtual string Nsu { get; protected set; }
        public virtual string Rede { get; protected set; }
        public virtual bool Debito { get; protected set; }
        public virtual string CodigoAutorizacaoTransacao { get; protected set; }
        public virtual string NumeroCartao { get; protected set; }
        public virtual string NomeCliente { get; protected set; }
        public virtual int QtdParcelas { get; protected set; }
        public virtual string AdministradoraCartaoReferencia { get; protected set; }
        public virtual bool IsValeAlimentacao { get; protected set; }
        public virtual bool IsValeRefeicao { get; protected set; }

        /// <summary>
        /// Returns a separate object holding this instance's values at the time of the call, so
        /// each Com* method yields a fresh copy rather than this instance.
        /// </summary>
        protected virtual PedidoTransacaoCartao Build()
        {
            return new PedidoTransacaoCartao(Valor, Nsu, Rede, Debito, CodigoAutorizacaoTransacao, NumeroCartao, NomeCliente, QtdParcelas, AdministradoraCartaoReferencia, IsValeAlimentacao, IsValeRefeicao);
        }

        public static PedidoTransacaoCartao Criar()
        {
            return new PedidoTransacaoCartao();
        }

        /// <summary>
        /// Example: Criar().ComValor(10).ComNsu("1") sets Valor on the empty instance and returns
        /// copy A with Valor 10. ComNsu then sets Nsu on A and returns copy B holding both values.
        /// </summary>
        public virtual PedidoTransacaoCartao ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public virtual PedidoTransacaoCartao ComNsu(string nsu)
        {
            Nsu = nsu;
            return Build();
        }

        public virtual PedidoTransacaoCartao ComRede(string rede)
        {
            Rede = rede;
            return Build();
        }

        public virtual PedidoTransacaoCartao ComDebito(bool debito)
        {
            Debito = debito;
            return Build();
        }

        public virtual PedidoTransacaoCartao ComCodigoAutorizacaoTransacao(string codigoAutorizacaoTransacao)
        {
            CodigoAutorizacaoTransacao = codigoAutorizacaoTransacao;
            return Build();
        }

        public virtual PedidoTransacaoCartao ComNumeroCartao(string numeroCartao)
        {
            NumeroCartao = numeroCartao;
            return Build();
        }

        public virtual PedidoTransacaoCartao ComNomeCliente(string nomeCliente)
        {
            NomeCliente = nomeCliente;
            return Build();
        }

        public virtual PedidoTransacaoCartao ComQtdParcelas(int qtdParcelas)
        {
            QtdParcelas = qtdParcelas;
            return Build();
        }

        public virtual PedidoTransacaoCartao ComAdministradoraCartaoReferencia(string administradoraCartaoReferencia)
        {
            AdministradoraCartaoReferencia = administradoraCartaoReferencia;
            return Build();
        }

        public virtual PedidoTransacaoCartao ComIsValeAlimentacao(bool isValeAlimentacao)
        {
            IsValeAlimentacao = isValeAlimentacao;
            return Build();
        }

        public virtual PedidoTransacaoCartao ComIsValeRefeicao(bool isValeRefeicao)
        {
            IsValeRefeicao = isValeRefeicao;
            return Build();
        }

        /// <summary>
        /// The administrator lookup may return null. In that case a null administrator is passed
        /// on, and the name falls back to an empty string.
        /// </summary>
        public virtual InformacaoTransacaoTef Criar(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            var administradoraCartao = BuscarAdministradoraCartao(pessoaRepositoryRead);
            return InformacaoTransacaoTef.Criar().ComValor(Valor).ComNsu(Nsu).ComRede(Rede).ComDebito(Debito).ComCodigoAutorizacaoTransacao(CodigoAutorizacaoTransacao).ComAdministradoraCartao(administradoraCartao).ComNumeroCartao(NumeroCartao).ComNomeCliente(NomeCliente).ComNomeAdministradora(administradoraCartao?.Nome ?? string.Empty).ComNumeroParcelas(QtdParcelas).ComIsValeAlimentacao(IsValeAlimentacao).ComIsValeRefeicao(IsValeRefeicao).Build();
        }

        private Pessoa BuscarAdministradoraCartao(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            // Queries only active people that match the card-administrator specification.
            var administradorasCartao = pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao(EntitySpecification<Pessoa>.Ativo()));

            Pessoa administradoraCartao = null;

            // With exactly one candidate this block is skipped and the fallback below returns it.
            // With none, the method returns null.
            if (administradorasCartao.Count() > 1)
            {
                // The first choice is the candidate whose Id equals the parsed
                // AdministradoraCartaoReferencia.
                administradoraCartao = administradorasCartao.FirstOrDefault(x => x.Id.Equals(AdministradoraCartaoReferencia.TryParseReferencia()));

                if (administradoraCartao.IsNull())
                {
                    // The second choice compares the upper-cased Rede with each candidate's
                    // network list. This expects Rede to be non-null and each candidate examined
                    // to be a Juridica, since the cast and ToUpper would otherwise throw.
                    administradoraCartao = administradorasCartao.FirstOrDefault(a => ((Juridica)a).AdministradoraCartao.Redes.Contains(Rede.ToUpper()));
                }
            }

            // When neither lookup matched, the last candidate in the query result is used.
            return administradoraCartao ?? administradorasCartao.LastOrDefault();
        }
    }
}
