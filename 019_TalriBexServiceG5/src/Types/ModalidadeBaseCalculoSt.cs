namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// ICMS ST base modality; the number goes on to the framework's ModalidadeBaseCalculoSt. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum ModalidadeBaseCalculoSt
    {
    }
}
