/*
 * Wraps a pre-fiscal document for a manual fuel-station invoice and finalises it. The constructor
 * records the software nozzle number of the first fuel item. Efetivar gives the document its
 * repositories and issuer service, then sets the observation text from the promotional messages
 * and a single cash payment before finalising it as a manual station note. MensagensPromocionais
 * builds a new list on each read.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;
using System;
using System.Collections.Generic;
using System.Linq;
using Otus.Modulo.PontoDeVendas.Aggregates.Scanntech;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class PreDocumentoFiscalNotaManualPosto : EntityBase
    {
        public PreDocumentoFiscalNotaManualPosto(
            PreDocumentoFiscal preDocumentoFiscal)
        {
            PreDocumentoFiscal = preDocumentoFiscal;

            // Takes the first fuel item only; with no fuel item, or no refuelling or nozzle on it,
            // the nozzle stays 0.
            BicoNoSoftware = preDocumentoFiscal.Itens.OfType<ItemDocumentoFiscalCombustivel>().FirstOrDefault()?.Abastecimento
                ?.NumeroDoBicoNoSoftware ?? default(int);
        }

        public PreDocumentoFiscal PreDocumentoFiscal { get; protected set; }

        public int BicoNoSoftware { get; protected set; }

        public void Efetivar(IRepositoryBaseWrite<PreDocumentoFiscal> preDocumentoFiscalRepositoryWrite,
            IRepositoryWrite<Movimentacao> movimentacaoRepositoryWrite,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IRepositoryRead<PromocaoScanntech> promocaoScanntechRepositoryRead,
            IEmissorService emissorService)
        {
            // Repositories and the issuer service are set before the calls below that act on the
            // document.
            PreDocumentoFiscal.SetarRepositorios(preDocumentoFiscalRepositoryWrite, movimentacaoRepositoryWrite,
                operacaoFiscalRepositoryRead, promocaoScanntechRepositoryRead);

            PreDocumentoFiscal.SetarEmissorService(emissorService);

            // Issuer data is reloaded only when the manufacturing number is null, empty or
            // whitespace.
            if (string.IsNullOrWhiteSpace(PreDocumentoFiscal.NumeroFabricacao))
            {
                PreDocumentoFiscal.AtualizarDadosEmissor();
            }

            // Every line of every message gets Environment.NewLine appended, so lines "A" and "B"
            // give "A\nB\n".
            PreDocumentoFiscal.SetarObservacao(
                string.Join(string.Empty,
                    MensagensPromocionais.SelectMany(x => x.Linhas.Select(linha => linha + Environment.NewLine))));


            // The whole net total is paid in cash: items with TotalLiquido 30.00 and 20.00 give
            // one cash payment of 50.00.
            PreDocumentoFiscal.SetarPagamentos(
                0m,
                DinheiroViewModel.Criar().ComValor(PreDocumentoFiscal.Itens.Sum(x => x.TotalLiquido)));

            PreDocumentoFiscal.Efetivar(TipoMovimentacao.NotaManualPosto);
        }

        public IEnumerable<IMensagemPromocional> MensagensPromocionais
        {
            get
            {
                // One message comes from each fuel item, in item order.
                var mensagensPromocionais = PreDocumentoFiscal.Itens.OfType<ItemDocumentoFiscalCombustivel>()
                    .Select(x => x.ObterMensagemPromocionalComCupomAutomatico()).ToList();

                // The manual-note message with the document number is always added last, even when
                // there are no fuel items.
                mensagensPromocionais.Add(NotaManualPostoMensagemPromocional.Criar()
                    .ComNumero(PreDocumentoFiscal.Numero));

                return mensagensPromocionais;
            }
        }
    }
}
