/*
 * Models a 7510 component entry holding a component product code and a decimal quantity, of the
 * kind held in Registro7500's sequence. Criar yields an empty instance, each Com method sets the
 * receiver and returns a Build copy, and ObterLinha writes the type, the code and the quantity,
 * then the delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro7510 : IRegistro
    {
        private Registro7510() { }

        private Registro7510(string codigoProdutoComponente, decimal quantidadeProdutoComponente)
        {
            CodigoProdutoComponente = codigoProdutoComponente;
            QuantidadeProdutoComponente = quantidadeProdutoComponente;
        }

        public string Tipo => "7510";

        public string CodigoProdutoComponente { get; protected set; }

        public decimal QuantidadeProdutoComponente { get; protected set; }

        public static Registro7510 Criar()
        {
            return new Registro7510();
        }

        /// <summary>
        /// Copies both fields into a new instance through the private constructor.
        /// </summary>
        protected Registro7510 Build()
        {
            return new Registro7510(CodigoProdutoComponente, QuantidadeProdutoComponente);
        }

        public Registro7510 ComCodigoProdutoComponente(string codigoprodutocomponente)
        {
            CodigoProdutoComponente = codigoprodutocomponente;
            return Build();
        }

        public Registro7510 ComQuantidadeProdutoComponente(decimal quantidadeprodutocomponente)
        {
            QuantidadeProdutoComponente = quantidadeprodutocomponente;
            return Build();
        }

        /// <summary>
        /// The quantity uses precision argument 6, like Registro7500's quantity, and is zero when
        /// never set.
        /// </summary>
        public string ObterLinha()
        {
            return $"{Formatos.FormatarAlfanumerico(Tipo, 0)}" +
                $"{Formatos.FormatarAlfanumerico(CodigoProdutoComponente, 0)}" +
                $"{Formatos.FormatarNumerico(QuantidadeProdutoComponente, 6)}" +
                $"{Formatos.Delimitador}";
        }
    }
}
