// Part of the Nancy stand-in (the Nancy package is served by no registry): one route's method and
// path pattern; "{name}" segments are captured into the route's arguments.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Nancy
{
    internal class Route
    {
        private readonly string[] _segments;

        public Route(string method, string path, Func<object, CancellationToken, Task<object>> action)
        {
            Method = method;
            _segments = Split(path);
            Action = action;
        }

        public string Method { get; }
        public Func<object, CancellationToken, Task<object>> Action { get; }

        /// <summary>
        /// The captured arguments when the request matches, else null. Slashes at either end do not
        /// count, and literal segments compare without case.
        /// </summary>
        public DynamicDictionary Match(string method, string path)
        {
            var segments = Split(path);
            if (!string.Equals(method, Method, StringComparison.OrdinalIgnoreCase) || segments.Length != _segments.Length)
            {
                return null;
            }

            var args = new DynamicDictionary();
            for (var i = 0; i < segments.Length; i++)
            {
                if (_segments[i].StartsWith("{") && _segments[i].EndsWith("}"))
                {
                    args[_segments[i].Substring(1, _segments[i].Length - 2)] = Uri.UnescapeDataString(segments[i]);
                }
                else if (!string.Equals(_segments[i], segments[i], StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
            }

            return args;
        }

        private static string[] Split(string path)
        {
            return path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
