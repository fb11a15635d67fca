namespace MelriRa.Infrastructure.Crosscutting.Interface
{
    public interface IVisitor
    {
        void Visit(object objeto);
    }
}
