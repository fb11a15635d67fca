/*
 * Holds a referenced fiscal document that is identified only by its access key and a secrecy flag.
 * The argument constructor rejects any key whose length is not exactly 44. The parameterless
 * constructor leaves both properties at their defaults.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados
{
    public class ChaveAcessoReferenciada : IDocumentoFiscalReferenciado
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ChaveAcessoReferenciada(string chaveAcesso, bool chaveAcessoSigilosa)
        {
            // Minimum and maximum are both 44, so only a key of exactly 44 characters passes. The
            // message names the field and the concrete type through GetType().
            AssertionConcern.AssertArgumentLength(chaveAcesso, 44, 44, string.Format(Messages.exception_Invalido, "ChaveAcesso", GetType().Name));
            ChaveAcesso = chaveAcesso;
            ChaveAcessoSigilosa = chaveAcessoSigilosa;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ChaveAcessoReferenciada()
        {
        }

        public virtual string ChaveAcesso
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get; [MethodImplAttribute(MethodImplOptions.NoInlining)]
            protected set;
        }

        public virtual bool ChaveAcessoSigilosa
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get; [MethodImplAttribute(MethodImplOptions.NoInlining)]
            protected set;
        }

        /// <summary>
        /// The report text shows the key as stored, and the secrecy flag does not change what is
        /// printed.
        /// </summary>
        public virtual string InformacaoRelatorioToText
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return string.Format("Chave de acesso: {0}", ChaveAcesso); }
        }
    }
}
