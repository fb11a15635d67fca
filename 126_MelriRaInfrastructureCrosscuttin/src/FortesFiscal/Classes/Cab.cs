/*
 * Builds the CAB line: the type code, a fixed version number, the origin system, a generation
 * date, the company, a start and end date, a comment and one flag, in that order. Callers start
 * from Criar, set values through the Com methods and then read the text with ObterLinha, which
 * runs each value through Formatos. Each Com method except ComAliquotasEspecificas writes the
 * value onto the object it is called on and hands back a fresh copy made by Build.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    
    public class Cab: IRegistro 
    {
        /// <summary>
        /// Leaves every property at its default: null strings, DateTime.MinValue dates and a false
        /// flag.
        /// </summary>
        private Cab()
        {

        }

        private Cab(
            string sistemaorigem,
            DateTime datageracao,
            string empresa,
            DateTime datainicial,
            DateTime datafinal,
            string comentario,
            bool aliquotasespecificas)
        {
            SistemaOrigem = sistemaorigem;
            DataGeracao = datageracao;
            Empresa = empresa;
            DataInicial = datainicial;
            DataFinal = datafinal;
            Comentario = comentario;
            AliquotasEspecificas = aliquotasespecificas;
        }

        /// <summary>
        /// Always 138 and not stored, so Build and the constructor have nothing to copy for it.
        /// </summary>
        public int Versao
        {
            get
            {
                return 138;
            }
        }

        /// <summary>
        /// Unlike the other record classes here, these setters are public, so values can also be
        /// changed without the Com methods.
        /// </summary>
        public string SistemaOrigem { get; set; }

        public DateTime DataGeracao { get; set; }

        public string Empresa { get; set; }

        public DateTime DataInicial { get; set; }

        public DateTime DataFinal { get; set; }

        public string Comentario { get; set; }

        public bool AliquotasEspecificas { get; set; }

        public string Tipo
        {
            get { return "CAB"; }
        }

        /// <summary>
        /// The concatenation order is the line layout, so moving a term shifts every later field.
        /// Each FormatarAlfanumerico call carries its own number (62, 15, 40).
        /// </summary>
        public string ObterLinha()
        {
            return string.Empty +
               Tipo 
                + Formatos.FormatarInteiro(Versao)             
                + Formatos.FormatarAlfanumerico(SistemaOrigem, 62)
                + Formatos.FormatarData(DataGeracao)
                + Formatos.FormatarAlfanumerico(Empresa, 15)
                + Formatos.FormatarData(DataInicial)
                + Formatos.FormatarData(DataFinal)
                + Formatos.FormatarAlfanumerico(Comentario, 40)
                + Formatos.FormatarBoleano(AliquotasEspecificas);
        }

        protected Cab Build()
        {
            return new Cab(
                SistemaOrigem,
                DataGeracao,
                Empresa,
                DataInicial,
                DataFinal,
                Comentario,
                AliquotasEspecificas);
        }

        public static Cab Criar()
        {
            return new Cab();
        }

        /// <summary>
        /// Changes this object and then returns a Build copy, so the object called on and the one
        /// returned both hold the new value.
        /// </summary>
        public Cab ComSistemaOrigem(string sistemaorigem)
        {
            SistemaOrigem = sistemaorigem;
            return Build();
        }

        public Cab ComDataGeracao(DateTime datageracao)
        {
            DataGeracao = datageracao;
            return Build();
        }

        public Cab ComEmpresa(string empresa)
        {
            Empresa = empresa;
            return Build();
        }

        public Cab ComDataInicial(DateTime datainicial)
        {
            DataInicial = datainicial;
            return Build();
        }

        public Cab ComDataFinal(DateTime datafinal)
        {
            DataFinal = datafinal;
            return Build();
        }

        public Cab ComComentario(string comentario)
        {
            Comentario = comentario;
            return Build();
        }

        /// <summary>
        /// Returns this object rather than a Build copy, so when it ends a chain the caller gets
        /// the same object it called on.
        /// </summary>
        public Cab ComAliquotasEspecificas(bool aliquotasespecificas)
        {
            AliquotasEspecificas = aliquotasespecificas;
            return this;
        }

    }
}
