using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service;

namespace MelriRa.Infrastructure.Crosscutting.Service.LeitorBiometrico
{
    /// <summary>
    /// Fingerprint reader: enrols, identifies and removes fingerprints by id; MensagemEvent tells
    /// the user what to do.
    /// </summary>
    public interface ILeitorBiometricoService
    {
        event EventHandler<string> MensagemEvent;

        TemplateImpressaoDigital Cadastrar(long id);

        void Cadastrar(IDictionary<long, string> dictionary);

        void Remover(long id);

        long Identificar();

        void Terminar();
    }
}
