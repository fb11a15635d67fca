/*
 * Holds a set of header values as public properties and lets callers fill them through a chain of
 * setter methods. Criar starts the chain with a fresh instance. Each Com method writes one
 * property on that same instance and returns it, so calls can come in any order, and a repeated
 * call keeps the last value.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class Cabecalho
    {
        /// <summary>
        /// The properties are public and settable, so code can also assign them directly without
        /// going through the Com methods.
        /// </summary>
        public virtual int amb { get; set; }
        public virtual string cnpj { get; set; }
        /// <summary>
        /// Stays DateTime.MinValue until ComDthr or a direct assignment sets it.
        /// </summary>
        public virtual DateTime dthr { get; set; }
        public virtual int prodEnv { get; set; }
        public virtual int prodRet { get; set; }
        public virtual int prodNaoRet { get; set; }
        public virtual string transacao { get; set; }
        public virtual string mensagem { get; set; }
        public virtual string sugestao { get; set; }
        public virtual string comportamentosParceiro { get; set; }
        public virtual string comportamentosCliente { get; set; }
        public virtual string versao { get; set; }

        /// <summary>
        /// Does no validation: the ints start at 0 and the strings start as null.
        /// </summary>
        public static Cabecalho Criar()
        {
            return new Cabecalho();
        }

        public virtual Cabecalho ComAmb(int amb)
        {
            this.amb = amb;
            // Returns the same object rather than a copy, so any earlier reference to it sees
            // later changes.
            return this;
        }

        public virtual Cabecalho ComCnpj(string cnpj)
        {
            this.cnpj = cnpj;
            return this;
        }

        public virtual Cabecalho ComDthr(DateTime dthr)
        {
            this.dthr = dthr;
            return this;
        }

        /// <summary>
        /// Accepts any int, negative included. The three product counts are never checked against
        /// each other.
        /// </summary>
        public virtual Cabecalho ComProdEnv(int prodEnv)
        {
            this.prodEnv = prodEnv;
            return this;
        }

        public virtual Cabecalho ComProdRet(int prodRet)
        {
            this.prodRet = prodRet;
            return this;
        }

        public virtual Cabecalho ComProdNaoRet(int prodNaoRet)
        {
            this.prodNaoRet = prodNaoRet;
            return this;
        }

        public virtual Cabecalho ComTransacao(string transacao)
        {
            this.transacao = transacao;
            return this;
        }

        public virtual Cabecalho ComMensagem(string mensagem)
        {
            this.mensagem = mensagem;
            return this;
        }

        public virtual Cabecalho ComSugestao(string sugestao)
        {
            this.sugestao = sugestao;
            return this;
        }

        public virtual Cabecalho ComComportamentosParceiro(string comportamentosParceiro)
        {
            this.comportamentosParceiro = comportamentosParceiro;
            return this;
        }

        public virtual Cabecalho ComComportamentosCliente(string comportamentosCliente)
        {
            this.comportamentosCliente = comportamentosCliente;
            return this;
        }

        public virtual Cabecalho ComVersao(string versao)
        {
            this.versao = versao;
            return this;
        }
    }
}
