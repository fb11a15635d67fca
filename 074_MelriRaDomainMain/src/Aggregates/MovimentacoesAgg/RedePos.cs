/*
 * Describes one POS network payment entry: owner Pessoa, description, integer operation code,
 * amount, authorization code, NSU and a Taxa. It is built fluently from Criar. Most Com methods
 * set the field on the receiver and return a Build copy. The two code setters return the receiver
 * itself, so whether a chain's result is the original object or a copy depends on its last call.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services;
using MelriRa.Infrastructure.Crosscutting.Xml.DFe;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class RedePos
    {
        #region Propriedades

        public virtual Pessoa Pessoa { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual int OperacaoRedePos { get; protected set; }

        public virtual decimal Valor { get; protected set; }

        public virtual string CodigoAutorizacao { get; protected set; }

        public virtual string CodigoPagamentoNsu { get; protected set; }

        public virtual Taxa Taxa { get; protected set; }
        #endregion

        #region COnstrutores
        /// <summary>
        /// Reachable only through Criar, which yields null references, OperacaoRedePos 0 and Valor
        /// 0.
        /// </summary>
        private RedePos() { }
        #endregion

        #region Construtores

        /// <summary>
        /// Used only by Build; it assigns the arguments directly without validating any of them.
        /// </summary>
        private RedePos(Pessoa pessoa, string descricao, int operacaoRedePos, decimal valor, string codigoAutorizacao, string codigoPagamentoNsu, Taxa taxa)
        {
            Pessoa = pessoa;
            Descricao = descricao;
            OperacaoRedePos = operacaoRedePos;
            Valor = valor;
            CodigoAutorizacao = codigoAutorizacao;
            CodigoPagamentoNsu = codigoPagamentoNsu;
            Taxa = taxa;
        } 

        #endregion

        #region Metodos


        public static RedePos Criar()
        {
            return new RedePos();
        }

        public virtual RedePos ComPessoa(Pessoa pessoa)
        {
            Pessoa = pessoa;

            return Build();
        }

        public virtual RedePos ComDescricao(string descricao)
        {
            Descricao = descricao;

            return Build();
        }

        /// <summary>
        /// Stores the integer as given; there is no range check, so 0 or negative values are kept.
        /// </summary>
        public virtual RedePos ComOperacaoRedePos(int operacaoRedePos)
        {
            OperacaoRedePos = operacaoRedePos;

            return Build();
        }

        /// <summary>
        /// No sign or scale check; for example, ComValor(-10.5m) stores -10.5.
        /// </summary>
        public virtual RedePos ComValor(decimal valor)
        {
            Valor = valor;

            return Build();
        }

        /// <summary>
        /// Returns this rather than a Build copy. For example, after r2 = r1.ComValor(5), calling
        /// r2.ComCodigoAutorizacao("X") changes only r2, and r1 keeps its old code.
        /// </summary>
        public virtual RedePos ComCodigoAutorizacao(string codigoAutorizacao)
        {
            CodigoAutorizacao = codigoAutorizacao;

            return this;
        }

        /// <summary>
        /// Like ComCodigoAutorizacao, it mutates the receiver and returns that same instance.
        /// </summary>
        public virtual RedePos ComCodigoPagamentoNsu(string codigoPagamentoNsu)
        {
            CodigoPagamentoNsu = codigoPagamentoNsu;

            return this;
        }

        public virtual RedePos ComTaxa(Taxa taxa)
        {
            Taxa = taxa;

            return Build();
        }

        /// <summary>
        /// Snapshots all seven current values into a new object, so later property assignments on
        /// either object leave the other's properties unchanged.
        /// </summary>
        public virtual RedePos Build()
        {
            return new RedePos(Pessoa, Descricao, OperacaoRedePos, Valor, CodigoAutorizacao, CodigoPagamentoNsu, Taxa);
        
        } 
        #endregion
    }
}
