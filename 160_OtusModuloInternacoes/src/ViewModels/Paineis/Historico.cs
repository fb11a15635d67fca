/*
 * Holds one history entry (colour, title, time, summary and user). It offers a fluent builder that
 * starts from Criar.
 */
using System;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class Historico
    {
        public Historico(string cor, string titulo, DateTime dataHora, string resumo, string usuario)
        {
            Cor = cor;
            Titulo = titulo;
            DataHora = dataHora;
            Resumo = resumo;
            Usuario = usuario;
        }

        private Historico()
        {
        }

        public string Cor { get; set; }
        public string Titulo { get; set; }
        public DateTime DataHora { get; set; }
        public string Resumo { get; set; }
        public string Usuario { get; set; }

        public static Historico Criar()
        {
            return new Historico();
        }

        /// <summary>
        /// Each Com method sets the field on the receiver and returns a new copy from Build, so the
        /// receiver changes too. For example, Criar().ComCor(a).ComTitulo(b) ends with an object
        /// holding both values.
        /// </summary>
        public Historico ComCor(string cor)
        {
            Cor = cor;
            return Build();
        }

        public Historico ComTitulo(string titulo)
        {
            Titulo = titulo;
            return Build();
        }

        public Historico ComDataHora(DateTime dataHora)
        {
            DataHora = dataHora;

            return Build();
        }

        public Historico ComResumo(string resumo)
        {
            Resumo = resumo;

            return Build();
        }

        public Historico ComUsuario(string usuario)
        {
            Usuario = usuario;

            return Build();
        }

        /// <summary>
        /// Copies all five properties into a new instance through the public constructor.
        /// </summary>
        protected Historico Build()
        {
            return new Historico(Cor, Titulo, DataHora, Resumo, Usuario);
        }
    }
}
