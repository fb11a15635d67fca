/*
 * Adapts IdBio to ILeitorBiometricoService and raises MensagemEvent with user prompts before the
 * steps that need a finger on the reader.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.LeitorBiometrico;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Service.LeitorBiometrico
{
    public class IdBioService : ILeitorBiometricoService
    {
        public event EventHandler<string> MensagemEvent;

        private readonly IdBio _leitorBiometrico;

        public IdBioService()
        {
            _leitorBiometrico = IdBio.Criar();
        }

        /// <summary>
        /// Runs three separate reader sessions in order: enroll under the id, read back the stored
        /// template, then capture an image for the result. A failure in any step throws and skips
        /// the rest.
        /// </summary>
        public TemplateImpressaoDigital Cadastrar(long id)
        {
            OnMensagemEvent("Encoste o dedo três vezes no leitor biométrico.");
            _leitorBiometrico.Cadastrar(id);

            var template = _leitorBiometrico.ObterTemplate(id);

            OnMensagemEvent("Encoste o dedo no leitor biométrico!");
            var imagem = _leitorBiometrico.ObterImagem();
            return new TemplateImpressaoDigital(template, id, imagem);
        }

        public void Remover(long id)
        {
            _leitorBiometrico.Deletar(id);
        }

        public long Identificar()
        {
            return _leitorBiometrico.Identificar();
        }

        public void Cadastrar(IDictionary<long, string> dictionary)
        {
            // All stored templates are deleted first, so an empty dictionary leaves the reader
            // empty.
            _leitorBiometrico.Deletar();

            var templates = dictionary.ToListEmptyWhenNull();

            if (!templates.Any())
                return;

            foreach (var template in templates)
                _leitorBiometrico.CadastrarTemplate(template.Key, template.Value);
        }

        private void OnMensagemEvent(string mensagem)
        {
            // The null-conditional invoke drops prompts when nobody has subscribed.
            MensagemEvent?.Invoke(this, mensagem);
        }

        public void Terminar()
        {
            _leitorBiometrico.Terminar();
        }
    }
}
