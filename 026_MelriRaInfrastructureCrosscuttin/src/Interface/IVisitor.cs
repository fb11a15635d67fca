/*
 * Visitor contract that takes any object through a single Visit method.
 */
namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IVisitor
    {
        void Visit(object objeto);
    }
}
