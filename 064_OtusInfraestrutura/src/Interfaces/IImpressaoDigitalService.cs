/*
 * Fingerprint reader contract: registers a template by id, removes one, and identifies a user
 * through success and error callbacks. Status text arrives through MensagemEvent, and a check
 * reports whether the reader is busy.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Service;
using System;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IImpressaoDigitalService
    {
        event EventHandler<string> MensagemEvent;

        bool UtilizaLeitorBiometrico { get; }

        TemplateImpressaoDigital Cadastrar(long idImpressaoDigital);

        void Remover(long idImpressaoDigital);

        void ObterImpressaoDigital(Action<UsuarioBase> onIdentificouUsuario, Action<Exception> onErro);

        bool IsOcupado();
    }
}
