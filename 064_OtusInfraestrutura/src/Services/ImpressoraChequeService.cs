/*
 * Prints a cheque on the brand of cheque printer named in the client configuration. Imprimir reads
 * the configuration on each call and returns silently when no cheque printer is configured.
 * Otherwise it builds a brand-specific factory through Criar, opens communication, prints a copy
 * of the document and closes communication in a finally block.
 */
using System;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Types;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes.Bematech;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes.Elgin;

namespace Otus.Infraestrutura.Services
{
    public class ImpressoraChequeService : IImpressoraChequeService
    {
        private readonly IConfiguracaoClientService _configuracaoClientService;

        public ImpressoraChequeService(IConfiguracaoClientService configuracaoClientService)
        {
            _configuracaoClientService = configuracaoClientService;
        }

        private IChequeFactory Criar(ConfiguracaoImpressoraCheque configuracaoImpressoraCheque)
        {
            // Marca must parse to a ChequeTipo.Marcas value other than Nenhum. This Enum.TryParse
            // overload is case-sensitive, so "Elgin" selects ChequeFactory<Elgin> while "elgin" is
            // rejected here.
            if (!Enum.TryParse<ChequeTipo.Marcas>(configuracaoImpressoraCheque.Marca, out var marca) ||
                (marca == ChequeTipo.Marcas.Nenhum))
                throw new Exception("Configuração da impressora de cheque inválida");

            IChequeFactory chequeFactory;
            switch (marca)
            {
                case ChequeTipo.Marcas.Bematech:
                    chequeFactory = new ChequeFactory<Bematech>();
                    break;
                case ChequeTipo.Marcas.Elgin:
                    chequeFactory = new ChequeFactory<Elgin>();
                    break;
                // Any other parsed brand has no factory in this switch and is rejected.
                default:
                    throw new Exception("(Impressora de cheque) Marca não implementada");
            }

            chequeFactory.ConfigurarPorta(configuracaoImpressoraCheque.Porta);
            return chequeFactory;
        }

        public void Imprimir(IChequeDocumento chequeDocumento)
        {
            var configuracaoImpressoraCheque = 
                _configuracaoClientService.ObterConfiguracao()?.ImpressoraCheque;

            // A null configuration, a null cheque section and a false flag all end here, with no
            // printing and no error.
            if (configuracaoImpressoraCheque?.ImpressoraChequeConfigurada != true)
                return;

            // Criar runs outside the try. A brand error is therefore thrown before communication
            // starts, and TerminarComunicacao is not called for it.
            IChequeFactory chequeFactory = Criar(configuracaoImpressoraCheque);

            try
            {
                chequeFactory.IniciarComunicacao();

                // Only these six fields are copied into a new ChequeDocumento, so nothing else on
                // the caller's document reaches the printer.
                IChequeDocumento chequeDocumentoCriado = new ChequeDocumento()
                {
                    CodigoBanco = chequeDocumento.CodigoBanco,
                    Favorecido = chequeDocumento.Favorecido,
                    Cidade = chequeDocumento.Cidade,
                    Data = chequeDocumento.Data,
                    Valor = chequeDocumento.Valor,
                    Mensagem = chequeDocumento.Mensagem
                };

                chequeFactory.ImprimirCheque(chequeDocumentoCriado);
            }
            finally
            {
                chequeFactory.TerminarComunicacao();
            }
        }
    }
}
