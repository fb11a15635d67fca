/*
 * Information dialog data context with a date field beside the base class's text field. Criar
 * returns an empty builder instance, and each Com method sets one value on it and returns the same
 * instance. Build passes the gathered values to the private constructor to make a separate object.
 * Both constructors are private, so instances come only from Criar and Build, and the title is
 * always "Informação".
 */
using System;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class InformacaoDateTimeDialogoDataContext : InformacaoDialogoDataContextBase
    {
        private InformacaoDateTimeDialogoDataContext()
        {
        }

        /// <summary>
        /// Message, field title, callback and icon go to the base constructor; InformacaoCampo is
        /// assigned only for a non-empty value, so null or empty keeps whatever the base
        /// constructor left there.
        /// </summary>
        private InformacaoDateTimeDialogoDataContext(string mensagem, string tituloCampo, string tituloCampoData, Func<IDialogo, Task<bool>> func, IIcone icone, bool mostrarInformacao, string informacaoCampo, DateTime informacaoCampoData) : base(mensagem, tituloCampo, func, icone)
        {
            InformacaoCampoData = informacaoCampoData;
            TituloCampoData = tituloCampoData;
            MostrarInformacao = mostrarInformacao;
            if (!string.IsNullOrEmpty(informacaoCampo))
            {
                InformacaoCampo = informacaoCampo;
            }
        }

        public override string Titulo => "Informação";

        public string TituloCampoData
        {
            get { return GetProperty(() => TituloCampoData); }
            set { SetProperty(() => TituloCampoData, value); }
        }

        public DateTime InformacaoCampoData
        {
            get { return GetProperty(() => InformacaoCampoData); }
            set { SetProperty(() => InformacaoCampoData, value); }
        }

        public bool MostrarInformacao
        {
            get { return GetProperty(() => MostrarInformacao); }
            set { SetProperty(() => MostrarInformacao, value); }
        }

        public static InformacaoDateTimeDialogoDataContext Criar()
        {
            return new InformacaoDateTimeDialogoDataContext();
        }

        public InformacaoDateTimeDialogoDataContext ComInformacaoCampoData(DateTime informacaoCampoData)
        {
            InformacaoCampoData = informacaoCampoData;
            return this;
        }

        /// <summary>
        /// Sets a base-class property but returns this type, keeping the chain typed as
        /// InformacaoDateTimeDialogoDataContext.
        /// </summary>
        public InformacaoDateTimeDialogoDataContext ComTituloCampo(string tituloCampo)
        {
            TituloCampo = tituloCampo;
            return this;
        }

        public InformacaoDateTimeDialogoDataContext ComTituloCampoData(string tituloCampoData)
        {
            TituloCampoData = tituloCampoData;
            return this;
        }

        public InformacaoDateTimeDialogoDataContext ComMensagem(string mensagem)
        {
            Mensagem = mensagem;
            return this;
        }

        public InformacaoDateTimeDialogoDataContext ComFunc(Func<IDialogo, Task<bool>> func)
        {
            Func = func;
            return this;
        }

        public InformacaoDateTimeDialogoDataContext ComIcone(IIcone icone)
        {
            // A null icon falls back to the information icon; the name is fully qualified because
            // a bare Informacao resolves first to the Informacao class in this namespace.
            Icone = icone ?? new MelriRa.Infrastructure.Crosscutting.Icones.Informacao();
            return this;
        }

        public InformacaoDateTimeDialogoDataContext ComInformacao(bool comInformacao)
        {
            MostrarInformacao = comInformacao;
            return this;
        }

        public InformacaoDateTimeDialogoDataContext ComInformacaoCampo(string informacaoCampo)
        {
            InformacaoCampo = informacaoCampo;
            return this;
        }

        /// <summary>
        /// Copies the builder's current values into a new object, so Com calls made afterwards
        /// change only the builder.
        /// </summary>
        public InformacaoDateTimeDialogoDataContext Build()
        {
            return new InformacaoDateTimeDialogoDataContext(Mensagem, TituloCampo, TituloCampoData, Func, Icone, MostrarInformacao, InformacaoCampo, InformacaoCampoData);
        }
    }
}
