namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete
{
    /// <summary>
    /// Builds a freight modality from its code and the freight value.
    /// </summary>
    public class ModalidadeFreteFactory
    {
        private decimal _valor;

        public static ModalidadeFreteFactory Init() => new ModalidadeFreteFactory();

        public ModalidadeFreteFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        /// <summary>
        /// The modality of the code with the value set; null when no modality has the code.
        /// </summary>
        public ModalidadeFrete Criar(int code) => ModalidadesFrete.ObterPorCodigo(code)?.ComValor(_valor);
    }
}
