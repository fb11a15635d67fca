// Stand-in for Nancy's ViewRenderer and Negotiator (the Nancy package is served by no registry):
// View["name", model] names the view the engine renders with the model and the ViewBag.
using Nancy.Responses.Negotiation;

namespace Nancy
{
    public class ViewRenderer
    {
        public Negotiator this[string viewName, object model] => new Negotiator(viewName, model);
    }
}

namespace Nancy.Responses.Negotiation
{
    public class Negotiator
    {
        public Negotiator(string viewName, object model)
        {
            ViewName = viewName;
            Model = model;
        }

        public string ViewName { get; }
        public object Model { get; }
    }
}
