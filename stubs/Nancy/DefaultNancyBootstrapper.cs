// Stand-in for Nancy's DefaultNancyBootstrapper, INancyBootstrapper and INancyEngine (the Nancy
// package is served by no registry): fills the application container through the hook that
// subclasses override, then builds the engine that answers requests.
using Nancy.Bootstrapper;
using Nancy.TinyIoc;

namespace Nancy
{
    public class DefaultNancyBootstrapper : INancyBootstrapper
    {
        private INancyEngine _engine;

        public void Initialise()
        {
            var container = new TinyIoCContainer();
            ConfigureApplicationContainer(container);
            _engine = new NancyEngine(container);
        }

        public INancyEngine GetEngine()
        {
            return _engine;
        }

        protected virtual void ConfigureApplicationContainer(TinyIoCContainer container)
        {
        }
    }

    public interface INancyEngine
    {
        NancyContext HandleRequest(Request request);
    }
}

namespace Nancy.Bootstrapper
{
    public interface INancyBootstrapper
    {
        void Initialise();
        INancyEngine GetEngine();
    }
}
