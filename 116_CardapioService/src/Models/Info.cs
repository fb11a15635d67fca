/*
 * Wraps a text value. Its subclasses turn that value into a link: InfoFb and InfoTw first add
 * their site's host when the value names none of their hosts, and then InfoFb, InfoTw and InfoWeb
 * add a scheme when the value has none. A plain Info returns the value unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace CardapioService.Models
{
    public class Info
    {
        public Info()
        {
        }

        public Info(string valor)
        {
            Valor = valor;
        }

        public virtual String Formatado => Valor;

        /// <summary>
        /// Returns valor untouched if it contains any listed marker; otherwise it puts the first
        /// marker and a slash in front. For example, with enderecosFb, "empresaexemplo" becomes
        /// "fb.com/empresaexemplo", while "facebook.com/x" is kept as it is.
        /// </summary>
        protected String formatar(List<String> formatos, String valor)
        {
            var retorno = valor;

            foreach (var formato in formatos)
            {
                if (valor.Contains(formato))
                {
                    return retorno;
                }
            }

            return $"{formatos.FirstOrDefault()}/{valor}";
        }

        protected List<String> enderecosTw = new List<String>
        {
            "twitter.com"
        };

        protected List<String> enderecosFb = new List<String>
        {
            "fb.com",
            "facebook.com"
        };

        protected List<String> enderecosHttp = new List<String>
        {
            "https://",
            "http://"
        };

        public bool Valido => !String.IsNullOrWhiteSpace(Valor);
        public string Valor { get; }
    }

    public class InfoFb : Info
    {
        public InfoFb(string valor) : base(valor)
        {
        }

        /// <summary>
        /// An empty or whitespace value skips formatting. Otherwise the host check runs first, and
        /// the scheme check runs on its result.
        /// </summary>
        public override string Formatado => !Valido ? Valor : formatar(enderecosHttp, formatar(enderecosFb, Valor));
    }

    public class InfoTw : Info
    {
        public InfoTw(string valor) : base(valor)
        {
        }

        public override string Formatado => !Valido ? Valor : formatar(enderecosHttp, formatar(enderecosTw, Valor));
    }

    public class InfoWeb : Info
    {
        public InfoWeb(string valor) : base(valor)
        {
        }

        public override string Formatado => !Valido ? Valor : formatar(enderecosHttp, Valor);
    }
}
