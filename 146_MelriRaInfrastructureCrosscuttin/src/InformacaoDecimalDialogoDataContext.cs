/*
 * Information dialog data context that shows a decimal value with a chosen horizontal alignment.
 * Criar starts a builder. ComFunc and ComTituloCampo return the same instance. ComInformacao,
 * ComMensagem and ComHorizontalContentAlignment instead return a new object from Build that
 * carries every value set so far.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class InformacaoDecimalDialogoDataContext : InformacaoDialogoDataContextBase
    {
        /// <summary>
        /// Protected so subclasses can extend it; outside code starts from Criar.
        /// </summary>
        protected InformacaoDecimalDialogoDataContext()
        {
        }

        /// <summary>
        /// The base constructor takes no alignment, so it is assigned here afterwards.
        /// </summary>
        private InformacaoDecimalDialogoDataContext(decimal informacao, string mensagem, string tituloCampo, Func<IDialogo, Task<bool>> func, IIcone icone, HorizontalAlignment horizontalContentAlignment) : base(mensagem, tituloCampo, func, icone)
        {
            Informacao = informacao;
            HorizontalContentAlignment = horizontalContentAlignment;
        }

        /// <summary>
        /// Copies all six values, so mixed chaining stays consistent:
        /// Criar().ComTituloCampo(t).ComInformacao(2.5m) sets the title on the first object and
        /// returns a second object holding both the title and 2.5.
        /// </summary>
        public InformacaoDecimalDialogoDataContext Build()
        {
            return new InformacaoDecimalDialogoDataContext(Informacao, Mensagem, TituloCampo, Func, Icone, HorizontalContentAlignment);
        }

        public decimal Informacao
        {
            get { return GetProperty(() => Informacao); }
            set { SetProperty(() => Informacao, value); }
        }

        public static InformacaoDecimalDialogoDataContext Criar()
        {
            return new InformacaoDecimalDialogoDataContext();
        }

        public InformacaoDecimalDialogoDataContext ComInformacao(decimal informacao)
        {
            Informacao = informacao;
            return Build();
        }

        public InformacaoDecimalDialogoDataContext ComMensagem(string mensagem)
        {
            Mensagem = mensagem;
            return Build();
        }

        public InformacaoDecimalDialogoDataContext ComHorizontalContentAlignment(HorizontalAlignment horizontalContentAlignment)
        {
            HorizontalContentAlignment = horizontalContentAlignment;
            return Build();
        }

        public InformacaoDecimalDialogoDataContext ComFunc(Func<IDialogo, Task<bool>> func)
        {
            Func = func;
            return this;
        }

        public InformacaoDecimalDialogoDataContext ComTituloCampo(string tituloCampo)
        {
            TituloCampo = tituloCampo;
            return this;
        }
    }
}
