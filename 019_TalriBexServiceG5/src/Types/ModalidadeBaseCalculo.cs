namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// ICMS base modality; the number goes on to the framework's ModalidadeBaseCalculo. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum ModalidadeBaseCalculo
    {
    }
}
