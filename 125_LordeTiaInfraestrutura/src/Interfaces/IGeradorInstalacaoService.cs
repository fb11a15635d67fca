/*
 * Declares a generator run by Gerar for a system version string, with events for the start, each
 * advanced stage, stage errors and completion.
 */
using System;
using LordeTia.Infraestrutura.Models.GeradorDeInstalacao;

namespace LordeTia.Infraestrutura.Interfaces
{
    public interface IGeradorInstalacaoService
    {
        event EventHandler<AvancouEtapaEventArgs> AvancouEtapaEvent;
        event EventHandler<ErroEtapaEventArgs> ErroEtapaEvent;
        event EventHandler IniciouEvent;
        event EventHandler ConcluiuEvent;

        void Gerar(string versaoSistema);
    }
}
