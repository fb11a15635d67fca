/*
 * Keeps an in-memory history of messages: each Mostrar method appends an Informacao whose
 * TipoMensagem is Erro, Aviso or Informacao. Limpar empties the list, and Dispose disposes it.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class InformacoesService : IDisposable
    {
        public InformacoesService()
        {
            Historico = new Lista<Informacao>();
        }

        public Lista<Informacao> Historico { get; protected set; }

        public void MostrarErro(string mensagem)
        {
            Historico.Adicionar(new Informacao {Texto = mensagem, TipoMensagem = "Erro" });
        }

        public void MostrarAviso(string mensagem)
        {
            Historico.Adicionar(new Informacao { Texto = mensagem, TipoMensagem = "Aviso" });
        }

        public void MostrarInformacao(string mensagem)
        {
            Historico.Adicionar(new Informacao { Texto = mensagem, TipoMensagem = "Informacao" });
        }


        public void Limpar()
        {
            Historico.Limpar();
        }

        public void Dispose()
        {
            // Disposes the list that the constructor created.
            Historico.Dispose();
        }
    }
}
