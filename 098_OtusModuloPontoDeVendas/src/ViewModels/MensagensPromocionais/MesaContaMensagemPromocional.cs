/*
 * Builds the table/account block printed on a fiscal receipt. The four-argument constructor writes
 * two lines and picks between a conference variant (ECF sequence, CER and COO) and a
 * consumption-only variant (account number) by whether COO is positive. Each Com method stores its
 * value on the current instance and returns a new instance built from all four fields. Values
 * therefore accumulate along a chain such as Criar().ComCer(12).ComCoo(1234), but only the last
 * returned object has lines for every value set.
 */
using System;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Representa a mensagem promocional que informa o número da MesaConta, com suas informações para a Conferência de Mesa (CER e COO)
    /// quando impresso através de Cupom Térmico Fiscal.
    /// </summary>
    public class MesaContaMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        private int _cer;
        private int _numeroSequencialEcf;
        private int _coo;
        private long _numeroMesaConta;

        /// <summary>
        /// Leaves every field at zero and adds no lines; Criar returns this instance as the start
        /// of a chain.
        /// </summary>
        protected MesaContaMensagemPromocional()
        {
        }

        /// <summary>
        /// Stores the four values so a later Com call on the returned instance carries them forward
        /// into the next instance.
        /// </summary>
        protected MesaContaMensagemPromocional(int cer, int numeroSequencialEcf, int coo, long numeroMesaConta)
        {
            _cer = cer;
            _numeroSequencialEcf = numeroSequencialEcf;
            _coo = coo;
            _numeroMesaConta = numeroMesaConta;

            // A COO of zero or less selects the consumption-only text. For example, ECF 5, CER 12
            // and COO 1234 give "ECF: 005 - Conferencia de …" and "CER n. 000012 - COO n. 001234".
            // DadosSistema.TipoRestaurante is read on every construction, and the last line calls
            // ToUpper on it.
            if (coo > 0)
            {
                AdicionarLinha($"ECF: {_numeroSequencialEcf:000} - Conferencia de {DadosSistema.TipoRestaurante}");
                AdicionarLinha($"CER n. {_cer:000000} - COO n. {_coo:000000}");
            }
            else
            {
                AdicionarLinha($"Consumo da {DadosSistema.TipoRestaurante} {_numeroMesaConta}");
                AdicionarLinha($"SEM EMISSAO DE CONFERENCIA DE {DadosSistema.TipoRestaurante.ToUpper()}");
            }
        }

        public static MesaContaMensagemPromocional Criar()
        {
            return new MesaContaMensagemPromocional();
        }

        public MesaContaMensagemPromocional ComCer(int cer)
        {
            _cer = cer;
            return new MesaContaMensagemPromocional(_cer, _numeroSequencialEcf, _coo, _numeroMesaConta);
        }

        public MesaContaMensagemPromocional ComCoo(int coo)
        {
            _coo = coo;
            return new MesaContaMensagemPromocional(_cer, _numeroSequencialEcf, _coo, _numeroMesaConta);
        }

        public MesaContaMensagemPromocional ComNumeroSequencialEcf(int numeroSequencialEcf)
        {
            _numeroSequencialEcf = numeroSequencialEcf;
            return new MesaContaMensagemPromocional(_cer, _numeroSequencialEcf, _coo, _numeroMesaConta);
        }

        public MesaContaMensagemPromocional ComNumeroMesaConta(long numeroMesaConta)
        {
            _numeroMesaConta = numeroMesaConta;
            return new MesaContaMensagemPromocional(_cer, _numeroSequencialEcf, _coo, _numeroMesaConta);
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 1;
    }
}
