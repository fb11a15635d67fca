// Stand-in for Nancy's NancyModule (the Nancy package is served by no registry): a module declares
// its routes and Before hooks in its constructor; the engine builds a module for each request and
// hands it the request's context.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nancy
{
    public abstract class NancyModule
    {
        protected NancyModule() : this(string.Empty)
        {
        }

        protected NancyModule(string modulePath)
        {
            ModulePath = modulePath;
        }

        public string ModulePath { get; }
        public BeforePipeline Before { get; set; } = new BeforePipeline();
        public NancyContext Context { get; set; }
        public Request Request => Context.Request;
        public dynamic ViewBag => Context.ViewBag;
        public IDictionary<string, object> Session => Context.Request.Session;
        public IResponseFormatter Response { get; } = new DefaultResponseFormatter();
        public ViewRenderer View { get; } = new ViewRenderer();

        internal List<Route> Routes { get; } = new List<Route>();

        public void Get(string path, Func<dynamic, object> action)
        {
            Routes.Add(new Route("GET", ModulePath + "/" + path, (args, cancellationToken) => Task.FromResult(action(args))));
        }

        public void Post(string path, Func<dynamic, object> action)
        {
            Routes.Add(new Route("POST", ModulePath + "/" + path, (args, cancellationToken) => Task.FromResult(action(args))));
        }

        public void Post(string path, Func<dynamic, CancellationToken, Task<object>> action)
        {
            Routes.Add(new Route("POST", ModulePath + "/" + path, (args, cancellationToken) => action(args, cancellationToken)));
        }
    }
}
