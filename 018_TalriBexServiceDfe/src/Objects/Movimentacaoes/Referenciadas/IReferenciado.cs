namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Referenciadas
{
    /// <summary>
    /// A document that an electronic document refers to (an access key, a fiscal coupon or a rural
    /// producer's invoice); the framework tells them apart by their type.
    /// </summary>
    public interface IReferenciado
    {
    }
}
