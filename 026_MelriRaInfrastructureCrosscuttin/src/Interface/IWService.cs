/*
 * Client contract for a remote service. Its setters for user name, password, company id and token
 * return IWService so calls can be chained, and Canal runs an action or function against a
 * contract type TContract. TestarConfiguracao defaults to port 12221, and OnlineMsg takes a flag,
 * off by default, for propagating exceptions.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IWService
    {
        IWService Criar();
        void TestarConfiguracao(string ip, int porta = 12221);
        IWService SetarNomeUsuario(string nomeUsuario);
        IWService SetarSenha(string senha);
        IWService SetarIdEmpresa(string idEmpresa);
        IWService SetarToken(string token);
        void Canal<TContract>(Action<TContract> action);
        TResult Canal<TContract, TResult>(Func<TContract, TResult> func);
        bool OnlineMsg(bool propagarException = false);
        string Reiniciar();
    }
}
