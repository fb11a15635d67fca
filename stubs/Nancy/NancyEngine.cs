// Part of the Nancy stand-in (the Nancy package is served by no registry): answers a request with
// a file under /content, or with the first matching route of the modules, built anew for each
// request, after their Before hooks. A route's result becomes a response: a Response as it is, a
// status code, a string as HTML, a view rendered, anything else as JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using Nancy.Responses;
using Nancy.Responses.Negotiation;
using Nancy.TinyIoc;

namespace Nancy
{
    internal class NancyEngine : INancyEngine
    {
        private readonly TinyIoCContainer _container;
        private readonly List<KeyValuePair<Type, List<Route>>> _modules = new List<KeyValuePair<Type, List<Route>>>();

        /// <summary>
        /// Modules are the NancyModule types registered in the container and those of the loaded
        /// assemblies. Each is built once here to learn its routes; one that can't be built is
        /// reported and left out.
        /// </summary>
        public NancyEngine(TinyIoCContainer container)
        {
            _container = container;

            var moduleTypes = container.RegisteredTypes
                .Concat(AssemblyScanner.Types())
                .Where(type => typeof(NancyModule).IsAssignableFrom(type) && !type.IsAbstract)
                .Distinct();

            foreach (var moduleType in moduleTypes)
            {
                try
                {
                    _modules.Add(new KeyValuePair<Type, List<Route>>(moduleType, ((NancyModule)container.Resolve(moduleType)).Routes));
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine($"Nancy: module {moduleType} left out: {e.GetBaseException().Message}");
                }
            }
        }

        public NancyContext HandleRequest(Request request)
        {
            var context = new NancyContext(request);
            try
            {
                context.Response = Dispatch(context);
            }
            catch (Exception e)
            {
                context.Response = new TextResponse(e.GetBaseException().Message, "text/plain") { StatusCode = HttpStatusCode.InternalServerError };
            }

            return context;
        }

        private Response Dispatch(NancyContext context)
        {
            var request = context.Request;
            var file = StaticFile(request);
            if (file != null)
            {
                return file;
            }

            foreach (var module in _modules)
            {
                for (var index = 0; index < module.Value.Count; index++)
                {
                    var args = module.Value[index].Match(request.Method, request.Path);
                    if (args == null)
                    {
                        continue;
                    }

                    var instance = (NancyModule)_container.Resolve(module.Key);
                    instance.Context = context;

                    var before = instance.Before.Invoke(context);
                    if (before != null)
                    {
                        return before;
                    }

                    return ToResponse(instance.Routes[index].Action(args, CancellationToken.None).Result, context);
                }
            }

            return new Response { StatusCode = HttpStatusCode.NotFound };
        }

        private static Response ToResponse(object result, NancyContext context)
        {
            switch (result)
            {
                case Response response:
                    return response;
                case HttpStatusCode statusCode:
                    return new Response { StatusCode = statusCode };
                case string text:
                    return new TextResponse(text, "text/html");
                case Negotiator negotiator:
                    return new TextResponse(ViewEngine.Render(negotiator, context), "text/html");
                default:
                    return new JsonResponse(result);
            }
        }

        /// <summary>
        /// GET /content/... answers with that file under the application's folder.
        /// </summary>
        private static Response StaticFile(Request request)
        {
            if (request.Method != "GET" || !request.Path.StartsWith("/content/", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, request.Path.TrimStart('/'));
            if (!File.Exists(path))
            {
                return null;
            }

            return new Response
            {
                ContentType = MimeMapping.GetMimeMapping(path),
                Contents = stream =>
                {
                    using (var file = File.OpenRead(path))
                    {
                        file.CopyTo(stream);
                    }
                }
            };
        }
    }
}
