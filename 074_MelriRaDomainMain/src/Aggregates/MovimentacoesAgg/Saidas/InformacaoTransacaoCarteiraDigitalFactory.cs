/*
 * Collects the values of a digital wallet transaction through chained setter calls, then builds an
 * InformacaoTransacaoCarteiraDigital from them in Criar. Each setter stores its argument in a
 * private field and returns the same factory, so calls can come in any order, and a later call to
 * the same setter overwrites the earlier value. Criar reads all ten fields when it is called, so
 * it can be called more than once. Fields never set reach the constructor as their defaults: null
 * for references and 0 for valor.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class InformacaoTransacaoCarteiraDigitalFactory
    {
        private string codigoAutorizacaoTransacao;
        private string rede;
        private string nsu;
        private decimal valor;
        /// <summary>
        /// The factory keeps the sequence reference it is given and does not copy it.
        /// </summary>
        private IEnumerable<string> impresso;
        private PessoaHistorico pessoa;
        private Taxa taxa;
        private string tipo;
        private string endToEndId;
        private string pspPagador;

        /// <summary>
        /// The setters are virtual, so a subclass can change how any value is recorded.
        /// </summary>
        public virtual InformacaoTransacaoCarteiraDigitalFactory SetarCodigoAutorizacaoTransacao(string codigoAutorizacaoTransacao)
        {
            this.codigoAutorizacaoTransacao = codigoAutorizacaoTransacao;
            return this;
        }

        public virtual InformacaoTransacaoCarteiraDigitalFactory SetarRede(string rede)
        {
            this.rede = rede;
            return this;
        }

        public virtual InformacaoTransacaoCarteiraDigitalFactory SetarNsu(string nsu)
        {
            this.nsu = nsu;
            return this;
        }

        public virtual InformacaoTransacaoCarteiraDigitalFactory SetarValor(decimal valor)
        {
            this.valor = valor;
            return this;
        }

        public virtual InformacaoTransacaoCarteiraDigitalFactory SetarPessoa(PessoaHistorico pessoa)
        {
            this.pessoa = pessoa;
            return this;
        }

        public virtual InformacaoTransacaoCarteiraDigitalFactory SetarImpresso(IEnumerable<string> impresso)
        {
            this.impresso = impresso;
            return this;
        }

        public virtual InformacaoTransacaoCarteiraDigitalFactory SetarTaxa(Taxa taxa)
        {
            this.taxa = taxa;
            return this;
        }

        public virtual InformacaoTransacaoCarteiraDigitalFactory SetarTipo(string tipo)
        {
            this.tipo = tipo;
            return this;
        }

        public virtual InformacaoTransacaoCarteiraDigitalFactory SetarEndToEndId(string endToEndId)
        {
            this.endToEndId = endToEndId;
            return this;
        }

        public virtual InformacaoTransacaoCarteiraDigitalFactory SetarPspPagador(string pspPagador)
        {
            this.pspPagador = pspPagador;
            return this;
        }

        public virtual InformacaoTransacaoCarteiraDigital Criar()
        {
            // Arguments follow the constructor's parameter order, where pessoa comes before
            // impresso, which differs from the order of the setters.
            return new InformacaoTransacaoCarteiraDigital(codigoAutorizacaoTransacao, rede, nsu, valor, pessoa, impresso, taxa, tipo, endToEndId, pspPagador);
        }
    }
}
