// Part of the Nancy stand-in (the Nancy package is served by no registry): renders the view
// Views/<name>.html under the application's folder. "@Model.A.B", "@ViewBag.A" and, inside a
// block, "@Current.A" are replaced by their HTML-encoded values; "@Each.Path ... @EndEach" repeats
// its body for each item of a list, and "@If.Path ... @EndIf" keeps its body when the value is
// true or, not being a bool, is present.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Nancy.Responses.Negotiation;

namespace Nancy
{
    internal static class ViewEngine
    {
        private static readonly Regex Value = new Regex(@"@(Model|ViewBag|Current)((?:\.\w+)*)");
        private static readonly Regex Block = new Regex(@"@(Each|If)\.((?:Model|ViewBag|Current)(?:\.\w+)*)");

        public static string Render(Negotiator negotiator, NancyContext context)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Views", negotiator.ViewName + ".html");
            if (!File.Exists(path))
            {
                throw new FileNotFoundException($"View '{negotiator.ViewName}' not found.", path);
            }

            return Render(File.ReadAllText(path), new Scope(negotiator.Model, context.ViewBag, null));
        }

        private static string Render(string template, Scope scope)
        {
            var output = new StringBuilder();
            var position = 0;

            for (var block = Block.Match(template); block.Success; block = Block.Match(template, position))
            {
                output.Append(Substitute(template.Substring(position, block.Index - position), scope));

                var end = "@End" + block.Groups[1].Value;
                var bodyStart = block.Index + block.Length;
                var bodyEnd = MatchingEnd(template, bodyStart, "@" + block.Groups[1].Value + ".", end);
                var body = template.Substring(bodyStart, bodyEnd - bodyStart);
                var value = scope.Resolve(block.Groups[2].Value);

                if (block.Groups[1].Value == "Each")
                {
                    foreach (var item in value as IEnumerable ?? new object[0])
                    {
                        output.Append(Render(body, new Scope(scope.Model, scope.ViewBag, item)));
                    }
                }
                else if (value is bool flag ? flag : value != null)
                {
                    output.Append(Render(body, scope));
                }

                position = bodyEnd + end.Length;
            }

            return output.Append(Substitute(template.Substring(position), scope)).ToString();
        }

        private static int MatchingEnd(string template, int start, string open, string close)
        {
            var depth = 1;
            while (true)
            {
                var nextClose = template.IndexOf(close, start, StringComparison.Ordinal);
                if (nextClose < 0)
                {
                    throw new FormatException($"{open} without {close} in a view.");
                }

                var nextOpen = template.IndexOf(open, start, StringComparison.Ordinal);
                if (nextOpen >= 0 && nextOpen < nextClose)
                {
                    depth++;
                    start = nextOpen + open.Length;
                }
                else if (--depth == 0)
                {
                    return nextClose;
                }
                else
                {
                    start = nextClose + close.Length;
                }
            }
        }

        private static string Substitute(string text, Scope scope)
        {
            return Value.Replace(text, match => Encode(Convert.ToString(scope.Resolve(match.Value.Substring(1)))));
        }

        private static string Encode(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }

        private class Scope
        {
            public Scope(object model, object viewBag, object current)
            {
                Model = model;
                ViewBag = viewBag;
                Current = current;
            }

            public object Model { get; }
            public object ViewBag { get; }
            public object Current { get; }

            public object Resolve(string path)
            {
                var names = path.Split('.');
                var value = names[0] == "Model" ? Model : names[0] == "ViewBag" ? ViewBag : Current;
                for (var i = 1; i < names.Length; i++)
                {
                    value = Member(value, names[i]);
                }

                return value is DynamicDictionaryValue stored ? stored.Value : value;
            }

            private static object Member(object target, string name)
            {
                if (target is DynamicDictionaryValue stored)
                {
                    target = stored.Value;
                }

                switch (target)
                {
                    case null:
                        return null;
                    case IDictionary<string, object> values:
                        return values.TryGetValue(name, out var value) ? value : null;
                    case DynamicDictionary dictionary:
                        return dictionary.GetValue(name);
                    default:
                        return target.GetType().GetProperty(name)?.GetValue(target);
                }
            }
        }
    }
}
