namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST
{
    /// <summary>
    /// Preço tabelado ou máximo sugerido (code 0).
    /// </summary>
    public class PrecoTabeladoOuMaximoSugerido : ModalidadeBaseCalculoST
    {
        public PrecoTabeladoOuMaximoSugerido() : base(0, "Preço tabelado ou máximo sugerido")
        {
        }
    }
}
