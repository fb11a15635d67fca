/*
 * Turns one hospitalization record into a timeline of history entries for display. ObterHistorico
 * emits one entry for the admission itself and one per weighing, occurrence, medical report and
 * prescription. It adds one entry each for discharge and death when present. Each kind is marked
 * by its own color code, and the combined list is returned newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.Internacoes.ViewModels.Paineis;

namespace Otus.Modulo.Internacoes.Services
{
    public class HistoricoService
    {
        public IEnumerable<Historico> ObterHistorico(InternacaoDto internacaoDto)
        {
            var historicos = new List<Historico>();

            // The admission entry is titled with the description of the hospitalization status and
            // dated by the inclusion date. Its summary stacks six labeled lines (risk, box,
            // complaint, diagnosis, prognosis and allergies), joined by newlines, with none after
            // the last.
            var hitoricoInternacao =
                Historico.Criar()
                    .ComDataHora(internacaoDto.DataInclusao)
                    .ComTitulo(HelperEnum.RetornarDescricao(internacaoDto.SituacaoInternacao))
                    .ComCor("#0581BB")
                    .ComResumo(string.Format("Risco: {0}{1}", internacaoDto.RiscoInternacaoToText, Environment.NewLine) +
                               string.Format("Acomodado no box: {0}{1}", internacaoDto.Box.Descricao,
                                   Environment.NewLine) + string.Format("Queixa: {0}{1}", internacaoDto.Queixa,
                                       Environment.NewLine) +
                               string.Format("Diagnóstico: {0}{1}", internacaoDto.Diagnostico, Environment.NewLine) +
                               string.Format("Prognóstico: {0}{1}", internacaoDto.Prognostico, Environment.NewLine) +
                               string.Format("Alergias/Marcações: {0}", internacaoDto.AlergiasMarcacoes))
                    .ComUsuario(string.Format("Usuário: {0}", internacaoDto.Usuario));

            historicos.Add(hitoricoInternacao);

            historicos.AddRange(internacaoDto.Pesagens.Select(x => Historico.Criar()
                .ComDataHora(x.DataPesagem)
                .ComCor("#D2A320")
                .ComTitulo(string.Format("Inserção de peso: {0} KG", x.Peso))
                .ComResumo(x.Observacao)
                .ComUsuario(string.Format("Usuário: {0}", x.Usuario))));

            historicos.AddRange(internacaoDto.Ocorrencias.Select(x => Historico.Criar()
                .ComDataHora(x.DataHora)
                .ComCor("#757171")
                .ComTitulo(string.Format("Adicionado ocorrência {0}", x.Descricao))
                .ComResumo(x.Resumo)
                .ComUsuario(string.Format("Usuário: {0}", x.Usuario))));

            historicos.AddRange(internacaoDto.RelatosMedicos.Select(x => Historico.Criar()
                .ComDataHora(x.DataHora)
                .ComCor("#34C069")
                .ComTitulo(string.Format("Adicionado relato médico: {0}", x.Descricao))
                .ComResumo(x.Resumo)
                .ComUsuario(string.Format("Usuário: {0}", x.Usuario))));

            // Every prescription shares one fixed title. A cancelled one keeps its summary with
            // "-CANCELADA" appended, so a summary "X" becomes "X-CANCELADA".
            historicos.AddRange(internacaoDto.PrescricoesMedicas.Select(x => Historico.Criar()
                .ComDataHora(x.DataHora)
                .ComCor("#E70B2D")
                .ComTitulo("Adicionado prescrição médica")
                .ComResumo(x.Cancelada ? x.Resumo + "-CANCELADA" : x.Resumo)
                .ComUsuario(string.Format("Usuário: {0}", x.Usuario))));

            // Discharge and death are single optional objects, so each is added only when
            // HelperObject.IsExactlyObject accepts it. Its summary is the report text prefixed
            // with "Relatório: ".
            if (HelperObject.IsExactlyObject(internacaoDto.Alta))
            {
                historicos.Add(Historico.Criar()
                    .ComDataHora(internacaoDto.Alta.DataHora)
                    .ComTitulo("Alta")
                    .ComCor("#6612DE")
                    .ComResumo(string.Format("Relatório: {0}", internacaoDto.Alta.Relatorio))
                    .ComUsuario(string.Format("Usuário: {0}", internacaoDto.Alta.Usuario)));
            }

            if (HelperObject.IsExactlyObject(internacaoDto.Obito))
            {
                historicos.Add(Historico.Criar()
                    .ComDataHora(internacaoDto.Obito.DataHora)
                    .ComTitulo("Óbito")
                    .ComCor("#0B0A0B")
                    .ComResumo(string.Format("Relatório: {0}", internacaoDto.Obito.Relatorio))
                    .ComUsuario(string.Format("Usuário: {0}", internacaoDto.Obito.Usuario)));
            }

            // Entries are sorted by DataHora descending. LINQ ordering is stable, so entries with
            // equal timestamps keep their insertion order, with the admission entry first. The
            // sort is deferred and reruns each time the result is enumerated.
            return historicos.OrderByDescending(x => x.DataHora);
        }
    }
}
