/*
 * Holds how Registro3020Builder is built, in the same way as Registro3010Builder: Criar gives an
 * empty builder, and ComNotaFiscal sets the invoice and returns a copy made by Build.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public partial class Registro3020Builder
    {
        private Registro3020Builder()
        {
        }

        private Registro3020Builder(NotaFiscalServico notafiscal)
            : this()
        {
            NotaFiscal = notafiscal;
        }

        protected virtual Registro3020Builder Build()
        {
            return new Registro3020Builder(NotaFiscal);
        }

        public static Registro3020Builder Criar()
        {
            return new Registro3020Builder();
        }

        /// <summary>
        /// Sets NotaFiscal on the current builder as well as on the new copy returned by Build.
        /// </summary>
        public virtual Registro3020Builder ComNotaFiscal(NotaFiscalServico notafiscal)
        {
            NotaFiscal = notafiscal;
            return Build();
        }

        public virtual NotaFiscalServico NotaFiscal { get; protected set; }
    }
}
