/*
 * Builds an OVS record and turns it into one text line. Criar starts an empty instance, and each
 * Com method sets a field and returns a fresh copy. ObterLinha joins the type tag with the code
 * and the value, each formatted through Formatos.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;


namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoTransporte
{
    public class Ovs : IRegistro
    {
        private Ovs() { }

        private Ovs(
            string codigo,
            decimal valor)
        {
            this.Codigo = codigo;
            this.Valor = valor;
        }


        public string Tipo
            => "OVS";

        public string Codigo { get; protected set; }

        public decimal Valor { get; protected set; }


        public string ObterLinha()
            => this.Tipo +
                Formatos.FormatarAlfanumerico(this.Codigo, 30) +
                Formatos.FormatarNumerico(this.Valor, 2);


        protected Ovs Build()
            => new Ovs(
                this.Codigo,
                this.Valor);

        public static Ovs Criar()
            => new Ovs();

        
        /// <summary>
        /// The receiver is changed before it is copied, so both the receiver and the returned
        /// instance hold the new code. ComValor behaves the same way.
        /// </summary>
        public Ovs ComCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this.Build();
        }

        public Ovs ComValor(decimal valor)
        {
            this.Valor = valor;
            return this.Build();
        }

        

    }
}
