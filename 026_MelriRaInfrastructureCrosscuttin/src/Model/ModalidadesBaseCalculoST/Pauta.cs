/*
 * Tax-substitution base modality Pauta, code 5, unlike code 1 of the non-ST Pauta.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST
{
    /// <summary>
    /// Pauta (valor) (code 5).
    /// </summary>
    public class Pauta : ModalidadeBaseCalculoST
    {
        public Pauta() : base(5, "Pauta (valor)")
        {
        }
    }
}
