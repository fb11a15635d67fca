/*
 * Picks the printer brand through the type argument. T must be an IChequeMarcaFactory with a
 * parameterless constructor, such as Bematech or Elgin; it is built once, and the driver from its
 * CriarCheque is kept for the object's lifetime. Every IChequeFactory member forwards straight to
 * that driver.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Types;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes
{
    public class ChequeFactory<T> : IChequeFactory where T : IChequeMarcaFactory, new()
    {
        private readonly ICheque _cheque;

        public string Porta => _cheque.Porta;

        public ChequeFactory()
        {
            // The driver is created here, so for Bematech the ini copy, and any missing-file
            // exception, happen when the factory is constructed.
            _cheque = new T().CriarCheque();
        }

        public void IniciarComunicacao()
        {
            _cheque.IniciarComunicacao();
        }

        public void TerminarComunicacao()
        {
            _cheque.TerminarComunicacao();
        }

        public void ImprimirCheque(IChequeDocumento cheque)
        {
            _cheque.ImprimirCheque(cheque);
        }

        public void TratarRetornoDoComando(int codigoRetorno)
        {
            _cheque.TratarRetornoDoComando(codigoRetorno);
        }

        public void ConfigurarPorta(string porta)
        {
            _cheque.ConfigurarPorta(porta);
        }

        public void CarregarBancos(IList<IChequeBanco> bancos)
        {
            _cheque.CarregarBancos(bancos);
        }
    }
}
