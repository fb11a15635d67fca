/*
 * Saves Z reductions and stock snapshots, and transmits data through several transmit-all
 * variants, one of which takes a callback. Also offers an async web-service check and certificate
 * validation.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IEnvioPafEcfService
    {
        void SalvarReducaoZ(IEcfDadosReducaoZ reducaoZ);
        void SalvarEstoque(DateTime ecfDataMovimento);
        void TransmitirEstoquesMenuFiscal();
        void TransmitirTodos();
        void TransmitirTodosSistemaGestao();
        void TransmitirTodos(Action callBack);
        Task<bool> TestarWebServiceAtivo();
        void ValidarCertificado();
    }
}
