/*
 * Builds and serializes a CNM record holding a tank code and a quantity. Com methods assign to the
 * current instance and return a copy made by Build. ObterLinha writes the type code, the code at
 * width 3 and the quantity through FormatarNumerico with 2.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Cnm : IRegistro
    {
        public string CodigoTanque { get; protected set; }

        public decimal Quantidade { get; protected set; }

        private Cnm()
        {
        }

        private Cnm(string codigotanque, decimal quantidade)
        {
            CodigoTanque = codigotanque;
            Quantidade = quantidade;
        }

        public string Tipo => "CNM";

        public string ObterLinha()
        {
            return $@"{Tipo}{Formatos.FormatarAlfanumerico(CodigoTanque, 3)}{Formatos.FormatarNumerico(Quantidade, 2)}";
        }

        protected Cnm Build()
        {
            return new Cnm(CodigoTanque, Quantidade);
        }

        public static Cnm Criar()
        {
            return new Cnm();
        }

        public Cnm ComCodigoTanque(string codigotanque)
        {
            CodigoTanque = codigotanque;
            return Build();
        }

        /// <summary>
        /// The quantity defaults to zero when never set, and that zero is still passed to the
        /// formatter.
        /// </summary>
        public Cnm ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }
    }
}
