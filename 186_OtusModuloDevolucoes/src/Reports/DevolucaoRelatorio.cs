/*
 * Holds the company (Pessoa) and the return (DevolucaoDto) for a return report, built through a
 * fluent chain. Criar gives an empty instance, and each Com method sets its value on the current
 * instance and returns a new copy of it. So Criar().ComEmpresa(e).ComDevolucao(d) ends on a third
 * instance carrying both values.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Containers;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Report.Requests;
using MelriRa.Infrastructure.Crosscutting.Report.Templates;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Infraestrutura.ViewModels.Sessoes;


namespace Otus.Modulo.Devolucoes.Reports
{
    public class DevolucaoRelatorio
    {
        public DevolucaoRelatorio(Pessoa empresa, DevolucaoDto devolucao)
        {
            Empresa = empresa;
            Devolucao = devolucao;
        }

        public DevolucaoRelatorio()
        {
        }

        public Pessoa Empresa { get; set; }

        public DevolucaoDto Devolucao { get; set; }

        public static DevolucaoRelatorio Criar() =>
            new DevolucaoRelatorio();

        public DevolucaoRelatorio ComEmpresa(Pessoa empresa)
        {
            Empresa = empresa;

            // The instance called on keeps the change too; the returned copy is a separate object.
            return Build();
        }

        public DevolucaoRelatorio ComDevolucao(DevolucaoDto devolucao)
        {
            Devolucao = devolucao;

            return Build();
        }

        protected DevolucaoRelatorio Build() =>
            new DevolucaoRelatorio(Empresa, Devolucao);
    }
}
