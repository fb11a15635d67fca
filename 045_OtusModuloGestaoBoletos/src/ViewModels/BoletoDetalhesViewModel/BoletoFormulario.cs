/*
 * Builds the boleto management form from two tabs, each wrapping its own detail view model. One
 * tab lists boletos for remittance and the other lists settled or written-off boletos for
 * consultation. The caller supplies a separate search delegate for each tab, while both tabs share
 * the account source and the report printing service.
 */
using Otus.Infraestrutura.Interfaces;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Contracts.Report;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel
{
    public class BoletoFormulario : Formulario
    {
        public BoletoFormulario(Action<PesquisaDto, Action<IEnumerable<BoletoDto>>> pesquisarBoletosPossivelRemessa,
            Action<PesquisaDto, Action<IEnumerable<BoletoVisualizacaoDto>>> pesquisarBoletosImprovavelRemessa,
            Func<IEnumerable<ContaDto>> obterContas, IImpressaoRelatorioService impressaoRelatorioService)
            :base()
        {
            AdicionarProjetarAbas(new BoletoPossivelRemessaDetalheAbaViewModel
                (new BoletoPossivelRemessaDetalheViewModel(pesquisarBoletosPossivelRemessa, obterContas, impressaoRelatorioService)), 
                new BoletoImprovavelRemessaDetalheAbaViewModel
                (new BoletoImprovavelRemessaDetalheViewModel(pesquisarBoletosImprovavelRemessa, obterContas, impressaoRelatorioService)));
        }
    }
}
