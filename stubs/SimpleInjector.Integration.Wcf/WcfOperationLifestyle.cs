// Stand-in for SimpleInjector.Integration.Wcf.WcfOperationLifestyle (not served): a scoped lifestyle
// whose scope is the current WCF operation. The scope starts with the first scoped instance that the
// operation asks for and is disposed when the operation completes; outside an operation there is none.
using System;
using System.ServiceModel;

namespace SimpleInjector.Integration.Wcf
{
    public class WcfOperationLifestyle : ScopedLifestyle
    {
        public WcfOperationLifestyle() : base("WCF Operation")
        {
        }

        protected override Func<Scope> CreateCurrentScopeProvider(Container container)
        {
            return () => EscopoDaOperacao(container);
        }

        private static Scope EscopoDaOperacao(Container container)
        {
            var operacao = OperationContext.Current;
            if (operacao == null)
                return null;

            var extensao = operacao.Extensions.Find<EscopoOperacao>();
            if (extensao == null)
            {
                extensao = new EscopoOperacao(new Scope(container));
                operacao.Extensions.Add(extensao);
                operacao.OperationCompleted += (sender, args) => extensao.Escopo.Dispose();
            }
            return extensao.Escopo;
        }

        private sealed class EscopoOperacao : IExtension<OperationContext>
        {
            public EscopoOperacao(Scope escopo)
            {
                Escopo = escopo;
            }

            public Scope Escopo { get; }

            public void Attach(OperationContext owner)
            {
            }

            public void Detach(OperationContext owner)
            {
            }
        }
    }
}
