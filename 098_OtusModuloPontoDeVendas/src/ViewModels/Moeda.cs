/*
 * Holds a currency's description and rate and converts an amount into it. Criar starts a fluent
 * chain. Each step changes the current object and returns a new copy from Build.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class Moeda : IMoeda
    {
        private Moeda()
        {
        }

        private Moeda(string moeda, decimal cotacao)
        {
            Descricao = moeda;
            Cotacao = cotacao;
        }

        public string Descricao { get; private set; }

        public decimal Cotacao { get; private set; }

        public void SetarValor(decimal valor)
        {
            // The amount is divided only by a positive rate: 50 at a rate of 5 gives 10. A zero or
            // negative rate keeps the amount as it is, which avoids dividing by zero.
            Valor = Cotacao > 0 ? (valor/ Cotacao ) : valor;
        }

        public decimal Valor { get; set; }

        public override string ToString()
        {
            return Descricao;
        }

        public static Moeda Criar()
        {
            return new Moeda();
        }

        public Moeda ComDescricao(string descricao)
        {
            Descricao = descricao;

            return Build();
        }

        public Moeda ComCotacao(decimal cotacao)
        {
            Cotacao = cotacao;

            return Build();
        }

        public Moeda Build()
        {
            return new Moeda(Descricao, Cotacao);
        }
    }
}
