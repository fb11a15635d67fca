/*
 * Builds an information dialog data context that shows a message, a titled input field, an icon
 * and an async callback receiving the dialog. Criar returns an empty instance, each Com method
 * stores one value on it and returns the same instance for chaining, and Build passes the
 * collected values to the protected constructor to produce a separate instance. The last value,
 * text to preload into the field, is handled by this class, and the rest go to
 * InformacaoDialogoDataContextBase.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    using System;
    using System.Threading.Tasks;

    using MelriRa.Infrastructure.Crosscutting.Icones;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class InformacaoPesquisaDialogoDataContext : InformacaoDialogoDataContextBase
    {
        protected InformacaoPesquisaDialogoDataContext()
        {
        }

        protected InformacaoPesquisaDialogoDataContext(string mensagem, string tituloCampo, Func<IDialogo, Task<bool>> func, IIcone icone, string informacaoCarregarNoCampo)
            : base(mensagem, tituloCampo, func, icone)
        {
            // The preload text goes into InformacaoCampo, so the built dialog opens with it
            // already in that field.
            InformacaoCampo = informacaoCarregarNoCampo;
        }

        public string InformacaoCarregarNoCampo
        {
            get => GetProperty(() => InformacaoCarregarNoCampo);
            set => SetProperty(() => InformacaoCarregarNoCampo, value);
        }

        public static InformacaoPesquisaDialogoDataContext Criar()
        {
            return new InformacaoPesquisaDialogoDataContext();
        }

        public InformacaoPesquisaDialogoDataContext ComTituloCampo(string tituloCampo)
        {
            TituloCampo = tituloCampo;
            return this;
        }

        public InformacaoPesquisaDialogoDataContext ComMensagem(string mensagem)
        {
            Mensagem = mensagem;
            return this;
        }

        public InformacaoPesquisaDialogoDataContext ComFunc(Func<IDialogo, Task<bool>> func)
        {
            Func = func;
            return this;
        }

        public InformacaoPesquisaDialogoDataContext ComIcone(IIcone icone)
        {
            // Passing null selects the default Informacao icon instead of leaving the dialog
            // without one.
            Icone = icone ?? new Icones.Informacao();
            return this;
        }

        public InformacaoPesquisaDialogoDataContext ComInformacaoCarregarNoCampo(string informacaoCarregarNoCampo)
        {
            InformacaoCarregarNoCampo = informacaoCarregarNoCampo;
            return this;
        }

        /// <summary>
        /// Only values set on this builder reach the new instance; changes to the builder
        /// afterwards don't affect it.
        /// </summary>
        public InformacaoPesquisaDialogoDataContext Build()
        {
            return new InformacaoPesquisaDialogoDataContext(
                Mensagem,
                TituloCampo,
                Func,
                Icone,
                InformacaoCarregarNoCampo);
        }
    }
}
