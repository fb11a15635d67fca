namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete
{
    /// <summary>
    /// Sem ocorrência de transporte (code 9).
    /// </summary>
    public class SemFrete : ModalidadeFrete
    {
        public SemFrete() : base(9, "Sem ocorrência de transporte")
        {
        }
    }
}
