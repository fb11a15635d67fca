/*
 * Holds an email's subject, body, reply address, recipient and attachment list as bindable
 * properties whose setters raise change notifications through BindableBase. Criar returns an empty
 * instance. Each Com method sets one value on that same instance and returns it for chaining.
 * Build then passes the collected values to the protected constructor to make a new Email. The
 * parameterless constructor leaves Anexos unset, so ComAnexos must come before Build,
 * AdicionarAnexo or RemoverAnexo.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Email;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class Email : BindableBase
    {
        public Email(){}

        /// <summary>
        /// Used only by Build; the new instance gets its own Lista object, created from the given
        /// attachment items.
        /// </summary>
        protected Email(string assunto, string corpo, string emailResposta, string emailDestinatario, IEnumerable<AnexoEmail> anexos)
        {
            Assunto = assunto;
            Corpo = corpo;
            EmailResposta = emailResposta;
            EmailDestinatario = emailDestinatario;
            Anexos = new Lista<AnexoEmail>(anexos);
        }

        public string Assunto
        {
            get { return GetProperty(() => Assunto); }
            set { SetProperty(() => Assunto, value); }
        }

        public string Corpo
        {
            get { return GetProperty(() => Corpo); }
            set { SetProperty(() => Corpo, value); }
        }

        public string EmailResposta
        {
            get { return GetProperty(() => EmailResposta); }
            set { SetProperty(() => EmailResposta, value); }
        }

        public string EmailDestinatario
        {
            get { return GetProperty(() => EmailDestinatario); }
            set { SetProperty(() => EmailDestinatario, value); }
        }

        public Lista<AnexoEmail> Anexos
        {
            get { return GetProperty(() => Anexos); }
            set { SetProperty(() => Anexos, value); }
        }

        public static Email Criar()
        {
            return new Email();
        }

        public Email ComAssunto(string assunto)
        {
            Assunto = assunto;
            return this;
        }

        public Email ComCorpo(string corpo)
        {
            Corpo = corpo;
            return this;
        }

        public Email ComEmailResposta(string emailResposta)
        {
            EmailResposta = emailResposta;
            return this;
        }

        public Email ComEmailDestinatario(string emailDestinatario)
        {
            EmailDestinatario = emailDestinatario;
            return this;
        }

        public Email ComAnexos(Lista<AnexoEmail> anexos)
        {
            Anexos = anexos;
            return this;
        }

        /// <summary>
        /// Reads Anexos.Itens, so Anexos must be non-null here; the builder instance stays separate
        /// from the returned Email.
        /// </summary>
        public Email Build()
        {
            return new Email(Assunto, Corpo, EmailResposta, EmailDestinatario, Anexos.Itens);
        }

        /// <summary>
        /// Works on the current Lista without reassigning the Anexos property, so no Anexos
        /// property change is raised here.
        /// </summary>
        public void AdicionarAnexo(AnexoEmail anexo)
        {
            Anexos.Adicionar(anexo);
        }

        public void RemoverAnexo(AnexoEmail anexo)
        {
            Anexos.Remover(anexo);
        }
    }
}
