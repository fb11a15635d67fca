namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo
{
    /// <summary>
    /// Preço tabelado máximo (valor) (code 2).
    /// </summary>
    public class PrecoMaximoTabelado : ModalidadeBaseCalculo
    {
        public PrecoMaximoTabelado() : base(2, "Preço tabelado máximo (valor)")
        {
        }
    }
}
